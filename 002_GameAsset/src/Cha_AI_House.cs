/*
 * Runs one character in the house scene. It picks random actions from KnightManager, walks to a
 * spot or an action point, plays the action animation on arrival, and lines up for battle when
 * asked. It also steers the head-look IK, keeps a ground shadow under the character, and swaps
 * matcap textures at night. Movement uses mypos, a ground position with y zero. Update steps mypos
 * toward targetPosEdge, which is either targetPos or an edgePos x the path must pass through, and
 * then writes it to moveTrans. SetKnightPlayer must run before Update does anything. SetAIOn
 * creates the look dummy that Update repositions from the face every frame.
 */
using System.Collections;
using UnityEngine;

public class Cha_AI_House : MonoBehaviour {
  /// <summary>
  /// Animation state crossfaded on arrival; empty means arrival only stops movement without playing
  /// an action.
  /// </summary>
  private string targetAni = string.Empty;
  private Transform myTransform;
  /// <summary>
  /// Logical ground position. The visible moveTrans position is this plus a smoothed z offset while
  /// walking.
  /// </summary>
  private Vector3 mypos;
  private float moveSpeed = 5f;
  private Vector3 targetPos;
  /// <summary>
  /// Waypoint currently walked to: either targetPos itself or a point on the x axis taken from
  /// edgePos.
  /// </summary>
  private Vector3 targetPosEdge;
  public Transform targetObj;
  private bool battleReady;
  private Animator myAnim;
  private float cur_lookWeight;
  private float lookWeight;
  private bool stareAtTarget;
  private bool objImpact;
  /// <summary>
  /// Arrival radius around the target; zero means the character must reach the exact point.
  /// </summary>
  private float activeObjDistance;
  /// <summary>
  /// Seconds before a new random action. It counts down only after arrival and only when no auto
  /// action is running.
  /// </summary>
  private float delay_AI = 30f;
  private bool aiOn;
  /// <summary>
  /// X coordinates a route must pass through when the target lies on the other side of one.
  /// SetEdgePos reorders them so MoveOn meets the one nearest the character first.
  /// </summary>
  private float[] edgePos = new float[] { -85f, -42.2f, -11.3f, 7.5f, 36f, 45f, 57f, 86.5f };
  /// <summary>
  /// Smoothed z offset, from 0 down to -2, added only to the displayed position.
  /// </summary>
  private float sidePosZ;
  private Transform d_look;
  private Transform c_shadow;
  private Transform cha;
  /// <summary>
  /// Random yaw the character turns to once arrived without an object animation.
  /// </summary>
  private Quaternion rndRot;
  private Cha_Control_House script_cha;
  private Emotion script_emotion;
  private TalvoLio.KnightPlayer pKnightPlayer;
  private int battleOrder;
  private Transform face;
  private bool nightTime;
  private AudioClip voice_speech;
  private Transform moveTrans;
  /// <summary>
  /// While true, the next target placement teleports the character instead of walking there.
  /// </summary>
  private bool isFirstTime = true;
  private bool autoAction;
  public Vector3 battleReadyPos;
  private Transform moveTran;
  private bool arriveTarget;
  private bool moveStop;
  private Transform lookObj;
  private bool outDoor;
  /// <summary>
  /// Throttle for MoveOn; when it drops below zero the waypoint is re-evaluated, then it resets to
  /// 0.5 seconds.
  /// </summary>
  private float delay_move;

  /// <summary>
  /// Requires an object tagged Player that carries Cha_Control_House; both are cached here.
  /// </summary>
  private void Awake() {
    this.myTransform = base.transform;
    this.moveTrans = this.myTransform;
    this.myAnim = base.GetComponent<Animator>();
    this.cha = GameObject.FindWithTag("Player").transform;
    this.script_cha = this.cha.GetComponent<Cha_Control_House>();
  }

  /// <summary>
  /// Binds the character data and resets its action state to NONE. The voice clip path is built
  /// from the job index, so a missing asset leaves voice_speech null.
  /// </summary>
  public void SetKnightPlayer(TalvoLio.KnightPlayer _knightPlayer, bool _nightTime) {
    this.pKnightPlayer = _knightPlayer;
    DordeRex.Singleton<KnightManager>.Instance.ChangeKnightState(this.pKnightPlayer, TalvoLio.eKnightActionType.NONE);
    this.face = _knightPlayer.face;
    this.script_emotion = this.face.GetComponent<Emotion>();
    this.voice_speech = Resources.Load("soundEf/speech_" + this.pKnightPlayer.GetJobIndex()) as AudioClip;
    if (_nightTime) {
		StartCoroutine(this.SetNightTime());
    }
  }

  public AudioClip GetVoice() {
    return this.voice_speech;
  }

  public TalvoLio.KnightPlayer GetKnightPlayer() {
    return this.pKnightPlayer;
  }

  /// <summary>
  /// Night checks in Update begin only two frames after SetKnightPlayer.
  /// </summary>
  private IEnumerator SetNightTime() {
	yield return null;
	yield return null;
	this.nightTime = true;
  }

  public void SetAIFirstTime(bool first) {
    this.isFirstTime = first;
  }

  /// <summary>
  /// Reports an auto action only once the character has also reached its target.
  /// </summary>
  public bool GetAutoAction() {
    return this.autoAction && this.arriveTarget;
  }

  public void SetAutoAction(bool _on) {
    this.autoAction = _on;
  }

  /// <summary>
  /// Arrival handler, called from MoveOn or Update. Setting objImpact switches Update from walking
  /// to settling into place.
  /// </summary>
  public void ActiveObjImpact() {
    if (this.pKnightPlayer == null) {
      return;
    }
    this.arriveTarget = true;
    // A ridden knight is moved through the ride pet, so only the pet's run speed is stopped.
    if ((int)this.pKnightPlayer.code != DordeRex.Singleton<KnightManager>.Instance.GetRideKnightCode()) {
      if (!(this.targetAni == string.Empty)) {
        this.MoveModeOn(false);
        // Outside battle, the head looks at the object only if it asks to be stared at; an auto
        // action also attaches the tool for that build.
        if (!this.battleReady) {
          if (!this.stareAtTarget) {
            this.lookWeight = 0f;
          } else {
            this.lookWeight = 1f;
          }
          if (this.autoAction) {
            int actionType = (int)this.pKnightPlayer.actionType;
            TalvoLio.HiBuildData hiBuildData = DordeRex.Singleton<TalvoLio.BuildManager>.Instance.FindActionType(actionType);
            if (hiBuildData != null) {
			  GameObject.FindWithTag("Player").GetComponent<KnightWorkControl>().PickWorkTool(this.myTransform, hiBuildData.m_Assset._toolName);
            }
          }
        }
      this.myAnim.CrossFade(this.targetAni, 0.1f);
 
      }
	  this.myAnim.SetFloat("Move_speed", 0f);
    } else {
		this.script_cha.dino.GetComponent<RidePet_House>().RunControl(0f);
    }
    this.objImpact = true;
  }

  public void SetDefaultEmotion(eEmotionKind _kind) {
    this.script_emotion.SetDefaultEmotion(_kind);
  }

  public void EmotionAction(eEmotionKind _strKind, float _delay) {
    this.script_emotion.EmotionOn(_strKind, _delay);
  }

  public void ResetEmotion() {
    this.script_emotion.ResetEmotion();
  }

  /// <summary>
  /// Negative x calls LookRight and any other nonzero direction calls LookLeft; a zero vector
  /// resets the look.
  /// </summary>
  public void LookSide(Vector3 _dir, float _duration) {
    if (_dir == Vector3.zero) {
      this.script_emotion.ResetLook();
    } else if (_dir.x < 0f) {
      StartCoroutine(this.script_emotion.LookRight(_duration));
    } else {
      StartCoroutine(this.script_emotion.LookLeft(_duration));
    }
  }

  public void SpeechOn(float _duration) {
    this.script_emotion.SpeechOn(_duration);
  }

  /// <summary>
  /// Clears the shadow, look dummy and pet before destroying the character; pKnightPlayer must
  /// already be set.
  /// </summary>
  public void DestroyChaAll() {
    if (this.d_look != null) {
      Object.Destroy(this.d_look.gameObject);
    }
    if (this.c_shadow != null) {
      Object.Destroy(this.c_shadow.gameObject);
    }
	if (this.pKnightPlayer.pet != null) {
	  this.pKnightPlayer.pet.GetComponent<PetMove_House>().DestroyObj();
	}
    Object.Destroy(base.gameObject);
  }

  /// <summary>
  /// Only the radius varies; height is always set to 5.
  /// </summary>
  public void SetColliderRadius(float _value) {
    CapsuleCollider capsule = base.GetComponent<CapsuleCollider>();
    capsule.radius = _value;
    capsule.height = 5f;
  }

  /// <summary>
  /// Restores 0.7 while AI runs and 1.2 when it is off, matching SetAIOn.
  /// </summary>
  public void ResetColliderRadius() {
    if (this.aiOn) {
      this.SetColliderRadius(0.7f);
    } else {
      this.SetColliderRadius(1.2f);
    }
  }

  /// <summary>
  /// Snaps mypos to the current position on the ground so walking continues from where the
  /// transform is. The look dummy and shadow are created once and reused across later toggles.
  /// </summary>
  public void SetAIOn(bool _on) {
    this.aiOn = _on;
    this.delay_move = 0f;
    this.mypos = this.myTransform.position;
    this.mypos.y = 0f;
    if (this.d_look == null) {
      this.d_look = this.script_cha.CreatLookDummy();
    }
    if (this.c_shadow == null) {
      this.c_shadow = Object.Instantiate(this.script_cha.shadow, this.mypos, Quaternion.identity) as Transform;
    }
    if (this.aiOn) {
      this.SetColliderRadius(0.7f);
      if (DordeRex.Singleton<KnightManager>.Instance.GetRideKnightCode() != (int)this.pKnightPlayer.code) {
        // A ridden knight skips the move animation because the pet carries it.
        this.myAnim.CrossFade("MoveAction", 0f);
      }
      this.JudgeRandomAction();
    } else {
      this.SetAutoAction(false);
      this.SetColliderRadius(1.2f);
      DordeRex.Singleton<KnightManager>.Instance.ChangeKnightState(this.pKnightPlayer, TalvoLio.eKnightActionType.NONE);
    }
  }

  private void PickWorkToolOff() {
    GameObject.FindWithTag("Player").GetComponent<KnightWorkControl>().PickWorkToolOff(this.myTransform);
  }

  private void OnDestroy() {
    if (this.c_shadow != null) {
      Object.Destroy(this.c_shadow.gameObject);
    }
    if (this.d_look != null) {
      Object.Destroy(this.d_look.gameObject);
    }
  }

  /// <summary>
  /// Orders 0, 1 and 2 each get their own idle animation and lineup spot. mypos is only pushed left
  /// here, and Update walks it the rest of the way.
  /// </summary>
  public void BattleReady(int _order, bool _on, bool _quick) {
    this.delay_move = 0f;
    this.battleReady = _on;
    this.battleReadyPos = Vector3.zero;
    if (this.battleReady) {
      this.battleOrder = _order;
      this.activeObjDistance = 0f;
      switch (this.battleOrder) {
        case 0:
          this.targetAni = "idle3";
          this.battleReadyPos = Vector3.right * -80f;
          break;
        case 1:
          this.targetAni = "idle2";
          this.battleReadyPos = new Vector3(-83f, 0f, -2f);
          break;
        case 2:
          this.targetAni = "idle_attack";
          this.battleReadyPos = new Vector3(-77f, 0f, -2f);
          break;
      }
      // First placement jumps straight to the spot. Otherwise mypos.x is clamped to -70 in quick
      // mode or -58 otherwise, with z reset to 0; for example x = -20 becomes -70 or -58.
      if (this.isFirstTime) {
        this.isFirstTime = false;
        this.mypos = this.battleReadyPos;
      } else if (_quick) {
        if (this.mypos.x > -70f) {
          this.mypos = Vector3.right * -70f;
        }
      } else if (this.mypos.x > -58f) {
        this.mypos = Vector3.right * -58f;
      }
      this.targetPosEdge = this.battleReadyPos;
      // When this knight is ridden, the pet transform is moved instead and no action animation is
      // played.
      if (DordeRex.Singleton<KnightManager>.Instance.GetRideKnightCode() == (int)this.pKnightPlayer.code) {
        this.moveTrans = this.script_cha.dino;
        this.targetAni = string.Empty;
      } else {
        this.moveTrans = this.myTransform;
      }
    } else {
      // Leaving battle routes through x = -42.2; in quick mode the character jumps there at once.
      this.targetPosEdge = Vector3.right * -42.2f;
      if (_quick) {
        this.mypos = this.targetPosEdge;
      }
      this.moveTrans = this.myTransform;
    }
    // With _on false, battleReadyPos is zero, so this target stands only for a ridden knight;
    // otherwise JudgeRandomAction below replaces it.
    this.SetTargetPos(this.battleReadyPos);
    if (DordeRex.Singleton<KnightManager>.Instance.GetRideKnightCode() != (int)this.pKnightPlayer.code) {
      this.myAnim.Play("MoveAction");
      this.PickWorkToolOff();
      this.JudgeRandomAction();
    }
  }

  /// <summary>
  /// Sorts ascending, or descending when the character is right of _dx. For example, from x = -50
  /// toward 40 the order stays ascending, and MoveOn first meets -42.2, the nearest crossing.
  /// </summary>
  private void SetEdgePos(float _dx) {
    System.Array.Sort(this.edgePos);
    if (this.mypos.x > _dx) {
      System.Array.Reverse(this.edgePos);
    }
  }

  public Transform GetTargetObj() {
    return this.targetObj;
  }

  /// <summary>
  /// Drops the previous target and resets arrival, look and timers. In battle it stops there and
  /// keeps the lineup target; otherwise the manager's random state picks a walk or an object.
  /// </summary>
  public void JudgeRandomAction() {
    this.SetAutoAction(false);
    this.SendLeavingObject();
    this.MoveModeOn(true);
    this.stareAtTarget = false;
    this.arriveTarget = false;
    this.objImpact = false;
    this.activeObjDistance = 0f;
    this.delay_move = 0f;
    if (this.battleReady) {
      return;
    }
    this.targetAni = string.Empty;
    TalvoLio.eKnightActionType actionType = (TalvoLio.eKnightActionType)DordeRex.Singleton<KnightManager>.Instance.RandomActionState(this.pKnightPlayer);
    DordeRex.Singleton<KnightManager>.Instance.ChangeKnightState(this.pKnightPlayer, actionType);
    // Integer Random.Range gives whole degrees from 0 to 359.
    this.rndRot = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
    if (actionType == TalvoLio.eKnightActionType.WALKING) {
      this.RandomWalk();
    } else {
      this.RandomObject(actionType);
    }
  }

  /// <summary>
  /// Notifies the old target object and removes any held tool before the reference is cleared.
  /// </summary>
  private void SendLeavingObject() {
    if (this.targetObj != null) {
      this.targetObj.SendMessage("LeavingObject", this.myTransform);
      this.targetObj = null;
      this.PickWorkToolOff();
    }
  }

  private void SendInteractObject() {
    if (this.targetObj != null) {
      Obj_Inhouse inhouseObj = this.targetObj.GetComponent<Obj_Inhouse>();
      if (inhouseObj != null) {
        inhouseObj.SetInteracted(this.myTransform);
      }
    }
  }

  /// <summary>
  /// X comes from the scene controller and z from -2.5 to -2. The integer range gives a wait of 10
  /// to 49 seconds.
  /// </summary>
  private void RandomWalk() {
    this.moveSpeed = 5f;
    this.myAnim.SetFloat("Move_speed", 0.1f);
    float walkX = this.script_cha.GetRandomWalkPos();
    float walkZ = Random.Range(-2.5f, -2f);
    this.SetTargetPos(new Vector3(walkX, 0f, walkZ));
    this.delay_AI = Random.Range(10, 50);
    if (this.isFirstTime) {
      this.SetDirectPosition(this.targetPos);
    }
    this.SetEdgePos(this.targetPos.x);
  }

  /// <summary>
  /// Targets are kept on the ground plane.
  /// </summary>
  private void SetTargetPos(Vector3 _pos) {
    this.targetPos = _pos;
    this.targetPos.y = 0f;
  }

  /// <summary>
  /// Also clears isFirstTime, so only the first placement teleports.
  /// </summary>
  public void SetDirectPosition(Vector3 _pos) {
    this.SetTargetPos(_pos);
    this.myTransform.position = _pos;
    this.mypos = _pos;
    this.isFirstTime = false;
  }

  /// <summary>
  /// The action point is found by name under actionPoint. If the build data or the point is
  /// missing, the method returns with targetObj null and the old target and timers kept.
  /// </summary>
  private void RandomObject(TalvoLio.eKnightActionType state) {
    TalvoLio.HiBuildData buildData = DordeRex.Singleton<TalvoLio.BuildManager>.Instance.FindActionType((int)this.pKnightPlayer.actionType);
    if (buildData == null) {
      return;
    }
    Transform point = this.script_cha.actionPoint.Find(buildData.m_Assset._pointName);
    if (point == null) {
      return;
    }
    Obj_Inhouse inhouseObj = point.GetComponent<Obj_Inhouse>();
    this.targetObj = point;
    this.activeObjDistance = inhouseObj.activeDistance;
    this.stareAtTarget = inhouseObj.stareObj;
    this.SetTargetPos(point.position);
    if (this.isFirstTime) {
      this.SetDirectPosition(this.targetPos);
    }
    // Auto action needs a positive point and level and energy strictly above the requirement.
    if (buildData.m_Data.m_point > 0 && buildData.m_Data.m_level > 0 && this.pKnightPlayer.GetActionEnergy() > buildData.m_Assset._requireEnergy) {
      this.SetAutoAction(true);
    }
    if (this.autoAction) {
      this.targetAni = inhouseObj.aniName;
    } else {
      this.targetAni = string.Empty;
      this.stareAtTarget = true;
      this.targetPos += Vector3.forward * 4f;
      this.targetPos.z = Mathf.Min(this.targetPos.z, -2f);
      this.activeObjDistance = 0f;
    }
    // Integer range: 10 to 119 seconds.
    this.delay_AI = Random.Range(10, 120);
    this.moveSpeed = 5f;
    this.SendInteractObject();
    this.SetEdgePos(this.targetPos.x);
  }

  private void MoveModeOn(bool _on) {
    this.myAnim.SetBool("move_mode", _on);
    if (_on) {
      this.myAnim.SetFloat("Move_speed", 0.1f);
    } else {
      this.myAnim.SetFloat("Move_speed", 0f);
    }
  }

  /// <summary>
  /// Restores the animator speed to match the walking or arrived state; does nothing while AI is
  /// off.
  /// </summary>
  public void RefreshMoveSpeed() {
    if (!this.aiOn) {
      return;
    }
    if (!this.objImpact) {
      this.myAnim.SetFloat("Move_speed", 0.1f);
    } else {
      this.myAnim.SetFloat("Move_speed", 0f);
    }
  }

  /// <summary>
  /// Turns AI off, so Update no longer moves the transform, while the animator shows full move
  /// speed.
  /// </summary>
  public void SetSuggestMove() {
    this.aiOn = false;
    this.objImpact = false;
    this.MoveModeOn(true);
    this.myAnim.SetFloat("Move_speed", 1f);
    this.moveSpeed = 0f;
    this.arriveTarget = false;
  }

  /// <summary>
  /// A negative product means edgePos[i] lies strictly between the current and target x, and the
  /// first such value in the sorted order wins. Within a positive activeObjDistance arrival fires
  /// early; a zero distance arrives immediately.
  /// </summary>
  private void MoveOn(float _distance, Vector3 _targetPos) {
    this.targetPosEdge = _targetPos;
    for (int i = 0; i < this.edgePos.Length; i++) {
      if ((_targetPos.x - this.edgePos[i]) * (this.mypos.x - this.edgePos[i]) < 0f) {
        this.targetPosEdge = Vector3.right * this.edgePos[i];
        break;
      }
    }
    if (_distance > 0f) {
      if (_distance <= this.activeObjDistance) {
        this.moveSpeed = 20f;
        this.ActiveObjImpact();
      } else {
        this.moveSpeed = 5f;
      }
    } else {
      this.ActiveObjImpact();
    }
  }

  /// <summary>
  /// Turns the look dummy toward _pos at a rate of 5 per second; a zero direction is skipped.
  /// </summary>
  private void LookDummyRotation(Vector3 _pos) {
    Vector3 lookDir = _pos - this.d_look.position;
    if (lookDir != Vector3.zero) {
      this.d_look.rotation = Quaternion.Lerp(this.d_look.rotation, Quaternion.LookRotation(lookDir), Time.deltaTime * 5f);
    }
  }

  public Transform GetLookObj() {
    return this.lookObj;
  }

  public void SetLookObj(Transform _obj) {
    this.lookObj = _obj;
  }

  public void SetLookWeight(int _weight) {
    this.lookWeight = _weight;
  }

  /// <summary>
  /// Drops the applied weight to 0; Update then eases it back toward lookWeight.
  /// </summary>
  public void SetLookWeightDirect() {
    this.cur_lookWeight = 0f;
  }

  /// <summary>
  /// Acts only at night and only on a change. It swaps the matcap on body child 1, hair, face child
  /// 0, the glasses or each child of them with a renderer, and both weapons.
  /// </summary>
  public void SetOutDoor(bool _out) {
    if (!this.nightTime) {
      return;
    }
    if (this.outDoor == _out) {
      return;
    }
    this.outDoor = _out;
    Texture toonTex = this.outDoor ? this.script_cha.nightToonTex : this.script_cha.dayLightToonTex;
    this.pKnightPlayer.body.GetChild(1).renderer.material.SetTexture("_MatCap", toonTex);
    this.pKnightPlayer.hair.renderer.material.SetTexture("_MatCap", toonTex);
    this.pKnightPlayer.face.GetChild(0).renderer.material.SetTexture("_MatCap", toonTex);
    if (this.pKnightPlayer.glass != null) {
      if (this.pKnightPlayer.glass.renderer != null) {
        this.pKnightPlayer.glass.renderer.material.SetTexture("_MatCap", toonTex);
      } else {
        for (int i = 0; i < this.pKnightPlayer.glass.childCount; i++) {
          if (this.pKnightPlayer.glass.GetChild(i).renderer != null) {
            this.pKnightPlayer.glass.GetChild(i).renderer.material.SetTexture("_MatCap", toonTex);
          }
        }
      }
    }
    if (this.pKnightPlayer.weapon_L != null) {
      this.pKnightPlayer.weapon_L.renderer.material.SetTexture("_MatCap", toonTex);
    }
    if (this.pKnightPlayer.weapon_R != null) {
      this.pKnightPlayer.weapon_R.renderer.material.SetTexture("_MatCap", toonTex);
    }
  }

  private void OnAnimatorIK(int layerIndex) {
    // Weights at or below 0.01 skip IK. The call passes head weight 1, body and eyes 0, and clamp
    // 0.5.
    if (this.d_look != null && this.cur_lookWeight > 0.01f) {
      this.myAnim.SetLookAtPosition(this.d_look.GetChild(0).position);
      this.myAnim.SetLookAtWeight(this.cur_lookWeight, 0f, 1f, 0f, 0.5f);
    }
  }

  /// <summary>
  /// Each frame, in this order: outdoor textures, shadow and look dummy follow, look target and AI
  /// timer, then walking or settling.
  /// </summary>
  private void Update() {
    if (this.pKnightPlayer == null) {
      return;
    }
    if (this.nightTime) {
      // Outside the x range -44 to 37 counts as outdoors.
      if (this.myTransform.position.x < -44f || this.myTransform.position.x > 37f) {
        this.SetOutDoor(true);
      } else {
        this.SetOutDoor(false);
      }
    }
    if (this.c_shadow != null) {
      Vector3 shadowPos = this.myTransform.position;
      shadowPos.y = 0.02f;
      this.c_shadow.position = shadowPos;
    }
    if (this.face != null) {
      this.d_look.position = this.face.position;
    }
    // The default of 20 gives a side offset of clamp(-2) = 0 unless the player-distance branch
    // below changes it.
    float playerDistance = 20f;
    this.cur_lookWeight = Mathf.Lerp(this.cur_lookWeight, this.lookWeight, Time.deltaTime * 5f);
    Vector3 lookPos;
    // With AI off only the head look is updated, and there is no movement.
    if (!this.aiOn) {
      if (this.lookObj != null) {
        lookPos = this.lookObj.position;
      } else {
        lookPos = this.script_cha.RandomLookPos();
      }
      this.LookDummyRotation(lookPos);
      return;
    }
    if (this.lookObj != null) {
      lookPos = this.lookObj.position;
    } else if (this.battleReady) {
      this.lookWeight = 1f;
      lookPos = Camera.main.transform.position;
    } else {
      Vector3 chaPos = this.cha.position;
      chaPos.y = this.face.position.y;
      playerDistance = Mathf.Abs(this.mypos.x - chaPos.x);
      // The character looks at the player when within 6 in x and when mypos.z is above -6.
      if (playerDistance < 6f && this.mypos.z > -6f) {
        this.lookWeight = 1f;
      } else {
        this.lookWeight = 0f;
      }
      lookPos = chaPos;
      if (this.delay_AI < 0f) {
        this.JudgeRandomAction();
      } else if (this.arriveTarget && !this.autoAction) {
        this.delay_AI -= Time.deltaTime;
      }
    }
    this.LookDummyRotation(lookPos);
    // Movement is skipped while the character is raised above y = 10.
    if (this.myTransform.position.y > 10f) {
      return;
    }
    if (!this.objImpact) {
      if (this.battleReady) {
        // Speed grows with the gap and drops with the order, with a floor of 6. For example, a gap
        // of 10 at order 2 gives 20, and a gap of 1 gives 6; the animation speed is gap/10.
        float gapX = Mathf.Abs(this.targetPos.x - this.mypos.x);
        this.moveSpeed = gapX * (4 - this.battleOrder);
        this.moveSpeed = Mathf.Max(this.moveSpeed, 6f);
        this.myAnim.SetFloat("Move_speed", gapX / 10f);
      } else if (this.mypos.x < -52 + this.battleOrder * 4) {
        this.moveSpeed = 40f;
      } else if (this.delay_move < 0f) {
        this.delay_move = 0.5f;
        this.MoveOn(Vector3.Distance(this.mypos, this.targetPos), this.targetPos);
      } else {
        this.delay_move -= Time.deltaTime;
      }
      // Reaching an edge waypoint switches to the final target; reaching the final target triggers
      // arrival.
      if (this.targetPosEdge == this.mypos) {
        if (this.targetPosEdge == this.targetPos) {
          this.ActiveObjImpact();
        } else {
          this.targetPosEdge = this.targetPos;
        }
      }
      if (!this.moveStop) {
        this.mypos = Vector3.MoveTowards(this.mypos, this.targetPosEdge, Time.deltaTime * this.moveSpeed);
        // Closer in x means more offset. For example, a distance of 2 gives (10 - 2) × 0.2 = 1.6,
        // so -1.6; a distance of 10 or more gives 0.
        float sideZ = Mathf.Clamp((10f - playerDistance) * 0.2f, 0f, 2f) * -1f;
        this.sidePosZ = Mathf.Lerp(this.sidePosZ, sideZ, Time.deltaTime * 3f);
        this.moveTrans.position = this.mypos + Vector3.forward * this.sidePosZ;
        Vector3 moveDir = this.targetPosEdge - this.mypos;
        if (moveDir != Vector3.zero) {
          this.moveTrans.rotation = Quaternion.Lerp(this.moveTrans.rotation, Quaternion.LookRotation(moveDir), Time.deltaTime * 5f);
        }
      }
    } else {
      // Arrived: the character faces the object for an action animation, otherwise the random yaw,
      // or forward in battle, and it slides the last bit to targetPos without the side offset.
      if (this.targetObj != null) {
        if (this.targetAni != string.Empty) {
          this.moveTrans.rotation = Quaternion.Lerp(this.moveTrans.rotation, this.targetObj.rotation, Time.deltaTime * 15f);
        } else {
          this.moveTrans.rotation = Quaternion.Lerp(this.moveTrans.rotation, this.rndRot, Time.deltaTime * 10f);
        }
      } else if (this.battleReady) {
        this.moveTrans.rotation = Quaternion.Lerp(this.moveTrans.rotation, Quaternion.identity, Time.deltaTime * 15f);
      } else {
        this.moveTrans.rotation = Quaternion.Lerp(this.moveTrans.rotation, this.rndRot, Time.deltaTime * 10f);
      }
      this.mypos = Vector3.MoveTowards(this.mypos, this.targetPos, Time.deltaTime * this.moveSpeed);
      this.moveTrans.position = this.mypos;
    }
  }
}
