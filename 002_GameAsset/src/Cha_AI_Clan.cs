/*
 * Drives one clan knight through a room: while its AI is on, it picks a random action point, walks
 * there, plays that point's animation, and turns its head toward the player, the camera or a set
 * object. SetKnightPlayer must run before Update does anything. SetAIOn then creates the look
 * dummy and shadow and starts the first action. JudgeRandomAction, RandomObject and MoveOn choose
 * a target and an intermediate x waypoint. Update moves a logical position (mypos) toward that
 * waypoint every frame and calls ActiveObjImpact on arrival. BattleReady overrides the target with
 * fixed line-up spots, and SetOutDoor swaps material textures once night mode is active.
 */
using UnityEngine;
using System.Collections;
using TalvoLio;

public class Cha_AI_Clan : MonoBehaviour
{
    Transform myTransform;
    /// <summary>
    /// Logical position on the walking path; the rendered position adds a sideways z offset, so
    /// this is what all distance and arrival checks use.
    /// </summary>
    Vector3 mypos;
    Vector3 targetPos;
    /// <summary>
    /// Intermediate waypoint: either a door x from edgePos (with y and z at 0) or targetPos itself
    /// once no edge lies between.
    /// </summary>
    Vector3 targetPosEdge;
    public Transform targetObj;

    bool battleReady;

    string targetAni = string.Empty;
    Animator myAnim;

    float cur_lookWeight = 0;
    float lookWeight = 0;
    float moveSpeed = 5;
    bool stareAtTarget;

    bool objImpact;
    float activeObjDistance = 0;

    bool aiOn = false;
    float sidePosZ;

    Transform d_look;
    Transform c_shadow;
    Transform cha;
    Quaternion rndRot;

    Cha_Control_Clan script_cha;
    Emotion script_emotion;
    KnightPlayer pKnightPlayer;

    private int battleOrder;
    private Transform face;
    private bool nightTime;


    private AudioClip voice_speech;

    /// <summary>
    /// Transform that movement and rotation are written to; every assignment in this class sets it
    /// to myTransform.
    /// </summary>
    Transform moveTrans;
    bool autoAction = false;
    public Vector3 battleReadyPos = Vector3.zero;

    #region Init
    void Awake()
    {
        myTransform = transform;
        moveTrans = myTransform;
        myAnim = GetComponent<Animator>();
        cha = GameObject.FindWithTag("Player").transform;
        script_cha = cha.GetComponent<Cha_Control_Clan>();
    }

    /// <summary>
    /// Hooks up the knight data, resets its action state to NONE, and loads a voice clip by job
    /// index; Update does nothing until this has run.
    /// </summary>
    public void SetKnightPlayer(KnightPlayer _knightPlayer, bool _nightTime)
    {
        pKnightPlayer = _knightPlayer;
        DordeRex.Singleton<KnightManager>.Instance.ChangeKnightState(pKnightPlayer, eKnightActionType.NONE);

        face = _knightPlayer.face;
        script_emotion = face.GetComponent<Emotion>();

        voice_speech =  Resources.Load("soundEf/speech_" + pKnightPlayer.GetJobIndex()) as AudioClip;

        if(_nightTime)
        {
            StartCoroutine(SetNightTime());
        }
    }

    public AudioClip GetVoice()
    {
        return voice_speech;
    }

    public KnightPlayer GetKnightPlayer()
    {
        return pKnightPlayer;
    }

    /// <summary>
    /// Night mode switches on two frames after the call, so Update's outdoor texture swap starts
    /// only after that delay.
    /// </summary>
    IEnumerator SetNightTime()
    {
        yield return null;
        yield return null;

        nightTime = true;
    }

    bool isFirstTime = true;

    public void SetAIFirstTime(bool first)
    {
        isFirstTime = first;
    }

    /// <summary>
    /// Ascending or descending x positions that a walk must pass through one at a time; SetEdgePos
    /// reorders them in place per target.
    /// </summary>
    private float[] edgePos = { -85, -42.2f, -11.3f, 7.5f, 36, 45, 57, 86.5f };

    public bool GetAutoAction()
    {
        // True only when auto action is on and the knight has reached its current target.
        return autoAction && arriveTarget;
    }

    public void SetAutoAction(bool _on)
    {
        autoAction = _on;
    }

    #endregion Init

    #region Emotion
    /// <summary>
    /// Called on arrival: it sets arriveTarget and objImpact, which switches Update from walking to
    /// settling in place and turning. If an animation is assigned, it leaves move mode and
    /// crossfades to it.
    /// </summary>
    public void ActiveObjImpact()
    {
        if (pKnightPlayer == null)
            return;

        arriveTarget = true;
        if (targetAni != string.Empty)
        {
            MoveModeOn(false);
            // During battle-ready, the look weight is left to Update, which forces it to 1 there.
            if(!battleReady)
            {
                if(!stareAtTarget)
                {
                    lookWeight = 0;
                }
                else
                {
                    lookWeight = 1;
                }
            }
            
            //특정 행동까지 가서 특정 애니메이션 함
            myAnim.CrossFade(targetAni, 0.1f); //targetAni는 occ에서 무조건 할당
        }

        myAnim.SetFloat("Move_speed", 0);
        objImpact = true;
    }

    public void SetDefaultEmotion(eEmotionKind _kind)
    {
        script_emotion.SetDefaultEmotion(_kind);
    }

    public void EmotionAction(eEmotionKind _strKind, float _delay)
    {
        script_emotion.EmotionOn(_strKind, _delay);
    }

    public void ResetEmotion()
    {
        script_emotion.ResetEmotion();
    }

    /// <summary>
    /// A zero direction resets the gaze; a negative x looks right and any other value looks left,
    /// run as a coroutine on this component.
    /// </summary>
    public void LookSide(Vector3 _dir, float _duration)
    {
        if (_dir == Vector3.zero)
            script_emotion.ResetLook();
        else if (_dir.x < 0)
            StartCoroutine(script_emotion.LookRight(_duration));
        else
            StartCoroutine(script_emotion.LookLeft(_duration));
    }

    public void SpeechOn(float _duration)
    {
        script_emotion.SpeechOn(_duration);
    }
    #endregion Emotion

    /// <summary>
    /// Removes the look dummy, shadow and pet before the knight itself; pKnightPlayer must be set,
    /// since it is read without a check.
    /// </summary>
    public void DestroyChaAll()
    {

        if (d_look != null)
            Destroy(d_look.gameObject);
        if (c_shadow != null)
            Destroy(c_shadow.gameObject);
        if (pKnightPlayer.pet != null)
            pKnightPlayer.pet.GetComponent<PetMove_House>().DestroyObj();
        Destroy(gameObject);
    }

    #region BattleReady
    /// <summary>
    /// Height is always set to 5; only the radius varies (0.7 with AI on, 1.2 with it off).
    /// </summary>
    public void SetColliderRadius(float _value)
    {
        CapsuleCollider capsule = GetComponent<CapsuleCollider>();
        capsule.radius = _value;
        capsule.height = 5;
    }

    public void ResetColliderRadius()
    {
        if (aiOn)
            SetColliderRadius(0.7f);
        else
            SetColliderRadius(1.2f);
    }

    float delay_move = 0;

    /// <summary>
    /// The look dummy and shadow are created only once and are reused on later toggles. Turning the
    /// AI off marks the knight idle (NONE) in KnightManager.
    /// </summary>
    public void SetAIOn(bool _on)
    {
        aiOn = _on;
        delay_move = 0;
        mypos = myTransform.position;
        if (d_look == null)
            d_look = script_cha.CreatLookDummy();

        if (c_shadow == null)
            c_shadow = (Transform)Instantiate(script_cha.shadow, mypos, Quaternion.identity);

        if (aiOn)
        {
            SetColliderRadius(0.7f);
            myAnim.CrossFade("MoveAction", 0);
            JudgeRandomAction();
        }
        else
        {
            SetAutoAction(false);
            SetColliderRadius(1.2f);
            DordeRex.Singleton<KnightManager>.Instance.ChangeKnightState(pKnightPlayer, eKnightActionType.NONE);
        }
    }
    
    void PickWorkToolOff()
    {
    }

    void OnDestroy()
    {
        if (c_shadow != null)
            Destroy(c_shadow.gameObject);
        if (d_look != null)
            Destroy(d_look.gameObject);
    }

    /// <summary>
    /// Orders 0 to 2 each map to an idle animation and a line-up x near -80; any other order keeps
    /// the previous targetAni and leaves battleReadyPos at zero.
    /// </summary>
    public void BattleReady(int _order, bool _on, bool _quick)
    {
        delay_move = 0;
        battleReady = _on;
        battleReadyPos = Vector3.zero;

        if (battleReady)
        {
            battleOrder = _order;
            activeObjDistance = 0;
            switch (battleOrder)
            {
                case 0:
                    targetAni = "idle3";
                    battleReadyPos = Vector3.right * -80;
                    break;

                case 1:
                    targetAni = "idle2";
                    battleReadyPos = new Vector3(-83, 0, -2);
                    break;

                case 2:
                    targetAni = "idle_attack";
                    battleReadyPos = new Vector3(-77, 0, -2);
                    break;
            }

            // On the first call the knight jumps straight to its spot; later calls only pull it
            // back toward the line-up. With _quick, any mypos with x above -70 snaps to (-70,0,0);
            // otherwise the limit is -58.
            if (isFirstTime)
            {
                isFirstTime = false;
                mypos = battleReadyPos;
            }
            else if (_quick)
            {
                if (mypos.x > -70)
                {
                    mypos = Vector3.right * -70;
                }
            }
            else
            {
                if (mypos.x > -58)
                {
                    mypos = Vector3.right * -58;
                }
            }

            targetPosEdge = battleReadyPos;
            moveTrans = myTransform;
        }
        else
        {
            // Leaving battle-ready makes x -42.2 the next waypoint; _quick also teleports the
            // logical position there.
            if (_quick)
            {
                targetPosEdge = Vector3.right * -42.2f;
                mypos = targetPosEdge;
            }
            targetPosEdge = Vector3.right * -42.2f;

            moveTrans = myTransform;
        }

        SetTargetPos(battleReadyPos);

        // For every knight except the one whose code GetRideKnightCode returns, this restarts
        // MoveAction and runs JudgeRandomAction. That resets targetAni and sets targetPos from a
        // new action point.
        int index = DordeRex.Singleton<KnightManager>.Instance.GetRideKnightCode();
        if (index != (int)pKnightPlayer.code)
        {
            myAnim.Play("MoveAction");
            PickWorkToolOff();
            JudgeRandomAction();
        }
    }

    /// <summary>
    /// Sorts ascending, then reverses if the knight is right of the target. MoveOn then meets the
    /// crossed edge nearest the current position first. Example: mypos.x -60 and target x 40 cross
    /// -42.2, -11.3, 7.5 and 36, and -42.2 comes first.
    /// </summary>
    void SetEdgePos(float _dx)
    {
        System.Array.Sort(edgePos);
        if (mypos.x > _dx)
            System.Array.Reverse(edgePos);
    }
    #endregion BattleReady

    public Transform GetTargetObj()
    {
        return targetObj;
    }

    /// <summary>
    /// Releases the previous object, clears the arrival and impact flags, and resets delay_move so
    /// MoveOn runs within a couple of frames. It then asks script_cha for an action index, reports
    /// it to KnightManager, and uses it as the child index of the action point.
    /// </summary>
    public void JudgeRandomAction()
    {
        SetAutoAction(false);

        SendLeavingObject();
        MoveModeOn(true);
        stareAtTarget = false;
        arriveTarget = false;
        objImpact = false;
        activeObjDistance = 0;

        delay_move = 0;
        targetAni = string.Empty;

        int tempState = script_cha.RandomActionState(pKnightPlayer);

        DordeRex.Singleton<KnightManager>.Instance.ChangeKnightState(pKnightPlayer, (eKnightActionType)tempState);

        // Random facing used when settling at a point with no animation.
        rndRot = Quaternion.Euler(0, Random.Range(0, 360), 0);
        RandomObject(tempState);
    }

    void SendLeavingObject()
    {
        if (targetObj != null)
        {
            // Notifies the old object through Unity's SendMessage with this transform; by default
            // an error is logged if no receiver has that method.
            targetObj.SendMessage("LeavingObject", myTransform);
            targetObj = null;

            PickWorkToolOff();
        }
    }

    void SendInteractObject()
    {
        if(targetObj != null)
        {
            Obj_Inhouse objInHouse = targetObj.GetComponent<Obj_Inhouse>();
            if(objInHouse != null)
            {
                objInHouse.SetInteracted(transform);
            }
        }
    }
    void SetTargetPos(Vector3 _pos)
    {
        targetPos = _pos;
    }

    /// <summary>
    /// Teleports both the logical and the rendered position and ends first-time placement, so later
    /// BattleReady calls no longer jump.
    /// </summary>
    public void SetDirectPosition(Vector3 _pos)
    {
        SetTargetPos(_pos);
        myTransform.position = _pos;
        mypos = _pos;
        isFirstTime = false;
    }


    private bool arriveTarget;
    private bool moveStop;
    private Transform lookObj;

    private bool outDoor;

    /// <summary>
    /// Copies the point's reach distance, stare flag and animation, then orders edgePos for this
    /// target x. On the very first placement the knight appears at the point instead of walking.
    /// </summary>
    void RandomObject(int _index)
    {
        Transform actionTr = script_cha.actionPoint.GetChild(_index);
        if (actionTr != null)
        {
            Obj_Inhouse script_target = actionTr.GetComponent<Obj_Inhouse>();

            targetObj = actionTr;
            activeObjDistance = script_target.activeDistance;
            stareAtTarget = script_target.stareObj;
            SetTargetPos(actionTr.position);

            if (isFirstTime)
            {
                SetDirectPosition(targetPos);
            }

            targetAni = script_target.aniName;
            moveSpeed = 5;

            SendInteractObject();
            SetEdgePos(targetPos.x);
        }
    }

    void MoveModeOn(bool _on)
    {
        myAnim.SetBool("move_mode", _on);
        if (_on)
            myAnim.SetFloat("Move_speed", 0.1f);
        else
            myAnim.SetFloat("Move_speed", 0);
    }

    public void RefreshMoveSpeed()
    {
        if (aiOn == false)
            return;

        if (objImpact == false)
            myAnim.SetFloat("Move_speed", 0.1f);
        else
            myAnim.SetFloat("Move_speed", 0);
    }

    /// <summary>
    /// Turns the AI off, so Update only updates the look and returns before any movement. The
    /// animator is put in move mode at speed 1.
    /// </summary>
    public void SetSuggestMove()
    {
        aiOn = false;
        objImpact = false;
        MoveModeOn(true);
        myAnim.SetFloat("Move_speed", 1);
        moveSpeed = 0; //정해진 목적지까지 fix해서 움직임
        arriveTarget = false;
    }

    /// <summary>
    /// Picks the first edge in edgePos whose x lies strictly between the target and mypos (the
    /// product of the two offsets is negative). If there is none, it walks straight to the target.
    /// Within activeObjDistance (a distance of 0 included) it arrives at once and then slides the
    /// rest of the way at speed 20.
    /// </summary>
    private void MoveOn(float _distance, Vector3 _targetPos)
    {
        int index = edgePos.Length;
        targetPosEdge = _targetPos;
        for (int i = 0; i < index; i++)
        {
            if ((_targetPos.x - edgePos[i]) * (mypos.x - edgePos[i]) < 0)
            {
                targetPosEdge = Vector3.right * edgePos[i];
                break;
            }
        }

        if (_distance > 0)
        {
            if (_distance <= activeObjDistance)
            {
                moveSpeed = 20;
                ActiveObjImpact();
            }
            else
            {
                moveSpeed = 5;
            }
        }
        else
            ActiveObjImpact();
    }

    void LookDummyRotation(Vector3 _pos)
    {
        // Turns the dummy gradually (factor deltaTime*5) instead of snapping; a zero direction is
        // skipped because LookRotation needs a non-zero vector.
        Vector3 dir = _pos - d_look.position;
        if (dir != Vector3.zero)
            d_look.rotation = Quaternion.Lerp(d_look.rotation, Quaternion.LookRotation(dir), Time.deltaTime * 5);
    }

    public Transform GetLookObj()
    {
        return lookObj;
    }

    public void SetLookObj(Transform _obj)
    {
        lookObj = _obj;
    }

    public void SetLookWeight(int _weight)
    {
        lookWeight = _weight;
    }

    public void SetLookWeightDirect()
    {
        cur_lookWeight = 0;
    }

    /// <summary>
    /// Does nothing before night mode is on, or when the state has not changed, so textures are
    /// swapped only on transitions.
    /// </summary>
    public void SetOutDoor(bool _out)
    {
        if(nightTime == false)
        {
            return;
        }
        if (outDoor != _out)
        {
            outDoor = _out;
            if (outDoor)
            { //나이트모드

                Texture nightTexture = script_cha.nightToonTex;

                pKnightPlayer.body.GetChild(1).renderer.material.SetTexture("_MatCap", nightTexture);
                pKnightPlayer.hair.renderer.material.SetTexture("_MatCap", nightTexture); //머리카락

                pKnightPlayer.face.GetChild(0).renderer.material.SetTexture("_MatCap", nightTexture);

                if (pKnightPlayer.glass != null)
                { //안경
                    if(pKnightPlayer.glass.renderer != null)
                    {
                        pKnightPlayer.glass.renderer.material.SetTexture("_MatCap", nightTexture);
                    }
                    else
                    {
                        for(int i = 0; i < pKnightPlayer.glass.childCount; i++)
                        {
                            if(pKnightPlayer.glass.GetChild(i).renderer != null)
                            {
                                pKnightPlayer.glass.GetChild(i).renderer.material.SetTexture("_MatCap", nightTexture);
                            }
                        }
                    }
                }
                if (pKnightPlayer.weapon_L != null)
                { //왼손
                    pKnightPlayer.weapon_L.renderer.material.SetTexture("_MatCap", nightTexture);
                }
                if (pKnightPlayer.weapon_R != null)
                { //오른손
                    pKnightPlayer.weapon_R.renderer.material.SetTexture("_MatCap", nightTexture);
                }
            }
            else
            { //실내 -> 아침모드
                //체인지 텍스쳐
                Texture dayLightTexture = script_cha.dayLightToonTex;

                pKnightPlayer.body.GetChild(1).renderer.material.SetTexture("_MatCap", dayLightTexture);
                pKnightPlayer.hair.renderer.material.SetTexture("_MatCap", dayLightTexture); //머리카락

                pKnightPlayer.face.GetChild(0).renderer.material.SetTexture("_MatCap", dayLightTexture);

                if (pKnightPlayer.glass != null)
                { //안경
                    if (pKnightPlayer.glass.renderer != null)
                    {
                        pKnightPlayer.glass.renderer.material.SetTexture("_MatCap", dayLightTexture);
                    }
                    else
                    {
                        for (int i = 0; i < pKnightPlayer.glass.childCount; i++)
                        {
                            if (pKnightPlayer.glass.GetChild(i).renderer != null)
                            {
                                pKnightPlayer.glass.GetChild(i).renderer.material.SetTexture("_MatCap", dayLightTexture);
                            }
                        }
                    }
                }
                if (pKnightPlayer.weapon_L != null)
                { //왼손
                    pKnightPlayer.weapon_L.renderer.material.SetTexture("_MatCap", dayLightTexture);
                }
                if (pKnightPlayer.weapon_R != null)
                { //오른손
                    pKnightPlayer.weapon_R.renderer.material.SetTexture("_MatCap", dayLightTexture);
                }
            }
        }
    }

    /// <summary>
    /// Head-only look-at with clamp 0.5, aimed at the dummy's first child; weights at or below 0.01
    /// skip IK entirely.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        if (d_look != null && cur_lookWeight > 0.01f)
        {
            myAnim.SetLookAtPosition(d_look.GetChild(0).position);
            myAnim.SetLookAtWeight(cur_lookWeight, 0, 1, 0, 0.5f);

        }
    }

    void Update()
    {
        if (pKnightPlayer == null)
            return;

        // Outside x ±42 counts as outdoors for the night texture swap.
        if(nightTime)
        {
            if (myTransform.position.x < -42 || myTransform.position.x > 42)
            {
                SetOutDoor(true);
            }
            else
            {
                SetOutDoor(false);
            }
        }

        if (c_shadow != null)
        {
            Vector3 shadowPos = myTransform.position;
            // The shadow follows the knight on x and z but stays just above the floor at y 0.02.
            shadowPos.y = 0.02f;
            c_shadow.position = shadowPos;
        }

        if (face != null)
            d_look.position = face.position;

        // look at
        float dis = 20;

        cur_lookWeight = Mathf.Lerp(cur_lookWeight, lookWeight, Time.deltaTime * 5);

        Vector3 lookPos = Vector3.zero;
        // With the AI off, only the gaze is updated, toward lookObj or a point from RandomLookPos
        // chosen each frame, and no movement happens.
        if (aiOn == false)
        {
            if (lookObj != null)
            {
                lookPos = lookObj.position;
            }
            else
            {
                lookPos = script_cha.RandomLookPos();
            }
            LookDummyRotation(lookPos);
            return;
        }

        if (lookObj != null)
        {
            lookPos = lookObj.position;
        }
        else if (battleReady)
        {
            lookWeight = 1;
            lookPos = Camera.main.transform.position;
        }
        else
        {
            Vector3 chaPos = cha.position;
            chaPos.y = face.position.y;

            // The player is watched only when within 6 units on x and when mypos.z is above -6.
            dis = Mathf.Abs(mypos.x - chaPos.x);
            if (dis < 6 && mypos.z > -6)
            {
                lookWeight = 1;
            }
            else {
                lookWeight = 0;
            }

            lookPos = chaPos;
        }

        LookDummyRotation(lookPos);

        // Above a height of 10, look handling still runs but all movement is skipped.
        if (myTransform.position.y > 10)
            return;

        if (objImpact == false)
        {
            if (battleReady)
            {
                float distance = Mathf.Abs(targetPos.x - mypos.x);
                // The speed scales with the remaining x distance so lower orders close in faster.
                // Example: 20 units away at order 1 gives 20*3 = 60, and anything under 6 is
                // raised to 6. The animator gets distance/10, here 2.
                moveSpeed = distance * (4 - battleOrder);//시간차 연출 조절할 수 있음 
                moveSpeed = Mathf.Max(moveSpeed, 6);

                float a = distance / 10;
                myAnim.SetFloat("Move_speed", a);
            }
            else
            {
                // Left of the threshold (-52 for order 0, -44 for order 2, using the last battle
                // order) the knight hurries at speed 40 and MoveOn is not called.
                if (mypos.x < -52 + battleOrder * 4)
                {
                    moveSpeed = 40;
                }
                else
                {
                    // MoveOn runs only about every 0.5 s; after a reset to 0, one frame is spent
                    // decrementing before the first call.
                    if (delay_move < 0)
                    {
                        delay_move = 0.5f;
                        float distance = Vector3.Distance(mypos, targetPos);
                        MoveOn(distance, targetPos);
                    }
                    else
                    {
                        delay_move -= Time.deltaTime;
                    }
                }
            }

            // Reaching a door waypoint swaps in the real target; reaching the real target triggers
            // the arrival.
            if (targetPosEdge == mypos)
            {
                if (targetPosEdge == targetPos)
                {
                    ActiveObjImpact();
                }
                else
                {
                    targetPosEdge = targetPos;
                }
            }

            if (moveStop == false)
            {
                mypos = Vector3.MoveTowards(mypos, targetPosEdge, Time.deltaTime * moveSpeed);

                // Sidesteps toward negative z when near the player. Example: dis 4 gives
                // (10-4)*0.2 = 1.2, so z eases toward -1.2; dis 10 or more gives 0. The offset
                // only affects the rendered position, not mypos.
                float sidePosTree = (10 - dis) * 0.2f;
                sidePosTree = Mathf.Clamp(sidePosTree, 0, 2) * -1;
                sidePosZ = Mathf.Lerp(sidePosZ, sidePosTree, Time.deltaTime * 3);
                moveTrans.position = mypos + Vector3.forward * sidePosZ;

                Vector3 tempDir = targetPosEdge - mypos;
                if (tempDir != Vector3.zero)
                    moveTrans.rotation = Quaternion.Lerp(moveTrans.rotation, Quaternion.LookRotation(tempDir), Time.deltaTime * 5);
            }
        }
        else
        {
            if (targetObj != null)
            {
                // After arrival, the knight turns to the object's rotation if it plays an
                // animation, otherwise to the random rotation. It then finishes sliding onto
                // targetPos at the current moveSpeed.
                if (targetAni != string.Empty)
                    moveTrans.rotation = Quaternion.Lerp(moveTrans.rotation, targetObj.rotation, Time.deltaTime * 15);
                else
                    moveTrans.rotation = Quaternion.Lerp(moveTrans.rotation, rndRot, Time.deltaTime * 10);
            }
            else if (battleReady)
            {
                moveTrans.rotation = Quaternion.Lerp(moveTrans.rotation, Quaternion.identity, Time.deltaTime * 15);
            }
            else
            {
                moveTrans.rotation = Quaternion.Lerp(moveTrans.rotation, rndRot, Time.deltaTime * 10);
            }

            mypos = Vector3.MoveTowards(mypos, targetPos, Time.deltaTime * moveSpeed);
            moveTrans.position = mypos;
        }
    }
}
