/*
 * Runs the clan scene. It spawns the player's main knight and the other clan members' knights,
 * turns touch or mouse input into camera panning and a walk target, and handles object
 * interactions and treasure pickups. Each frame, Update reads input and copies the camera's x
 * (script_cam.dx) into targetPos. MoveOn then steps mainChaPos toward that target, and Update
 * writes the result back onto the body. Picking an object sets targetObj and a stop point; on
 * arrival ActiveObjImpact plays the object's animation or starts GetTreasure, and DisactiveObj
 * later returns control to free walking. ChaInfoOn swaps the controlled body for the selected
 * knight and lifts it to y 50 for a preview filmed by the extra camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TalvoLio;
using PrinoNia;
using DordeRex;
using GameAsset;
using PacketModel;

public class Cha_Control_Clan : MonoBehaviour
{
    /// <summary>
    /// Dead band in drag-ratio units. A press becomes a drag only when the sensitivity-scaled
    /// horizontal ratio exceeds it, and the walk target follows the camera only when they differ by
    /// more than it.
    /// </summary>
    const float min_drag = 0.5f;

    Transform myTransform;
    Animator mainAnim;
    KnightPlayer mainKnightPlayer;
    Transform mainCha;
    public Transform eventDummy;
    Transform mainCam;
    public Transform d_look_og;
    public Camera cam_UI;
    public ParticleEmitter pt_pick;
    public Transform shadow;

    /// <summary>
    /// Authoritative position of the controlled body. MoveOn advances it and Update copies it onto
    /// mainCha every frame, so moving mainCha.position directly is overwritten unless this is set
    /// too, as ChaInfoOn does.
    /// </summary>
    Vector3 mainChaPos = Vector3.zero;

    Vector2 mousePos_s;
    /// <summary>
    /// Walk goal. Only x and z count toward the distance in Update, because y is dropped when pos2D
    /// is built.
    /// </summary>
    Vector3 targetPos;
    /// <summary>
    /// X positions, in ascending order, where a walk must halt before continuing. MoveOn replaces
    /// the goal with the first of these that lies strictly between the current x and the target x.
    /// </summary>
    float[] edgePos = new float[] { -42.2f, -11.3f, 7.5f, 36.0f, 45.0f, 57.0f, 86.5f };
    Camera_Main_Clan script_cam;
    UI_ClanScene script_ui;
    Sound_manager script_sound;
    Cha_AI_Clan script_mainAI;

    bool keyDown;
    int screenWidth = 800;
    int screenHeight = 1280;
    /// <summary>
    /// Scales drag ratios. SetControlSensitivity maps a 0..1 setting onto 30..60.
    /// </summary>
    int controlSensitivity = 40;

    int lookWeight = 1;
    /// <summary>
    /// Last x the walk goal was taken from: the camera's dx during free walking, or the reset point
    /// after DisactiveObj. WorkSoundPlay measures distance from it.
    /// </summary>
    float gotoX;
    float speedFactor = 1.5f;
    float moveSpeed;
    /// <summary>
    /// Index of the picked eventDummy child, or -1. A value of 0 or more makes ActiveObjImpact
    /// start GetTreasure; ActiveObj and GetTreasureFinish reset it.
    /// </summary>
    int eventActionIndex = -1;

    /// <summary>
    /// Set once the knight reaches the target object and its animation starts. While true, MoveOn
    /// stops steering by distance and taps on release are ignored.
    /// </summary>
    bool objImpact;
    bool dragOn;
    /// <summary>
    /// True when the current press began on UI, Escape or the rotatable preview. Such a press
    /// neither pans the camera nor picks scene objects.
    /// </summary>
    bool clickUI;
    Transform targetObj;
    Quaternion targetRot;
    string targetAni;
    RaycastHit casthit;
    float distance = 10.0f;
    /// <summary>
    /// Planar distance at which MoveOn triggers ActiveObjImpact. Event pickups use 0, so they
    /// trigger only on exact arrival; house objects use their own activeDistance.
    /// </summary>
    float activeObjDistance;
    /// <summary>
    /// Body yaw captured at press start in the preview. Dragging rotates relative to it.
    /// </summary>
    float dx_og;
    bool chaInfoOn;
    /// <summary>
    /// Body position saved before ChaInfoOn lifts it to y 50, so it can be put back.
    /// </summary>
    Vector3 tempPos;

    public RuntimeAnimatorController animator_knight;
    public Transform pt_fake;
    public Transform actionPoint;
    public LayerMask pickLayer;
    public Transform viewDummy;

    float delay_key = 0.0f;
    bool lookAtMode;
    bool rotationMode;
    bool disableControl;

    int hash_moveSpeed;

    bool nightTime;
    Transform speechCha;
    public GameObject ef_whiteOut;
    public Transform pt_mining;
    public Transform pt_logging;
    public Transform pt_fishing;
    public Transform pt_sleep;

    public AudioClip work_mining;
    public AudioClip work_wood;
    public AudioClip work_fishing;
    public AudioClip work_farming;
    public AudioClip work_sleep;
    public AudioClip work_metal;
    public AudioClip work_potion;
    public AudioClip work_bake;

    void Awake()
    {
        // Scene registration and the look-ups below happen in Awake, so Start can already use
        // script_ui and the night state.
        SceneManager.Instance.StartScene(eSceneType.Clan);
        myTransform = transform;
        mainCam = Camera.main.transform;
        hash_moveSpeed = Animator.StringToHash("Move_speed");

        script_cam = mainCam.GetComponent<Camera_Main_Clan>();
        script_ui = GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>();
        script_sound = GameObject.FindWithTag("sound").GetComponent<Sound_manager>();
        script_petControl = GameObject.FindWithTag("pet").GetComponent<Pet_Control>();

        GameManager.Instance.CheckTutorial();

        screenWidth = GameManager.Instance.screenWidth;
        screenHeight = GameManager.Instance.screenHeight;

        // Fills the pool 0..11 that RandomActionState draws from without replacement.
        for (int ii = 0; ii < 12; ++ii)
        {
            actionList.Add(ii);
        }
    }

    void Start()
    {
        // nightTime must be set before LoadAllKnights, because LoadKnight passes it to each
        // knight's AI.
        if (GameManager.Instance.IsNightTime())
        {
            nightTime = true;
            GameObject.FindWithTag("houseObjPoint").GetComponent<HouseManager>().SetNight();
            script_ui.SetNight();
        }

        LoadAllKnights();

        RefreshNameCard();

        // Stored setting, defaulting to 0.5. That gives 30 + 0.5 * 30 = 45.
        float value = Crypto.GetPrefsFloat("controlSensitivity", 0.5f);
        SetControlSensitivity(value);

    }

    public void WhiteOut(float _speedRatio)
    {
        // The tween speed is set on the first child before activation so the fade starts at that
        // speed.
        ef_whiteOut.transform.GetChild(0).GetComponent<GUISetTweenAlpha>().speedRatio = _speedRatio;
        ef_whiteOut.SetActive(true);
    }

    public Transform CreatLookDummy()
    {
        // Returns a new instance of d_look_og that the caller owns.
        return Instantiate(d_look_og) as Transform;
    }

    public void SetControlSensitivity(float _value)
    {
        // The int cast truncates. For example, 0.25 gives 30 + 7.5 = 37.5, stored as 37.
        controlSensitivity = (int)(30.0f + (_value * 30.0f));
    }

    public void SetVolume(float _vol)
    {
        script_cam.SetVolume(_vol);
    }

    public void SetVoiceVolume(float _value)
    {
    }

    public void SetStopControl (bool _on)
    {
        Debug.Log("disableControl : " + _on);
        disableControl = _on;
    }

    void WorkSoundPlay(AudioClip _clip, Vector3 _pos)
    {
        // Volume falls with horizontal distance from gotoX: (14 - d) * 0.12, clamped to 0..1. At d
        // = 0 it gives 1.68, clamped to 1. At d = 10 it gives 0.48. At d of 14 or more it gives 0
        // and nothing plays.
        float distance = Mathf.Abs(_pos.x - gotoX);
        float volume = (14.0f - distance) * 0.12f;
        volume = Mathf.Clamp(volume, 0.0f, 1.0f);
        if (volume > 0.0f)
        {
            script_sound.TempSoundVolume(_clip, volume);
        }
    }

    public void Work_mining(Transform _cha)
    {
        // The effect is placed 4 units in front of the worker and 2 up, and turned to match it.
        pt_mining.position = _cha.position + _cha.forward * 4.0f + Vector3.up * 2.0f;
        pt_mining.rotation = _cha.rotation;
        pt_mining.particleEmitter.Emit();
        WorkSoundPlay(work_mining, _cha.position);
    }
    public void Work_logging(Transform _cha)
    {
        pt_logging.position = _cha.position + _cha.forward * 4.0f + Vector3.up * 2.0f;
        pt_logging.particleEmitter.Emit();
        WorkSoundPlay(work_wood, _cha.position);
    }
    public void Work_fishing(Transform _cha)
    {
        WorkSoundPlay(work_fishing, _cha.position);
    }
    public void Work_farming(Transform _cha)
    {
        WorkSoundPlay(work_farming, _cha.position);
    }
    public void Work_craft(Transform _cha)
    {
        // Crafting reuses the mining emitter at the same offset but plays the metal clip.
        pt_mining.position = _cha.position + _cha.forward * 4.0f + Vector3.up * 2.0f;
        pt_mining.rotation = _cha.rotation;
        pt_mining.particleEmitter.Emit();
        WorkSoundPlay(work_metal, _cha.position);
    }
    public void Work_potion(Transform _cha)
    {
        WorkSoundPlay(work_potion, _cha.position);
    }
    public void Work_bake(Transform _cha)
    {
        WorkSoundPlay(work_bake, _cha.position);
    }
    public void Sleep(Transform _cha)
    {
        pt_sleep.particleEmitter.Emit();
        WorkSoundPlay(work_sleep, _cha.position);
    }

    void SpeechOneTime(int _index, AudioClip _audio, eEmotionKind _emotion)
    {
        if (mainKnightPlayer == null)
        {
            return;
        }

        string talk = string.Empty;
        if (_index == 100)
        {
            talk = Localization.Get("speech_gossip" + Random.Range(1, 17));
            // Gossip lines shorter than 6 characters get the "wonder" exclamation for the job
            // instead of the passed clip.
            if (talk.Length < 6)
            {
                _audio = GetExclamationVoice("wonder");
            }
        }
        else
        {
            talk = Localization.Get("speech_action" + _index);
        }

        if (_audio != null)
        {
            StartCoroutine(Feeling(script_mainAI, talk, 0.0f, false, _emotion ,_audio));
        }
        else
        {
            StartCoroutine(SpeechOn(script_mainAI, talk, string.Empty, false, _emotion));
        }
    }

    public void MainKnightEmotion(eEmotionKind _emotion)
    {
        if (script_mainAI != null)
        {
            script_mainAI.EmotionAction(_emotion , 5.0f);
        }
    }

    /// <summary>
    /// Shows a line with a fixed clip after _delay. Timing is 0.1 s per character with no upper
    /// bound, and the emotion lasts half a second longer than the bubble. The clip plays only when
    /// the UI accepts the bubble.
    /// </summary>
    public IEnumerator Feeling(Cha_AI_Clan _target, string _txt, float _delay, bool _force, eEmotionKind _emotion, AudioClip _audio)
    {
        yield return new WaitForSeconds(_delay);

        var duration = _txt.Length;
        float soundLength = duration * 0.1f;

        if (_target != null)
        {
            speechCha = _target.transform;

            _target.EmotionAction(_emotion, soundLength+0.5f);
            if (script_ui.DisplaySpeechOn(_txt, soundLength, _force))
            {
                _target.SpeechOn(soundLength);
                script_sound.TempSound(_audio, false, true);
            }
        }
    }

    /// <summary>
    /// Waits one frame, then shows the line. Duration is 0.1 s per character capped at 2 s; for
    /// example, 30 characters give 3, capped to 2. The babble voice runs for 80 % of that, 1.6 s
    /// here. A text without "{0}" is formatted with an empty value. Emotion 0 skips the face
    /// change.
    /// </summary>
    public IEnumerator SpeechOn(Cha_AI_Clan _target, string _txt, string _value, bool _force, eEmotionKind _emotion)
    {
        yield return null;

        if (_txt.Contains("{0}") == false)
        {
            _value = string.Empty;
        }

        var duration = _txt.Length;
        float soundLength = duration * 0.1f;
        soundLength = Mathf.Min(soundLength, 2);

        if (_target != null)
        {
            speechCha = _target.transform;

            if (_emotion != 0)
            {
                _target.EmotionAction(_emotion, soundLength);
            }
            if (script_ui.DisplaySpeechOn(string.Format(_txt, _value), soundLength, _force))
            {
                float soundLengthShort = soundLength * 0.8f;
                _target.SpeechOn(soundLength);
                StartCoroutine(script_sound.SpeechOn(soundLengthShort, _target.GetVoice()));
            }
        }
    }

    public void SpeechOff()
    {
        StartCoroutine(script_ui.DisplaySpeechOff(0.0f));
    }

    /// <summary>
    /// Forwards only real changes to the main AI. The call does nothing while there is no main AI.
    /// </summary>
    void SetLookWeight(int _weight)
    {
        if (script_mainAI == null)
        {
            return;
        }
        if (lookWeight != _weight)
        {
            lookWeight = _weight;
            script_mainAI.SetLookWeight(lookWeight);
        }
    }

    /// <summary>
    /// Advances mainChaPos one frame toward _targetPos. It also drives the move-speed animation
    /// parameter (distance / 10), fires ActiveObjImpact on arrival, and turns the body toward the
    /// goal, or toward the object's rotation after impact.
    /// </summary>
    void MoveOn(float _distance, Vector3 _targetPos)
    {
        Transform cha = mainCha;
        float anim_speed = _distance / 10.0f;
        mainAnim.SetFloat(hash_moveSpeed, anim_speed);

        if (targetObj != null)
        {
            if (objImpact == false)
            {
                // On reaching activeObjDistance, speed is fixed at 20. Once objImpact is true the
                // branch below no longer recomputes speed, so any remaining gap closes at that
                // rate.
                if (_distance <= activeObjDistance)
                {
                    moveSpeed = 20.0f;
                    ActiveObjImpact();
                }
            }
            else
            {
                cha.rotation = Quaternion.Lerp(cha.rotation, targetRot, Time.deltaTime * 8.0f);
            }
        }

        if (objImpact == false)
        {
            if (_distance > 0.0f)
            {
                for (int ii = 0, length = edgePos.Length; ii < length; ++ii)
                {
                    // A negative product means the goal and the body sit on opposite sides of this
                    // edge. For example, body x 0 and goal x 10 give (10 - 7.5) * (0 - 7.5) < 0,
                    // so the goal becomes (7.5, 0, 0). Standing exactly on an edge gives 0, so the
                    // next frame walks on.
                    if( (_targetPos.x - edgePos[ii]) * (mainChaPos.x - edgePos[ii]) < 0)
                    {
                        _targetPos = Vector3.right * edgePos[ii];
                        break;
                    }
                }

                // Speed grows with distance, with a floor of 6. A distance of 2 gives 3, raised to
                // 6; a distance of 10 gives 15.
                moveSpeed = _distance * speedFactor;
                moveSpeed = Mathf.Max(moveSpeed, 6.0f);
                // Beyond 4 units the head-look is switched off so the knight faces where it walks.
                if (_distance > 4.0f)
                {
                    SetLookWeight(0);
                }
                else
                {
                    SetLookWeight(1);
                }

                Vector3 relativePos = _targetPos - mainChaPos;
                if (relativePos != Vector3.zero)
                {
                    cha.rotation = Quaternion.Lerp(cha.rotation, Quaternion.LookRotation(relativePos), Time.deltaTime * 5.0f);
                }
            }
            else
            {
                moveSpeed = 0.0f;
                // When idle, the knight eases back to identity rotation, except while the preview
                // is being rotated by drag.
                if (rotationMode == false)
                {
                    cha.rotation = Quaternion.Lerp(cha.rotation, Quaternion.identity, Time.deltaTime * 10.0f);
                }
            }
        }

        mainChaPos = Vector3.MoveTowards(mainChaPos, _targetPos, Time.deltaTime * moveSpeed);
    }

    /// <summary>
    /// Plays the gift animation and speech, then gives the player half a second to cancel by
    /// dragging or closing the UI. If the knight's mission reward is unclaimed, it requests a
    /// reward built from the chapter reward table.
    /// </summary>
    IEnumerator GetKnightReward()
    {
        mainAnim.Play("emo_gift");
        StartCoroutine(SpeechOn(script_mainAI, Localization.Get("speech_gift" + Random.Range(1, 13)), string.Empty, false, eEmotionKind.noface));


        float delay = 0.5f;
        while (delay > 0.0f)
        {
            if (dragOn)
            {
                mainAnim.CrossFade("idle1", 0.1f);
                yield break;
            }
            if (script_ui.IsUiOff())
            {
                mainAnim.CrossFade("idle1", 0.1f);
                yield break;
            }
            delay -= Time.deltaTime;
            yield return null;
        }
        if ((bool)mainKnightPlayer.missionReward == false)
        {
            RewardManager.Instance.SetCallbackAction(GetKnightReward_CB);
            CUserRewardPacket _rewardPacket = new CUserRewardPacket();
            _rewardPacket.reqType = 44;
            _rewardPacket.isSave = true;
            _rewardPacket.showUI = true;
            _rewardPacket.paramStr = mainKnightPlayer.code.ToString();

            int levelGrade = (int)mainKnightPlayer.levelGrade;

            List<int> rewardIdList = new List<int>();
            // Collects every chapter reward row whose chapter equals the knight's levelGrade and
            // whose clear type is 3. One row is then chosen uniformly. With no match the packet is
            // sent without reward entries.
            for (int i = 0; i < AssetManager.Instance.ChapterReward.GetCount(); ++i)
            {
                AssetChapterReward assetData = AssetManager.Instance.ChapterReward[i];
                if (assetData._chapterNum == levelGrade && assetData._clearType == 3)
                    rewardIdList.Add(i);
            }

            if (rewardIdList.Count > 0)
            {
                int resultRewardId = rewardIdList[0];

                int randValue;
                randValue = Random.Range(0, rewardIdList.Count);

                resultRewardId = rewardIdList[randValue];

                AssetChapterReward rewardAsset = AssetManager.Instance.ChapterReward[resultRewardId];
                _rewardPacket.AddReward(rewardAsset._rewardType, rewardAsset._rewardCode, rewardAsset._rewardValue, 0, string.Empty);
            }

            RewardManager.Instance.Create(_rewardPacket, GetKnightReward_CB, null);
        }
    }
    public void GetKnightReward_CB()
    {

    }

    public void FootStep(int _chaIndex)
    {
        // Only the main knight's animation events produce footstep sounds.
        if (_chaIndex == mainKnightPlayer.GetJobIndex())
        {
            script_sound.FootStep();
        }
    }

    public void OpenMainChaDetail()
    {
        OpenChaDetail(mainKnightPlayer);
    }

    public void OpenPlayerUI()
    {
        // Picks, among the three team slots, the player with the smallest attackUI. It falls back
        // to the main knight when all slots are empty or every value is 99999 or more.
        int MinPlayerUI = 99999;
        KnightPlayer playerUI = mainKnightPlayer;
        for (int i = 0; i < 3; ++i)
        {
            KnightPlayer item = KnightManager.Instance.GetGameTeamPlayer(i);
            if (item == null)
                continue;
            if ((int)item.attackUI < MinPlayerUI)
            {
                MinPlayerUI = (int)item.attackUI;
                playerUI = item;
            }
        }

        OpenChaDetail(playerUI);
    }

    public void OpenChaDetail(KnightPlayer _knightPlayer)
    {
        KnightManager.Instance.selectPlayer = _knightPlayer;
        UI_Control.Instance.StartUI(eGUISetID.KnightInfo);
    }

    /// <summary>
    /// Enters or leaves the character preview for KnightManager.selectPlayer. Entering makes that
    /// body the controlled one, parks it at y 50 with a faster speed factor and points the extra
    /// camera at it. Leaving puts it back at tempPos, shifted by any x it gained, and walks it to
    /// gotoX. _reOpen skips the camera toggle.
    /// </summary>
    public void ChaInfoOn(bool _on, bool _reOpen)
    {
        KnightPlayer playerUI = KnightManager.Instance.selectPlayer;
        if (playerUI == null)
            return;

        chaInfoOn = _on;
        if (_on)
        {
            mainCha = playerUI.body;
            mainAnim = mainCha.GetComponent<Animator>();
            script_mainAI = mainCha.GetComponent<Cha_AI_Clan>();
            speedFactor = 15.0f;
            tempPos = mainCha.position;
            // The goal is also set to y 50 and x 0 below, so the planar distance is 0 and the
            // knight stands still in the preview.
            mainCha.position = Vector3.up * 50.0f;
            mainChaPos = mainCha.position;
            script_mainAI.SetLookObj(script_ui.cam_extra);
            script_mainAI.SetColliderRadius(2.0f);
            targetPos = Vector3.up * 50.0f;

            if (playerUI.pet != null)
            {
                playerUI.pet.transform.position = mainCha.position + Vector3.right * 5.0f;
            }

            script_cam.SetPosY_Direct(0.0f);

            if (_reOpen == false)
            {
                Vector3 camPos = mainCam.position;
                camPos.x = 0.0f;
                camPos.y += 50.0f;
                GameManager.Instance.SetExtraCam(true, camPos, mainCam.rotation, (int)Camera.main.fieldOfView, false, 30);
                StartCoroutine(script_cam.SetExtraCamPos(script_ui.cam_extra));
            }
        }
        else
        {
            script_cam.SetPosY_Direct(0.0f);
            speedFactor = 1.5f;
            if (_reOpen == false)
            {
                GameManager.Instance.SetExtraCam(false, Vector3.zero, Quaternion.identity, 80, false, 30);
            }

            script_mainAI.RefreshMoveSpeed();
            script_mainAI.ResetColliderRadius();
            if (script_mainAI.GetLookObj() == script_ui.cam_extra)
            {
                script_mainAI.SetLookObj(null);
            }
            // Restores the saved position plus the preview's current x. The body usually has x 0
            // here.
            mainChaPos = tempPos + (mainCha.position.x * Vector3.right);
            mainCha.position = mainChaPos;
            targetPos = Vector3.right * gotoX;
        }
    }

    /// <summary>
    /// Runs when the knight reaches its target. A pending skill only plays its sound; otherwise a
    /// picked event object starts GetTreasure. StartCoroutine runs GetTreasure up to its first
    /// yield right away, so targetAni is already "clean" by the check below.
    /// </summary>
    public void ActiveObjImpact()
    {
        SetLookWeight(0);

        RefreshNameCard();
        
        if (actionStart)
        {
            script_sound.SkillStart();
            actionStart = false;
        }
        else if (eventActionIndex >= 0)
        {
            StartCoroutine(GetTreasure());
        }

        if (targetAni != string.Empty)
        {
            objImpact = true;
            MoveModeOn(false);
            mainAnim.CrossFade(targetAni, 0.1f);
        }
    }

    /// <summary>
    /// Reacts to a touch on the head or body with a hit animation and a one-second excited face,
    /// after recentering the look.
    /// </summary>
    IEnumerator TouchBody(bool _head, float _delay)
    {
        script_mainAI.SetLookWeightDirect();
        ResetLookPos();
        if (_head)
        {
            mainAnim.Play("hit_head");
            mainKnightPlayer.face.GetComponent<Emotion>().EmotionOn(eEmotionKind.exciting, 1.0f);
        }
        else
        {
            mainAnim.Play("hit_body");
            mainKnightPlayer.face.GetComponent<Emotion>().EmotionOn(eEmotionKind.exciting, 1.0f);
        }
        yield return new WaitForSeconds(_delay);
    }

    /// <summary>
    /// A non-zero value points the look at a dummy at (value, 15, 30) and turns the head sideways
    /// by the same x. Zero clears the look. Both paths postpone the random look by 2–3 s.
    /// </summary>
    public void SetLookPos(int _value)
    {
        delay_rndLook = Random.Range(2.0f, 3.0f);
        if (script_mainAI != null)
        {
            if (_value != 0)
            {
                viewDummy.position = new Vector3(_value, 15.0f, 30.0f);
                script_mainAI.SetLookObj(viewDummy);
                script_mainAI.LookSide(Vector3.right * _value, 0.0f);
            }
            else
            {
                script_mainAI.SetLookObj(null);
                script_mainAI.LookSide(Vector3.zero, 0.0f);
            }
        }
    }

    public void ResetLookPos()
    {
        delay_rndLook = Random.Range(2.0f, 3.0f);
        rndLookPos = Vector3.zero;
        if (script_mainAI != null)
        {
            script_mainAI.SetLookObj(null);
            script_mainAI.LookSide(Vector3.zero, 0.0f);
        }
    }

    Vector3 rndLookPos;
    float delay_rndLook;
    /// <summary>
    /// Gives a head-look point near the camera that changes now and then. When the timer runs out,
    /// there is a 70 % chance (rolls 0–6 of 0–9) of a random offset, scaled to ±12 in x and ±3 in y
    /// with z dropped, held 0.5–2 s. Otherwise the offset is zero for 1–5 s.
    /// </summary>
    public Vector3 RandomLookPos()
    {
        if (delay_rndLook < 0.0f)
        {
            if (Random.Range(0, 10) < 7)
            {
                rndLookPos = Random.onUnitSphere;
                rndLookPos.z = 0.0f;
                rndLookPos.y *= 3.0f;
                rndLookPos.x *= 12.0f;
                delay_rndLook = Random.Range(.5f, 2f);
                if (script_mainAI != null)
                {
                    script_mainAI.LookSide(rndLookPos, delay_rndLook);
                }
            }
            else
            {
                rndLookPos = Vector3.zero;
                delay_rndLook = Random.Range(1.0f, 5f);
            }
        }
        else
        {
            delay_rndLook -= Time.deltaTime;
        }

        return (rndLookPos + mainCam.position);
    }

    /// <summary>
    /// Keeps head-look off for _duration seconds so an emote is not distorted. A drag ends the wait
    /// early. The look is restored unless an object interaction began meanwhile.
    /// </summary>
    IEnumerator SetLookWeightDuration(float _duration)
    {
        SetLookWeight(0);
        while (_duration > 0.0f)
        {
            yield return null;
            _duration -= Time.deltaTime;
            if (dragOn)
            {
                break;
            }
        }
        if (objImpact == false)
        {
            SetLookWeight(1);
        }
    }

    AudioClip GetExclamationVoice(string _kind)
    {
        // Loads "soundEf/<kind>_<job index>" from Resources, which yields null when no such clip
        // exists.
        AudioClip clip = Resources.Load("soundEf/" + _kind + "_" + mainKnightPlayer.GetJobIndex()) as AudioClip;
        return clip;
    }

    /// <summary>
    /// Plays emote _index on any knight; a negative index picks 0..31, so case 32 runs only when
    /// passed explicitly. The main knight also pauses head-look for moveTime, tries a job voice and
    /// speaks "speech_action" plus the index. Other knights only show the face emotion for
    /// moveTime. The cross-fade is 0.1 s on layer 0.
    /// </summary>
    public void RndMotionTarget(int _index, Animator _anim, Emotion _emotionScript)
    {
        if (_index < 0)
        {
            _index = Random.Range(0, 32);
        }

        string aniName = string.Empty;
        float moveTime = 1.0f;
        string voiceKind = string.Empty;
        eEmotionKind _emotion = eEmotionKind.noface;

        switch (_index)
        {
            case 0:
                aniName = "emo_bazinga";
                voiceKind = "elated";
                break;
            case 1:
                moveTime = 2.0f;
                aniName = "emo_shame";
                _emotion = eEmotionKind.tired;
                break;
            case 2:
                moveTime = 0.4f;
                aniName = "emo_fright";
                voiceKind = "surprise";
                _emotion = eEmotionKind.surprise;
                break;
            case 3:
                moveTime = 1.5f;
                aniName = "emo_clapping";
                _emotion = eEmotionKind.smile;
                break;
            case 4:
                moveTime = 1.8f;
                aniName = "emo_frustration";
                _emotion = eEmotionKind.tired;
                break;
            case 5:
                moveTime = 2.0f;
                aniName = "emo_look2";
                _emotion = eEmotionKind.sneer;
                break;
            case 6:
                moveTime = 1.4f;
                aniName = "emo_gloom";
                _emotion = eEmotionKind.tired;
                break;
            case 7:
                moveTime = 2.0f;
                aniName = "emo_stretch";
                _emotion = eEmotionKind.tired;
                break;
            case 8:
                moveTime = 1.4f;
                aniName = "emo_look";
                break;
            case 9:
                moveTime = 1.8f;
                aniName = "emo_hahaha";
                voiceKind="laugh";
                _emotion = eEmotionKind.smile;
                break;
            case 10:
                aniName = "emo_nod";
                break;
            case 11:
                moveTime = 2.2f;
                aniName = "emo_disappointing";
                _emotion = eEmotionKind.tired;
                break;
            case 12:
                moveTime = 1.8f;
                aniName = "emo_angry";
                _emotion = eEmotionKind.exciting;
                break;
            case 13:
                moveTime = 1.4f;
                aniName = "emo_lol";
                voiceKind="laugh";
                _emotion = eEmotionKind.smile;
                break;
            case 14:
                moveTime = 1.0f;
                aniName = "emo_nose";
                voiceKind = "sulk";
                _emotion = eEmotionKind.sneer;
                break;
            case 15:
                moveTime = 1.4f;
                aniName = "emo_greeting";
                break;
            case 16:
                aniName = "emo_shake";
                _emotion = eEmotionKind.tired;
                break;
            case 17:
                moveTime = 1.0f;
                aniName = "emo_nose";
                _emotion = eEmotionKind.sneer;
                break;
            case 18:
                moveTime = 1.0f;
                aniName = "emo_V";
                _emotion = eEmotionKind.smile;
                break;
            case 19:
                moveTime = 1.0f;
                aniName = "emo_salute";
                _emotion = eEmotionKind.exciting;
                voiceKind = "Shouts";
                break;
            case 20:
                moveTime = 1.0f;
                aniName = "emo_sorry";
                _emotion = eEmotionKind.sneer;
                break;
            case 21:
                moveTime = 1.0f;
                aniName = "emo_steady";
                _emotion = eEmotionKind.exciting;
                break;
            case 22:
                moveTime = 1.0f;
                aniName = "emo_thumb";
                voiceKind = "admiration";
                _emotion = eEmotionKind.smile;
                break;
            case 23:
                moveTime = 1.0f;
                aniName = "emo_pain";
                voiceKind = "pain2";
                _emotion = eEmotionKind.tired;
                break;
            case 24:
                moveTime = 1.0f;
                aniName = "emo_Oops";
                voiceKind = "pain2";
                _emotion = eEmotionKind.sneer;
                break;
            case 25:
                moveTime = 1.0f;
                aniName = "emo_pain";
                _emotion = eEmotionKind.sneer;
                break;
            case 26:
                moveTime = 1.0f;
                aniName = "emo_lose";
                _emotion = eEmotionKind.sneer;
                break;
            case 27:
                moveTime = 1.0f;
                aniName = "emo_hard";
                _emotion = eEmotionKind.tired;
                break;
            case 28:
                moveTime = 1.0f;
                aniName = "emo_manner";
                _emotion = eEmotionKind.smile;
                break;
            case 29:
                moveTime = 1.0f;
                aniName = "emo_what";
                _emotion = eEmotionKind.sneer;
                break;
            case 30:
                moveTime = 1.0f;
                aniName = "emo_Cheerup";
                _emotion = eEmotionKind.smile;
                break;
            case 31:
                moveTime = 1.0f;
                aniName = "emo_encouragement";
                _emotion = eEmotionKind.sneer;
                break;
            case 32:
                moveTime = 1.0f;
                aniName = "emo_think";
                _emotion = eEmotionKind.think;
                break;
        }
        if (_anim == mainAnim)
        {
            StartCoroutine(SetLookWeightDuration(moveTime));
            AudioClip clip = GetExclamationVoice(voiceKind);
            SpeechOneTime(_index, clip, _emotion);
        }
        else
        {
            _emotionScript.EmotionOn(_emotion, moveTime);
        }
        _anim.CrossFade(aniName, 0.1f, 0);
    }

    /// <summary>
    /// Pool of action indices refilled only in Awake. RandomActionState removes entries as it hands
    /// them out.
    /// </summary>
    List<int> actionList = new List<int> { };
    Vector2 pos2D;
    /// <summary>
    /// Stops MoveScene from being requested again on later frames once the knight passes x 49.
    /// </summary>
    bool exit;
    void Update()
    {
        if (mainCha != null)
        {
            // This object follows the controlled body, else the last speaker, else the walk x.
            myTransform.position = mainCha.position;
            Vector3 posDis = mainChaPos - targetPos;
            pos2D.x = posDis.x;
            pos2D.y = posDis.z;

            // Planar distance from the goal, taken from the x and z differences only.
            distance = pos2D.magnitude;

            MoveOn(distance, targetPos);

            mainCha.position = mainChaPos;

            // Walking past x 49 leaves for the House scene.
            if (mainChaPos.x > 49.0f && exit == false)
            {
                exit = true;
                GameManager.Instance.MoveScene("House");
            }
        }
        else if (speechCha != null)
        {
            myTransform.position = speechCha.position;
        }
        else
        {
            myTransform.position = Vector3.right * gotoX;
        }

        if (disableControl)
        {
            return;
        }

        // Handles a press in three phases: its first frame, the frames it is held, and the frame
        // after it is released. Any held key or button counts as pressed.
        if (Input.anyKey)
        {
            if (keyDown == false)
            {
                keyDown = true;
                clickUI = false;
                dragOn = false;
                if (chaInfoOn)
                {
                    // In the preview, a press whose ray from the extra camera hits within 30 units
                    // starts rotating the previewed body.
                    Ray ray_extra = script_ui.cam_extra.camera.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray_extra, out casthit, 30.0f))
                    {
                        rotationMode = true;
                        dx_og = KnightManager.Instance.selectPlayer.body.eulerAngles.y;
                    }
                    else
                    {
                        rotationMode = false;
                    }
                }
                else
                {
                    rotationMode = false;
                }

                Ray ray = cam_UI.ScreenPointToRay(Input.mousePosition);
                mousePos_s = Input.mousePosition;
                // Escape closes a popup, else the last UI, and quits the app only when no UI was
                // open to close.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (GameManager.Instance.IsPopupOn())
                    {
                        GameManager.Instance.ClosePopup();
                    }
                    else if (UI_Control.Instance.CloseLastUI() == false)
                    {
                        GameManager.Instance.ApplicationQuit();
                    }
                    clickUI = true;
                }

                else if (Physics.Raycast(ray, out casthit, 50.0f) || rotationMode)
                {
                    clickUI = true;
                }
                else
                {
                    // A press on empty space first closes the top UI; if that succeeds, the press
                    // is consumed.
                    if (UI_Control.Instance.CloseLastUI())
                    {
                        clickUI = true;
                    }

                    script_ui.ResetSideMenu();
                }
            }
            else
            {
                Vector2 mousePos_m = Input.mousePosition;
                delay_key += Time.deltaTime;
                if (clickUI == false)
                {
                    if (lookAtMode == false)
                    {
                        // Drag is measured from the press start as a fraction of screen size,
                        // times sensitivity. For example, a 200 px leftward drag on 800 px at 45
                        // gives 0.25 * 45 = 11.25.
                        float ratio_x = (mousePos_s.x - mousePos_m.x) / screenWidth;
                        ratio_x *= controlSensitivity;
                        float ratio_y = (mousePos_s.y - mousePos_m.y) / screenHeight;
                        ratio_y *= controlSensitivity;

                        script_cam.SetPosX(ratio_x);

                        if (dragOn == false)
                        {
                            // Holding 0.2 s without crossing the drag threshold switches to
                            // look-at mode for the rest of the press.
                            if (delay_key > 0.2f)
                            {
                                LookAtModeOn(true);
                            }

                            // About 9 px on an 800 px screen at sensitivity 45 (9 / 800 * 45 ≈
                            // 0.51) exceeds the 0.5 threshold and marks the press as a drag.
                            if (Mathf.Abs(ratio_x) > min_drag)
                            {
                                speedFactor = 1.5f;
                                dragOn = true;
                                script_ui.WakeSleepMode();
                            }
                        }
                    }
                    else
                    {
                        // In look-at mode, vertical drag moves the camera up or down. The view
                        // dummy sits 9 units along the touch ray.
                        float ratio_x = (mousePos_s.y - mousePos_m.y) / screenHeight;
                        ratio_x *= controlSensitivity;
                        script_cam.SetPosY(ratio_x);
                        Vector3 look = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(9.0f);
                        viewDummy.position = look;
                    }
                }
                else
                {
                    if (rotationMode)
                    {
                        float ratio_x = (mousePos_s.x - mousePos_m.x) / screenWidth;
                        ratio_x *= controlSensitivity;
                        // Yaw is ten degrees per ratio unit from the starting yaw. An 80 px drag
                        // on 800 px at 45 gives 4.5, which is 45 degrees.
                        KnightManager.Instance.selectPlayer.body.rotation = Quaternion.Euler(0.0f, ratio_x * 10.0f + dx_og, 0.0f);
                    }

                    script_ui.WakeSleepMode();
                }
            }
        }
        else if (keyDown)
        {
            keyDown = false;
            delay_key = 0.0f;
            if (clickUI == false)
            {
                // On release the camera is snapped to the walk goal's x.
                script_cam.SetPosX_Direct(targetPos.x, false);
                if (lookAtMode)
                {
                    LookAtModeOn(false);
                    return;
                }

                // A release that ended a drag, or came while busy with an object, is not a tap.
                if(objImpact || dragOn)
                {
                    return;
                }

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Taps are resolved only against pickLayer within 50 units, and the hit object's
                // layer chooses the action.
                if (Physics.Raycast(ray, out casthit, 50.0f, pickLayer.value))
                {
                    Transform hitObj = casthit.transform;
                    if (hitObj.gameObject.layer == 11)
                    {
                        KnightPlayer knightPlayer = mainKnightPlayer;
                        // Event objects need at least 5 action energy; otherwise the knight says
                        // the shortage line and nothing is picked.
                        if( knightPlayer == null || knightPlayer.GetActionEnergy() < 5)
                        {
                            StartCoroutine(SpeechOn(script_mainAI, Localization.Get("speech_error_shortEnergy"), null, false, eEmotionKind.noface));
                            return;
                        }
                        for (int ii = 0; ii < eventDummy.childCount; ++ii)
                        {
                            if (eventDummy.GetChild(ii) == hitObj)
                            {
                                targetObj = hitObj;
                                eventActionIndex = ii;
                                targetPos = targetObj.position;
                                targetPos.y = 0.0f;
                                Vector3 rel = targetPos - mainCha.position;
                                rel.y = 0.0f;
                                // The stop point lies 1.6 units short of the object along the
                                // approach line, and the knight will face the object.
                                // activeObjDistance 0 means impact fires on exact arrival.
                                targetPos = Vector3.Normalize(rel) * -1.6f + targetPos;
                                targetRot = Quaternion.LookRotation(rel);
                                script_mainAI.SetLookObj(targetObj);
                                script_cam.FixCam(targetObj, 0.0f, 1.0f, 0.0f, false);
                                activeObjDistance = 0.0f;
                                CinemaOn(true);
                                break;
                            }
                        }
                    }
                    else if (hitObj.gameObject.layer == 9)
                    {
                        int actionID = hitObj.GetComponent<Obj_Inhouse>().objCollisionType;
                        ButtonCharacterAction(actionID, false);
                    }
                    else if (hitObj.gameObject.layer == 19 && hitObj == mainKnightPlayer.body)
                    {
                        script_cam.SetPosY_Direct(0.0f);
                    }
                }
            }
        }

        if (targetObj == null && chaInfoOn == false)
        {
            gotoX = script_cam.dx;
            if (Mathf.Abs(targetPos.x - gotoX) > min_drag)
            {
                targetPos.x = gotoX;
                targetPos.y = 0.0f;
                targetPos.z = 0.0f;
            }
        }
    }

    IEnumerator ResetLookObj(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        script_mainAI.SetLookObj(null);
    }

    /// <summary>
    /// Hides the picked event object after half a second, notifies the guild manager, and spends 5
    /// action energy to request one item reward. Offline, the item is chosen from type-12 rows,
    /// kinds 5 down to 1.
    /// </summary>
    IEnumerator GetTreasure()
    {
        int rndValue = Random.Range(0, 10000);
        int itemCode = 10003101;
        if (!NetManager.Instance.IsNetworkPlay())
        {
            // A single roll of 0..9999 is compared to each kind's _dropRate, from kind 5 down. The
            // first rate above the roll wins; otherwise the starting code stays.
            for (int kind = 5; kind > 0; --kind)
            {
                AssetItemData itemAsset = AssetManager.Instance.ItemList.FindTypeAndIndex(12, kind);
                if (itemAsset != null)
                {
                    if (rndValue < itemAsset._dropRate)
                    {
                        itemCode = itemAsset._code;
                        break;
                    }
                }
            }

            if (itemCode == 0)
            {
                itemCode = AssetManager.Instance.ItemList.FindTypeAndIndex(13, 1)._code;
            }
        }

        // Must run before the first yield so ActiveObjImpact sees a non-empty animation name.
        targetAni = "clean";
        yield return new WaitForSeconds(0.5f);
        targetObj.gameObject.SetActive(false);

        GuildManager.Instance.SetHouseEventObj(eventActionIndex, false, true);

        // The reward is requested only when 5 action energy can be spent. Otherwise the pick
        // ends with no reward.
        if (mainKnightPlayer.ChangeActionEnergy(-5, 0))
        {
            RewardManager.Instance.SetCallbackAction(GetTreasure_CB);
            CUserRewardPacket _rewardPacket = new CUserRewardPacket();
            _rewardPacket.reqType = 1;
            _rewardPacket.isSave = true;
            _rewardPacket.showUI = true;
            _rewardPacket.paramStr = mainKnightPlayer.code.ToString();
            _rewardPacket.resultStr1 = mainKnightPlayer.actionEnergy.ToString();
            _rewardPacket.resultStr2 = mainKnightPlayer.actionChargeTime.ToString();

            _rewardPacket.AddReward(20, itemCode, 1, 0, string.Empty);
            RewardManager.Instance.Create(_rewardPacket, GetTreasure_CB, null);
        }
        else
        {
            StartCoroutine(GetTreasureFinish());
        }
    }

    /// <summary>
    /// Runs after the reward is granted. It bursts the fake pickup effect at the object and ends
    /// the interaction.
    /// </summary>
    public void GetTreasure_CB()
    {
        RefreshNameCard();

        pt_fake.position = targetObj.position;
        pt_fake.particleEmitter.Emit();
        StartCoroutine(GetTreasureFinish());
    }

    /// <summary>
    /// Half a second later it clears the event index and releases the object, camera and UI.
    /// </summary>
    IEnumerator GetTreasureFinish()
    {
        yield return new WaitForSeconds(0.5f);
        eventActionIndex = -1;
        DisactiveObj();
    }


    /// <summary>
    /// Sorts members with the newest login first. Equal dates return 1, never 0.
    /// </summary>
    int CompareLoginTime(ClanMemberData a, ClanMemberData b)
    {
        if (a.loginDate > b.loginDate)
        {
            return -1;
        }

        return 1;
    }

    bool getMember;
    /// <summary>
    /// Requests the clan knight list only once per scene instance.
    /// </summary>
    public void GetMemberFinish()
    {
        if (getMember == false)
        {
            getMember = true;
            ClanManager.Instance.Send_ClanKnightList_Ready();
        }
    }

    /// <summary>
    /// Builds the main knight at the origin with AI off, then its pet, then asks for the clan
    /// member list.
    /// </summary>
    public void LoadAllKnights()
    {
        mainKnightPlayer = KnightManager.Instance.GetMainKnight();
        LoadKnight(-1, mainKnightPlayer, true, false, Vector3.zero, 0);
        LoadPet(mainKnightPlayer);
        GetMemberFinish();
    }

    /// <summary>
    /// Spawns every listed knight except the local user's own, with AI on, a name card and a pet.
    /// </summary>
    public void LoadAllKnightsFinish(List<KnightPlayer> _clanPlayers)
    {
        Debug.Log(_clanPlayers.Count);
        int userId = DordeRex.Singleton<UserManager>.Instance.UserId;
        for (int i = 0; i < _clanPlayers.Count; ++i)
        {
            if ((int)_clanPlayers[i].userID != userId)
            {
                LoadKnight(-1, _clanPlayers[i], false, true, Vector3.zero, 0);
                script_ui.SetNameCard(_clanPlayers[i]);
                LoadPet(_clanPlayers[i]);
            }
        }
    }

    /// <summary>
    /// Spawns the equipped pet, if any, and records the item id only when a pet object was actually
    /// created.
    /// </summary>
    public void LoadPet(KnightPlayer _knightPlayer)
    {
        HiEquipItemData item = _knightPlayer.GetMyPet();
        if (item != null)
        {
            _knightPlayer.SetPet(script_petControl.LoadPet_House(item.assetEquip, _knightPlayer));
            if (_knightPlayer.pet != null)
            {
                _knightPlayer.myPetItemId = item.GetID();
            }
        }
    }

    public void LoadKnightTemp(KnightPlayer _player)
    {
        // Places the knight at a fixed point with AI off and plays a random emote on it.
        LoadKnight(-1, _player, false, false, new Vector3(2.0f, 44.9f, .33f), 0);
        RndMotionTarget(-1, _player.body.GetComponent<Animator>(), _player.face.GetComponent<Emotion>());
    }

    /// <summary>
    /// Builds a knight body, resets it to _pos facing forward and gives it this scene's animator
    /// controller. The collider is made a trigger, the weapon is removed and a Cha_AI_Clan
    /// component is added on each call. The main knight also becomes the selected player and the
    /// controlled body.
    /// </summary>
    public void LoadKnight(int _type, KnightPlayer _knightPlayer, bool _isMain, bool _aiOn, Vector3 _pos, int _bodyCode)
    {
        CharacterManager.Instance.SetCharacterFromDetail(_type, _bodyCode, _knightPlayer);

        Transform knight = _knightPlayer.body;
        _knightPlayer.SetEnterRaid(false);

        knight.position = _pos;
        knight.rotation = Quaternion.identity;
        knight.GetComponent<Cha_Animator_Receiver>().Init(myTransform, _knightPlayer.GetJobIndex());
        Animator knightAnim = knight.GetComponent<Animator>();
        knightAnim.runtimeAnimatorController = animator_knight;

        knight.collider.isTrigger = true;
        CharacterManager.Instance.SetWeapon(_knightPlayer, null);

        Cha_AI_Clan cha_ai = knight.gameObject.AddComponent<Cha_AI_Clan>();
        cha_ai.SetKnightPlayer(_knightPlayer, nightTime);

        if (_isMain)
        {
            mainKnightPlayer = _knightPlayer;
            KnightManager.Instance.selectPlayer = mainKnightPlayer;
            mainCha = knight;
            mainAnim = knightAnim;
            script_mainAI = cha_ai;
            script_mainAI.SetAIFirstTime(false);
        }
        cha_ai.SetAIOn(_aiOn);
    }

    /// <summary>
    /// Draws a distinct index from 0..11 each call. After 12 draws it returns 12, and a null player
    /// returns 0.
    /// </summary>
    public int RandomActionState(KnightPlayer _knightPlayer)
    {
        if (_knightPlayer == null)
        {
            return 0;
        }

        int count = actionList.Count;
        int index = 12;
        if (count > 0)
        {
            int index_random = Random.Range(0, actionList.Count);
            index = actionList[index_random];
            actionList.Remove(index);
        }

        return index;
    }
    /// <summary>
    /// Turns a name such as "bt_action_7" into 7. Anything that does not parse returns 0, which is
    /// the same result as "bt_action_0".
    /// </summary>
    int GetIndexButtonAction(string btnName)
    {
        btnName = btnName.Replace("bt_action_", string.Empty);
        int index = 0;
        try
        {
            index = System.Convert.ToInt32(btnName);
        }
        catch (System.Exception fe)
        {
            System.Console.WriteLine("Input string is not a sequence of digits." + fe.ToString());
            return 0;
        }
        return index;
    }

    bool actionStart;
    int buildID;
    public void ButtonCharacterAction(int _ID, bool _main)
    {
    }

    public void SoundAnyUpgrade()
    {
        script_sound.SkillImpact();
    }

    public void CinemaOn(bool _on)
    {
        cinematic.SetCoverOn(_on);
    }

    Pet_Control script_petControl;
    public Transform cart;
    public Transform pt_gather;
    public Transform pt_shine;
    public Transform ef_upgrade;

    public Texture dayLightToonTex;
    public Texture nightToonTex;


    /// <summary>
    /// Puts the shine burst, the upgrade object and the gather particles at one point and starts
    /// them.
    /// </summary>
    public void EfOn_Upgrade(Vector3 _pos)
    {
        pt_shine.position = _pos;
        pt_shine.particleEmitter.Emit();
        ef_upgrade.position = _pos;
        ef_upgrade.gameObject.SetActive(true);
        pt_gather.position = _pos;
        pt_gather.particleSystem.Play();
    }

    public void RefreshNameCard()
    {
    }

    void MoveModeOn(bool _on)
    {
        mainAnim.SetBool("move_mode", _on);
    }

    public CinematicShow cinematic;

    /// <summary>
    /// Turning on targets a house object. The knight walks to its position, takes its rotation on
    /// impact and plays its animation once within its activeDistance. Clearing eventActionIndex
    /// keeps the impact from being treated as a treasure pickup. Turning off releases it as
    /// DisactiveObj does and clears its interaction.
    /// </summary>
    public void ActiveObj(Transform _targetObj, bool _on)
    {
        Obj_Inhouse houseObj = _targetObj.GetComponent<Obj_Inhouse>();
        eventActionIndex = -1;

        if (_on)
        {
            targetAni = houseObj.aniName;
            targetObj = _targetObj;
            targetRot = targetObj.rotation;
            targetPos = targetObj.position;
            targetPos.y = 0.0f;
            viewDummy.position = targetObj.position;
            script_mainAI.SetLookObj(viewDummy);
            script_cam.FixCam(targetObj, 0.0f, 1.0f, 0.0f, false);
            activeObjDistance = houseObj.activeDistance;
        }
        else
        {
            DisactiveObj();
            houseObj.SetInteracted(null);
        }
    }

    /// <summary>
    /// Ends any object interaction: the goal returns to the camera's x, the UI closes, look and
    /// camera focus are freed and the cinematic cover is removed.
    /// </summary>
    void DisactiveObj()
    {
        gotoX = script_cam.dx;

        targetAni = string.Empty;
        targetPos = Vector3.right * gotoX;
        objImpact = false;
        UI_Control.Instance.CloseAllUI();
        script_mainAI.SetLookObj(null);
        targetObj = null;
        MoveModeOn(true);
        script_cam.FixCam(null, 0.0f, 0.0f, 0.0f, false);
        CinemaOn(false);
        gotoX = targetPos.x;
    }

    /// <summary>
    /// Turns the view dummy into the look target, or clears it. With no main AI, the change goes to
    /// each team player that has a body. Stale particles are cleared on both toggles.
    /// </summary>
    void LookAtModeOn(bool _on)
    {
        lookAtMode = _on;
        Transform lookTarget = null;
        if (lookAtMode)
        {
            lookTarget = viewDummy;
        }
        if (script_mainAI != null)
        {
            script_mainAI.SetLookObj(lookTarget);
        }
        else
        {
            for (int i = 0; i < 3; ++i)
            {
                KnightPlayer item = KnightManager.Instance.GetGameTeamPlayer(i);
                if (item != null)
                {
                    if (item.body != null)
                    {
                        item.body.GetComponent<Cha_AI_Clan>().SetLookObj(lookTarget);
                    }
                }
            }
        }
        viewDummy.gameObject.SetActive(lookAtMode);
        viewDummy.particleEmitter.ClearParticles();
    }
}
