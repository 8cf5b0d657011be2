/*
 * Runs the house scene: it loads every knight and pet, turns one of them into the "main" character
 * the player steers, and turns touch input into camera drags, look-at gestures, list scrolling and
 * taps on objects. Each frame, Update moves a separate position, mainChaPos, toward targetPos
 * through MoveOn and copies it onto the main body or the ridden dino. The target follows the
 * camera's x unless a target object holds it. Taps and buttons start flows that share targetObj,
 * targetAni, objImpact and changeCha. A work action runs ButtonCharacterAction → ValidActionStart
 * → ActiveObj, then ActiveObjImpact on arrival, then ValidActionComplete with its reward callback,
 * and ends in DisactiveObj. A treasure tap runs ActiveObjImpact → GetTreasure → GetTreasure_CB.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;
using TalvoLio;
using DordeRex;
using PrinoNia;
using CodeStage.AntiCheat.ObscuredTypes;

using PacketModel;
using GameAsset;

public class Cha_Control_House : MonoBehaviour
{
	/// <summary>
	/// Threshold in camera units, used twice: in Update to decide that a horizontal swipe has
	/// become a drag, and to ignore small gaps between the camera x and targetPos.x so the walk
	/// target is not rewritten every frame.
	/// </summary>
	const float min_drag = 0.5f;
	
	/// <summary>
	/// Rightmost allowed x of the knight list scroll. Awake recomputes it as -(screenWidth / 2 -
	/// 70); for a width of 800 that is -(400 - 70) = -330, the same as this default.
	/// </summary>
	private int MIN_ARRAYX = -330;
	
	/// <summary>
	/// Cached own transform. Update puts it on the main character, on the speaking character, or on
	/// the axis at gotoX. It is passed to each body's Cha_Animator_Receiver.Init, and GetChild(0)
	/// is used as a look target in ValidActionComplete_Finish.
	/// </summary>
	private Transform myTransform;

	/// <summary>
	/// Body of the character the player currently steers. When it is null, Update stops moving
	/// anyone and only repositions myTransform. Many methods here dereference it, together with
	/// mainAnim and script_mainAI, without checking.
	/// </summary>
	private Transform mainCha;
	private Animator mainAnim;

	/// <summary>
	/// Its children are the tappable event objects. The index of the tapped child becomes
	/// eventActionIndex, which is later reported to GuildManager.SetHouseEventObj.
	/// </summary>
	public Transform eventDummy;
	private KnightPlayer mainKnightPlayer;
	
    private Transform mainCam;
	public Transform d_look_og;
	public Camera cam_UI;
    public ParticleEmitter pt_pick;
    public Transform shadow;
    public Transform dino;

    /// <summary>
    /// Screen position where the current press started. Hold handling measures drag deltas from it.
    /// The list-scroll clamp rebases it so that reversing direction reacts at once.
    /// </summary>
    private Vector2 mousePos_s;
    /// <summary>
    /// World point the main character walks toward. The walking paths keep y at 0, and Update
    /// measures the distance on x and z only.
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// Position that MoveOn advances with MoveTowards each frame and Update writes onto mainCha, or
    /// onto the dino while riding. It must be resynced whenever the body is moved by other means,
    /// as SelectMainKnight and ChaInfoOn do.
    /// </summary>
    private Vector3 mainChaPos = Vector3.zero;
    private Camera_Main_House script_cam;
    private UI_House script_ui;
    private Sound_manager script_sound;
    private Cha_AI_House script_mainAI;
    
	
    /// <summary>
    /// Edge flag for Input.anyKey: the first frame of a press runs the press branch, later frames
    /// run the hold branch, and the first frame without a key runs the release branch.
    /// </summary>
    private bool keyDown = false;
    /// <summary>
    /// X position the character and camera are heading to. It is refreshed from the camera's dx
    /// while nothing is targeted, and it is the listener reference in WorkSoundPlay.
    /// </summary>
    private float gotoX;
    /// <summary>
    /// Units per second passed to MoveTowards. MoveOn derives it from distance and speedFactor,
    /// sets it to 20 on arrival at an object, and sets it to 0 once stopped.
    /// </summary>
    private float moveSpeed = 0f;

    /// <summary>
    /// True once the character has reached targetObj and started its animation. It skips the
    /// walking logic in MoveOn, blocks taps on release, and keeps SetLookWeightDuration from
    /// restoring the look weight. DisactiveObj clears it.
    /// </summary>
    private bool objImpact = false;
    /// <summary>
    /// Set when a press becomes a camera drag or opens the gacha shop. Release then ignores taps,
    /// and the arrival reward and look-duration coroutines use it to abort. Each new press clears
    /// it.
    /// </summary>
    private bool dragOn = false;
    /// <summary>
    /// Marks a press that began on UI, on Escape, in rotation mode, or that closed an open UI. The
    /// hold branch then drives list scrolling or rotation instead of the camera, and release does
    /// no world picking.
    /// </summary>
    private bool clickUI = false;
    
    /// <summary>
    /// Object or friend body being approached. While it is non-null, Update no longer copies the
    /// camera x into targetPos, so the character keeps heading to the object.
    /// </summary>
    private Transform targetObj;
    /// <summary>
    /// Animation crossfaded by ActiveObjImpact on arrival. An empty string means that arrival
    /// starts no object animation and leaves objImpact false.
    /// </summary>
    private string targetAni;
    /// <summary>
    /// Arrival radius: MoveOn fires ActiveObjImpact once the remaining x/z distance is at or below
    /// it. Event-object taps set it to 0, so arrival needs MoveTowards to reach the point exactly.
    /// </summary>
    private float activeObjDistance;
    private RaycastHit casthit;
    /// <summary>
    /// Y rotation of the selected body at the start of a rotation drag. Hold rotation adds the
    /// scaled drag to it instead of accumulating per frame.
    /// </summary>
    private float dx_og;
	private bool chaInfoOn;
	
	/// <summary>
	/// Set when a new main character starts walking, or when a motion is queued. MoveOn clears it
	/// on arrival and then runs one follow-up action. SpeechOn waits while it is true, and
	/// RandomLookPos and SetLookWeightDuration read it to reset or abort.
	/// </summary>
	private bool changeCha = false;
	public RuntimeAnimatorController animator_knight;

    /// <summary>
    /// Defaults only; Awake replaces both sizes with the values from GameManager before they are
    /// used to normalise drags and the list bounds.
    /// </summary>
    private int screenWidth = 800;
    private int screenHeight = 1280;
    /// <summary>
    /// Multiplier that turns a drag, as a fraction of the screen size, into camera movement.
    /// SetControlSensitivity keeps it between 30 and 60.
    /// </summary>
    private int controlSensitivity = 40;
	/// <summary>
	/// Ascending x positions that act as waypoints. When the character and its target lie on
	/// opposite sides of one, MoveOn heads for (edge, 0, 0) first, so paths through the house pass
	/// these points.
	/// </summary>
	private float[] edgePos = {-42.2f, -11.3f, 7.5f, 36f, 45f, 57f, 86.5f};
    /// <summary>
    /// Pool of x positions that GetRandomWalkPos can still hand out; picked values move to
    /// rndWalkPosX_used and come back oldest-first.
    /// </summary>
    private List<int> rndWalkPosX = new List<int>();
    private List<int> rndWalkPosX_used = new List<int>();
    /// <summary>
    /// Index into rndWalkPosX of the last pick. -1 means nothing has been picked yet.
    /// </summary>
    private int rndWalkPosIndex = -1;
	
	public Transform pt_fake;
    
    /// <summary>
    /// Animator parameter id for "Move_speed", computed once in Awake and written every frame by
    /// MoveOn while walking.
    /// </summary>
    private int hash_moveSpeed = 0;

    /// <summary>
    /// Server-provided line loaded by PublicSpeech. MoveOn speaks it once after a character change
    /// and then empties it. While it is non-empty, RndMotionTarget suppresses its own speech.
    /// </summary>
    private string publicSpeech = string.Empty;
    /// <summary>
    /// Motion index paired with publicSpeech. A value of -1 makes RndMotionTarget pick a random
    /// motion.
    /// </summary>
    private int publicMotion = -1;
    
    /// <summary>
    /// Last weight forwarded to the main AI, so that SetLookWeight only calls the AI when the value
    /// actually changes.
    /// </summary>
    private int lookWeight = 1;
	private bool nightTime = false;
	
	Transform friendBody;
	private bool storyOn = false;
    private Transform speechCha;      // 캐릭터가 이동중일때 캐릭터 대신 말을 대신할 객체
	public GameObject ef_whiteOut;
	
    /// <summary>
    /// Multiplier from remaining distance to move speed in MoveOn. Other methods set it to 1.5 for
    /// normal following, 2.5 for work, 3 when riding, 4 on selection, 10 in story selection and 15
    /// in the detail view.
    /// </summary>
    private float speedFactor = 1.5f;	// 걷는속도 * 3 = 달리는속도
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
    
    /// <summary>
    /// Rotation the character eases toward once it is at its target object (MoveOn lerps at 8×
    /// deltaTime while objImpact is true).
    /// </summary>
    private Quaternion targetRot;
    /// <summary>
    /// Index of the tapped eventDummy child. It is at least 0 only while a treasure pickup is
    /// pending, so ActiveObjImpact runs GetTreasure instead of a work action. ActiveObj and
    /// GetTreasureFinish reset it to -1.
    /// </summary>
    private int eventActionIndex = -1;
    /// <summary>
    /// Yaw in degrees (+35 when last moving toward +x, otherwise -35) that the ridden dino turns to
    /// once it stops.
    /// </summary>
    private int lastDir = 0;
    
    private int moveSpeedInt = 0;			// 펫 deltaTime문제로 정수만 싱크를 맞춤
    /// <summary>
    /// Position to restore when the detail view closes: the battle-ready slot, the point on the
    /// axis at gotoX, or the body's own position on a reopen.
    /// </summary>
    private Vector3 tempPos;

    public Transform actionPoint;
    public LayerMask pickLayer;
    public Transform viewDummy;

    /// <summary>
    /// How long the current press has been held. If it passes 0.2 s before the press becomes a
    /// drag, look-at mode starts. Release resets it.
    /// </summary>
    private float delay_key = 0f;
    private bool lookAtMode = false;
	private bool disableControl = false;		// Prologue에서 Control를 Off시키기 위함
	
    /// <summary>
    /// Countdown in seconds before RandomLookPos picks a new glance. SetLookPos, ResetLookPos and
    /// StorySpeech reset it to 2–3 s.
    /// </summary>
    private float delay_rndLook = 0f;
    /// <summary>
    /// Offset from the camera used as the idle look point. Zero means looking straight at the
    /// camera position.
    /// </summary>
    private Vector3 rndLookPos = Vector3.zero;
    /// <summary>
    /// Remaining x/z distance from mainChaPos to targetPos, recomputed every Update and passed to
    /// MoveOn.
    /// </summary>
    private float distance = 10f;

    /// <summary>
    /// True when a press in the detail view hits something through the extra camera. Hold then
    /// rotates the selected body, and MoveOn stops easing its rotation back.
    /// </summary>
    private bool rotationMode = false;
    private Vector2 pos2D;
    private int rndMotion = -1;
    /// <summary>
    /// True when a UI press started in the bottom 12% of the screen. Hold then scrolls
    /// scroll_knights instead of rotating.
    /// </summary>
    private bool knightDragMode = false;
    public Transform scroll_knights;
	/// <summary>
	/// Local position of scroll_knights at press start. It is moved when the scroll hits a bound so
	/// that the offset restarts from the clamp.
	/// </summary>
	private Vector3 knightListPos_s;
    private Vector3 knightListPos_old;
    /// <summary>
    /// Leftmost allowed x of the knight list. It equals MIN_ARRAYX until SetDragSpanX reports
    /// content wider than the screen.
    /// </summary>
    private int minListX = 0;
	
	public Texture dayLightToonTex;
	public Texture nightToonTex;
	
	Pet_Control script_petControl;
	public Transform toCastle;
	
	public CinematicShow cinematic;

	/// <summary>
	/// Set by ValidActionStart so that the next ActiveObjImpact starts work at the building, and
	/// cleared there. It takes priority over a pending treasure pickup.
	/// </summary>
	private bool actionStart;
	/// <summary>
	/// ID of the building chosen by ButtonCharacterAction. It also feeds the sleep checks (7), the
	/// completion speech key and the build icon index.
	/// </summary>
	private int buildID;
	public Transform cart;
	public Transform pt_gather;
	public Transform pt_shine;
	public Transform ef_upgrade;
	/// <summary>
	/// Building involved in the current work action. ValidActionStart replaces it from
	/// BuildManager, and the recharge and completion methods read its point and charge counters.
	/// </summary>
	private HiBuildData pBuildData = new HiBuildData();

	#region Function 

	/// <summary>
	/// Registers the scene, caches the camera, UI, sound and pet controllers through their tags,
	/// seeds seven walk positions and starts the speech download. Screen size is read after the
	/// tutorial check and only then used for the list bounds.
	/// </summary>
	private void Awake()
	{
		DordeRex.Singleton<TalvoLio.SceneManager>.Instance.StartScene(eSceneType.House);
		myTransform = transform;
		mainCam = Camera.main.transform;
		hash_moveSpeed = Animator.StringToHash("Move_speed");
		script_cam = mainCam.GetComponent<Camera_Main_House>();
		script_ui = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		script_sound = GameObject.FindWithTag("sound").GetComponent<Sound_manager>();
        script_petControl = GameObject.FindWithTag("pet").GetComponent<Pet_Control>();

		rndWalkPosX.Add(96);
		rndWalkPosX.Add(57);
		rndWalkPosX.Add(41);
        rndWalkPosX.Add(22);
		rndWalkPosX.Add(10);
		rndWalkPosX.Add(-13);
        rndWalkPosX.Add(-25);
		
		GameManager.Instance.CheckTutorial();
		StartCoroutine(PublicSpeech());
		
		screenWidth = GameManager.Instance.screenWidth;
		screenHeight = GameManager.Instance.screenHeight;
		MIN_ARRAYX = (screenWidth / 2 - 70) * -1;
		minListX = MIN_ARRAYX;
	}
	
	private IEnumerator PublicSpeech()
	{
		// The timestamp in the query makes each request URL different per second within a month,
		// so a cached response is not reused.
		WWW www = new WWW(TNetPacket<NetLogin>.Instance.GetAccountServerUrl() + "/Speech.html?t=" + System.DateTime.Now.ToString("ddHHmmss"));
		yield return www;
		
		// A failed download leaves publicSpeech empty, so the one-shot speech in MoveOn is skipped
		// without error.
		if(!string.IsNullOrEmpty(www.error))
		{
			yield break;
		}
		
		if(www.isDone)
		{
			// The JSON is keyed by language name, with an extra "Motion" entry. The speech and
			// motion are taken only when the current language, or "English" when none is set, has
			// a key.
			LitJson.JsonData json = LitJson.JsonMapper.ToObject(www.text);
			string curLanguage = Localization.language;
			if(string.IsNullOrEmpty(curLanguage))	curLanguage = "English";
			
			if(json.ContainsKey(curLanguage))
			{
				publicSpeech = json[curLanguage].ToString();
				string motionIndex = json["Motion"].ToString();
				if(!string.IsNullOrEmpty(motionIndex))
				{
					publicMotion = System.Convert.ToInt32(motionIndex);
				}
			}
		}
	}

	/// <summary>
	/// Night mode is settled before LoadAllKnights, because each LoadKnight hands nightTime to the
	/// new Cha_AI_House. A friend is loaded only when guild parameter 10 holds a positive value and
	/// FriendManager has a selected friend. The sensitivity prefs default of 0.5 gives 45.
	/// </summary>
	private void Start()
	{
        if (GameManager.Instance.IsNightTime())
        {
			nightTime = true;
            GameObject.FindWithTag("houseObjPoint").GetComponent<HouseManager>().SetNight();
            script_ui.SetNight();
        }

		DordeRex.Singleton<GuildManager>.Instance.OnCreateHouseEventObject();
		
		LoadAllKnights();
		
		int myFriendCode = DordeRex.Singleton<GuildManager>.Instance.GetParam(10);
		if(myFriendCode > 0)
		{
			KnightPlayer friendKnight = FriendManager.Instance.GetSelectFriendPlayer();
			if(friendKnight != null)
			{
				LoadFriendKnights(friendKnight);
			}
		}
		
		RefreshNameCard();
		
		float value = Crypto.GetPrefsFloat("controlSensitivity", 0.5f);
        SetControlSensitivity(value);
	}

    /// <summary>
    /// Builds the friend's body through CharacterManager with type -1 and body code 0, attaches the
    /// friend AI and the shared animator, and wires the friend follow icon's button to GotoFriend.
    /// </summary>
    public void LoadFriendKnights(KnightPlayer friendKnight)
    {
        if (friendKnight == null)
        {
            return;
        }

            CharacterManager.Instance.SetCharacterFromDetail(-1, 0, friendKnight);
            friendBody = friendKnight.body;
            Cha_AI_House_Friend ai = friendBody.gameObject.AddComponent<Cha_AI_House_Friend>();
            ai.SetKnightPlayer(friendKnight, nightTime);
            friendBody.GetComponent<Cha_Animator_Receiver>().Init(myTransform, friendKnight.GetJobIndex());
            friendBody.GetComponent<Animator>().runtimeAnimatorController = animator_knight;
            
            Transform followObj = script_ui.IconFollow_friend();
            script_ui.ShowFriendQuestIcon();
            followObj.GetComponent<UIFollowTarget>().target = friendBody;
            EventDelegate.Add(followObj.GetChild(0).GetComponent<UIButton>().onClick, GotoFriend);
    }
    
	/// <summary>
	/// Refused with an error while any tutorial step is active. A second tap while the friend is
	/// already targetObj is ignored, so the visit coroutine is not started twice.
	/// </summary>
	public void GotoFriend()
	{
		if(GameManager.Instance.GetTutorialIndex() > 0)
		{
			GameManager.Instance.SimpleError("errorMsg_601");
			return;
		}
		if(targetObj == friendBody)		// 이미 주목이 돼있다면 다시 실행 않되게
		{
			return;
		}
		
		if(friendBody != null)
		{
			StartCoroutine(MeetFriendOn());
		}
	}
	
    /// <summary>
    /// Sets targetObj before waiting so that Update stops overwriting targetPos with the camera x.
    /// Only then does it wait for a main character to exist.
    /// </summary>
    private IEnumerator MeetFriendOn()
    {
        targetObj = friendBody;
        friendBody.GetComponent<Cha_AI_House_Friend>().MeetFriend(true);
        script_cam.SetPosX_Direct(friendBody.position.x, false);

		while(mainCha == null)
		{
			yield return null;
		}
        
        targetObj = friendBody;
        gotoX = friendBody.position.x;
        
        // The character stands 3 units on its own side of the friend and 2 units forward. Example:
        // main at x=10 and friend at x=20 gives posX -3 and a target of (17, 0, friendZ + 2),
        // turned to face the friend.
        int posX = 3;
        if(mainCha.position.x < friendBody.position.x)
        {
            posX = -3;
        }
        targetPos = friendBody.position + new Vector3(posX, 0f, 2f);
        targetPos.y = 0f;
		targetRot = Quaternion.LookRotation(friendBody.position - targetPos);
        targetAni = "idle3";
        script_mainAI.SetLookObj(CharacterManager.Instance.GetTransformHair(friendBody));
        
        // Waits until the character is within 5 units on x only; then the camera focuses and the
        // friend UI opens while the character finishes walking.
        while (Mathf.Abs(mainCha.position.x - targetPos.x) > 5f)
        {
            yield return null;
        }
		script_cam.SetPosX_Focus(friendBody.position.x);
		script_ui.UIOn_StageFriend();
    }
    
    public bool SetStory()
    {
		storyOn = cinematic.CheckStory();
		return storyOn;
    }
    
    public bool GetStory()
    {
    	return storyOn;
    }
    
	/// <summary>
	/// Speaks as the knight with the given job. If that knight is on a raid or has no body, the
	/// first knight with a body speaks instead. Outside battle-ready that knight also becomes the
	/// main character, and the idle glance timer restarts.
	/// </summary>
	public void StorySpeech(short _jobIndex, string _txt, eEmotionKind _emotion)
	{
		KnightPlayer _knightPlayer = KnightManager.Instance.FindJob(_jobIndex);
		if(_knightPlayer == null)
		{
			return;
		}
			
		if(_knightPlayer.enterRaid || _knightPlayer.body == null)
		{
			int size = KnightManager.Instance.GetCount();
			for(int ii = 0 ; ii < size ; ii++)
			{
				KnightPlayer player = KnightManager.Instance.ltKnightPlayer[ii];
				if(player.body != null)
				{
					_knightPlayer = player;
					break;
				}
			}
		}
		
		if(_knightPlayer == null)
		{
			return;
		}
		
		if(script_ui.IsBattleReady() == false)
		{
			SelectMainKnight(_knightPlayer, false);
		}
		
		delay_rndLook = Random.Range(2f, 3f);
		rndLookPos = Vector3.zero;
		
    	string svalue = Localization.Get(_txt);
    	StartCoroutine(SpeechOn(_knightPlayer.body.GetComponent<Cha_AI_House>(), svalue, string.Empty, true, _emotion));
	}
    
	/// <summary>
	/// Releases the story camera fix and the look target and clears storyOn, so the idle behaviours
	/// in MoveOn and RndMotionTarget speak again.
	/// </summary>
	public void FinishStory()
	{
		script_cam.FixCam(null, 0f, 0f, 0f, false);
        if (script_mainAI != null)
            script_mainAI.SetLookObj(null);
		storyOn = false;
		ResetLookPos();
	}
	
	public void WhiteOut(float _speedRatio)
	{
		ef_whiteOut.transform.GetChild(0).GetComponent<GUISetTweenAlpha>().speedRatio = _speedRatio;
		ef_whiteOut.SetActive(true);
	}

	public Transform CreatLookDummy()
	{
		Transform dummy = (Transform)Instantiate(d_look_og);
		return dummy;
	}

    /// <summary>
    /// Maps a slider value from 0 to 1 onto 30–60. Example: 0.5 → 30 + 15 = 45, and 1 → 60. The
    /// cast truncates fractions.
    /// </summary>
    public void SetControlSensitivity(float _value)
    {
        controlSensitivity = (int)(30f + _value * 30f);
    }
    
    public void SetVolume(float _vol)
    {
    	script_cam.SetVolume(_vol);
    }
    
	public void SetVoiceVolume(float _value)
	{
	}
    
	/// <summary>
	/// Update still syncs positions while this is on, but it returns before all input handling and
	/// before the camera-follow step at its end.
	/// </summary>
	public void SetStopControl(bool _on)
	{
		Debug.Log("disableControl : " + _on);
		disableControl = _on;
	}

	#endregion
    
	#region CharacterManager 

	/// <summary>
	/// Rebuilds the knight's body with type 2 and the new body code at its current position. The
	/// third LoadKnight argument, which adopts the knight as main, is true only for the selected
	/// main knight outside battle-ready. The fourth, which turns its AI on, is false exactly in the
	/// main-outside-battle-ready case. The main references are then rebound to the new body, and
	/// the pet is pointed at it before unused assets are unloaded.
	/// </summary>
	public void ChangeBodyFocusKnight(KnightPlayer _knightPlayer, int _bodyCode)
	{
		Vector3 _pos = _knightPlayer.body.position;
		bool _ai = false;
		bool _emotion = true;
		
		if(_knightPlayer == mainKnightPlayer)
		{
            if (script_ui.IsBattleReady() == false)
            {
                if (_knightPlayer == KnightManager.Instance.selectPlayer)  _ai = true;    // 일반 선택자
                _emotion = false;
            }
		}
		
		LoadKnight(2, _knightPlayer, _ai, _emotion, _pos, _bodyCode);
		
		Transform body2 = _knightPlayer.body;
		Cha_AI_House ai = body2.GetComponent<Cha_AI_House>();
		if (KnightManager.Instance.selectPlayer == _knightPlayer)
		{
			mainCha = body2;
            mainAnim = body2.GetComponent<Animator>();
            script_mainAI = ai;
            ai.SetLookObj(script_ui.cam_extra);
        }
        else if (_emotion == false)
        {
            ai.SetAIFirstTime(false);
        }

        ai.SetLookWeight(1);

		if(_knightPlayer.pet != null)
		{
			_knightPlayer.pet.GetComponent<PetMove_House>().SetCha(_knightPlayer.body);
		}
		
		StartCoroutine(GameManager.Instance.UnloadUnuse());
	}

	#endregion

	/// <summary>
	/// Picks a random pool index. If it equals the previous index, it takes the next index with
	/// wraparound instead. The value then moves from the pool to the used list. Whenever the pool
	/// falls below 3, the oldest used value returns. In steady state the pool holds 3 and the used
	/// list 4, so a value handed out cannot come back for the next four calls.
	/// </summary>
	public float GetRandomWalkPos()
	{
		int rand = Random.Range(0, rndWalkPosX.Count);
        if (rndWalkPosIndex == rand)
        {
            rndWalkPosIndex = (rand + 1) % rndWalkPosX.Count;
        }
        else
        {
            rndWalkPosIndex = rand;
        }

        int itemPos = rndWalkPosX[rndWalkPosIndex];
        rndWalkPosX.Remove(itemPos);
        rndWalkPosX_used.Add(itemPos);

        if (rndWalkPosX.Count < 3 && rndWalkPosX_used.Count > 0)
        {
        	int removeItem = rndWalkPosX_used[0];
            rndWalkPosX_used.Remove(removeItem);
            rndWalkPosX.Add(removeItem);
        }

        return itemPos;
	}

    /// <summary>
    /// Volume falls off linearly with x distance from gotoX: (14 - dist) × 0.12, clamped to 0..1.
    /// Example: dist 4 → 1.2 → 1; dist 10 → 0.48; dist 14 or more → 0, and no sound plays.
    /// </summary>
    void WorkSoundPlay(AudioClip _clip, Vector3 _pos)
    {
        float dist = Mathf.Abs(_pos.x - gotoX);
        float volume = (14f - dist) * .12f;
        volume = Mathf.Clamp(volume, 0f, 1f);
        if(volume > 0f)
        {
            script_sound.TempSoundVolume(_clip, volume);
        }
    }

    public void Work_mining(Transform _cha)
    {
        // Places the burst 4 units in front of the worker and 2 up, facing the same way.
        pt_mining.position = _cha.position + (_cha.forward * 4f) + (Vector3.up * 2f);
        pt_mining.rotation = _cha.rotation;
        pt_mining.particleEmitter.Emit();

        WorkSoundPlay(work_mining, _cha.position);

    }

    public void Work_logging(Transform _cha)
    {
        pt_logging.position = _cha.position + (_cha.forward * 4f) + (Vector3.up * 2f);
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

    /// <summary>
    /// Reuses the mining emitter and placement, with the metal clip instead of the mining one.
    /// </summary>
    public void Work_craft(Transform _cha)
    {
        pt_mining.position = _cha.position + (_cha.forward * 4f) + (Vector3.up * 2f);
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
        // Emits wherever pt_sleep already sits; only the sound depends on the character's
        // position.
        pt_sleep.particleEmitter.Emit();

        WorkSoundPlay(work_sleep, _cha.position);
    }
    
    #region Speech

    /// <summary>
    /// Index 100 shows a random gossip line, keys 1 to 16 since the int Random.Range excludes its
    /// upper bound. A gossip line under 6 characters gets the "wonder" voice. Any other index shows
    /// speech_action&lt;index&gt;. With a clip it goes through Feeling, which plays that clip;
    /// without one it goes through SpeechOn, which uses the character's voice.
    /// </summary>
    void SpeechOneTime(int _index, AudioClip _audio, eEmotionKind _emotion)
    {
        if (mainKnightPlayer == null)  return;
        string svalue = string.Empty;

        if(_index == 100)
        {
            svalue = Localization.Get("speech_gossip" + Random.Range(1,17));
            if(svalue.Length < 6)
            {
                _audio = GetExclamationVoice("wonder");
            }
        }
        else
        {
            svalue = Localization.Get("speech_action" + _index);
        }
        
        if (_audio != null)
        {
            StartCoroutine(Feeling(script_mainAI, svalue, 0f, false, _emotion, _audio));
        }
        else
        {
            StartCoroutine(SpeechOn(script_mainAI, svalue, string.Empty, false, _emotion));
        }
    }

    // 캐릭터 감정표현 호출 - 캐릭터를 가져와서 감정표현
    public void MainKnightEmotion(eEmotionKind _emotion)
    {
        if (script_mainAI != null)
        {
            script_mainAI.EmotionAction(_emotion, 5f);
        }
    }
    
    /// <summary>
    /// Shows text for 0.1 s per character with no cap, and holds the emotion 0.5 s longer. The clip
    /// plays only if the UI accepts the speech bubble.
    /// </summary>
    public IEnumerator Feeling(Cha_AI_House _target, string _txt, float _delay, bool _force, eEmotionKind _emotion, AudioClip _audio)
    {
        yield return new WaitForSeconds(_delay);

        int duration = _txt.Length;
        float soundLength = duration * 0.1f;

        if (_target != null)
        {
            speechCha = _target.transform;
			_target.EmotionAction(_emotion, soundLength + 0.5f);
			
            if (script_ui.DisplaySpeechOn(_txt, soundLength, _force))
            {
                _target.SpeechOn(soundLength);
                script_sound.TempSound(_audio, false, true);
            }
        }
    }
	
    /// <summary>
    /// Waits until any character change has finished walking, so the line appears on arrival. The
    /// format argument is dropped when the text has no {0}. Duration is 0.1 s per character capped
    /// at 2 s (30 characters → 3 → 2), and the voice runs for 80% of that.
    /// </summary>
    public IEnumerator SpeechOn(Cha_AI_House _target, string _txt, string _value, bool _force, eEmotionKind _emotion)
    {
        while (changeCha == true)
        {
            yield return null;
        }
        
        if(_txt.Contains("{0}") == false)
        {
        	_value = string.Empty;
        }
        
        int duration = _txt.Length;
        float soundLength = duration * 0.1f;
        soundLength = Mathf.Min(soundLength, 2f);

        if (_target != null)
        {
            speechCha = _target.transform;
			if(_emotion != eEmotionKind.noface)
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
        StartCoroutine(script_ui.DisplaySpeechOff(0f));
    }
    
    #endregion

    /// <summary>
    /// No-op without a main AI or when the weight is unchanged, so MoveOn can call it every frame
    /// without flooding the AI.
    /// </summary>
    void SetLookWeight(int _weight)
    {
        if (script_mainAI == null) return;

        if (lookWeight != _weight)
        {
            lookWeight = _weight;
            script_mainAI.SetLookWeight(lookWeight);
        }
    }

    /// <summary>
    /// Per-frame movement step called from Update with the current x/z distance. It chooses whether
    /// the body or the dino turns, triggers arrival at targetObj, picks a speed, heads for the next
    /// edge waypoint, and on stopping runs the one-shot follow-up for a character change. It always
    /// ends by advancing mainChaPos.
    /// </summary>
    void MoveOn(float _distance, Vector3 _targetPos)
    {
        Transform finalCha = mainCha;
    	if(rideOn)
    	{
			finalCha = dino;
			// The dino is only told about the distance when the integer part of moveSpeed changes,
			// which limits how often RunControl is called.
			if((int)moveSpeed != moveSpeedInt)
			{
				moveSpeedInt = (int)moveSpeed;
				dino.GetComponent<RidePet_House>().RunControl(_distance);
			}
		}
		else
		{
	        float duration = _distance / 10f;
	        mainAnim.SetFloat(hash_moveSpeed, duration);		// _distance를 넣으면 cha가 중간에 거리때문에 버벅이고 걷는 버그 생김.
		}
		
        // Arrival fires once: below activeObjDistance it sets speed 20 and calls ActiveObjImpact,
        // which usually sets objImpact. After that the character only eases toward targetRot.
        if (targetObj != null)
        {
            if (objImpact == false)
            {
                if (_distance <= activeObjDistance)
                {
                    moveSpeed = 20f;
                    ActiveObjImpact();
                }
            }
            else
            {
                finalCha.rotation = Quaternion.Lerp(finalCha.rotation, targetRot, Time.deltaTime * 8f);
            }
        }

        if (objImpact)
        {

        }
        else if (_distance > 0f)
        {
            int length = edgePos.Length;
            for (int ii = 0; ii < length; ii++)
            {
                // The product is negative only when the target and the current position lie on
                // opposite sides of this edge. The target is then replaced by (edge, 0, 0).
                // Example: from x=0 to x=20, edge 7.5 gives (12.5)(-7.5) < 0, so the character
                // first walks to 7.5. There the product becomes 0, and the next frame passes on to
                // 20.
                if ((_targetPos.x - edgePos[ii]) * (mainChaPos.x - edgePos[ii]) < 0f)
                {
					_targetPos = Vector3.right * edgePos[ii];
                    break;
                }
            }
            
            // Speed is proportional to the distance left, but never below 6. Example: distance 10
            // with factor 1.5 → 15; distance 2 → 3, raised to 6.
            moveSpeed = (_distance * speedFactor);
            moveSpeed = Mathf.Max(moveSpeed, 6f);

            if (_distance > 4f)
                SetLookWeight(0);
            else
                SetLookWeight(1);

            Vector3 dir = _targetPos - mainChaPos;
            lastDir = (dir.x > 0f)? 35: -35;
			if(dir != Vector3.zero)
			{
				finalCha.rotation = Quaternion.Lerp(finalCha.rotation, Quaternion.LookRotation(dir), Time.deltaTime * 5f);
            }
        }
        else
        {
            moveSpeed = 0f;
            if (rideOn == false)
            {
                // Runs once per character change on arrival, in priority order: a queued story
                // motion; an unclaimed mission reward; the pending public speech with its motion;
                // a 1-in-4 random gossip line; or else the queued or a random motion.
                if (changeCha == true)
                {
                    changeCha = false;
                    dragOn = false;
                    speedFactor = 1.5f;

					if (storyOn)
					{
						if (rndMotion >= 0)
						{
							RndMotion(rndMotion);
						}
					}
					else if(mainKnightPlayer.GetMissionReward() == false)
					{
						StartCoroutine(GetKnightReward());
					}
					else if (string.IsNullOrEmpty(publicSpeech) == false)
					{
						StartCoroutine(SpeechOn(script_mainAI, publicSpeech, string.Empty, false, eEmotionKind.noface));
						RndMotion(publicMotion);
						publicSpeech = string.Empty;
						publicMotion = -1;
					}
					else if(UnityEngine.Random.Range(0, 4) == 2)
					{
						SpeechOneTime(100, null, eEmotionKind.noface);
					}
					else
					{
						RndMotion(rndMotion);
					}
                }
				if(rotationMode == false)
                {
                  	finalCha.rotation = Quaternion.Lerp(finalCha.rotation, Quaternion.identity, Time.deltaTime * 10f);
                }
            }
            else
            {
                if (rotationMode == false)
                {
					finalCha.rotation = Quaternion.Lerp(finalCha.rotation, Quaternion.Euler(0f, lastDir, 0f), Time.deltaTime * 10f);
                }
            }
        }

        // Runs in every branch, including after objImpact, so the last moveSpeed keeps closing the
        // gap to the target.
        mainChaPos = Vector3.MoveTowards(mainChaPos, _targetPos, Time.deltaTime * moveSpeed);
    }

    /// <summary>
    /// Plays the gift animation and speech, then waits 0.5 s. A drag aborts and re-arms changeCha
    /// so that the arrival handling runs again later. Hidden UI aborts without requesting anything.
    /// </summary>
    private IEnumerator GetKnightReward()
    {
        mainAnim.Play("emo_gift");
    	StartCoroutine(SpeechOn(script_mainAI, Localization.Get("speech_gift" + Random.Range(1,13)), string.Empty, false, eEmotionKind.noface));
		
		float delay = 0.5f;
		while(delay > 0f)
		{
			if (dragOn == true)
            {
                mainAnim.CrossFade("idle1", 0.1f);
				changeCha = true;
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

		if((bool)mainKnightPlayer.missionReward == false)
		{
			DordeRex.Singleton<RewardManager>.Instance.SetCallbackAction(GetKnightReward_CB);
		
			CUserRewardPacket _rewardPacket = new CUserRewardPacket();
			_rewardPacket.reqType = (int)eMailArriveType.MISSION_REWARD;
			_rewardPacket.isSave = true;
			_rewardPacket.showUI = true;
			_rewardPacket.paramStr = "" + mainKnightPlayer.code;
			int levelGrade = (int)mainKnightPlayer.levelGrade;
			List<int> rewardIdList = new List<int>();
			// Collects the chapter rewards whose chapter number equals the knight's level grade
			// and whose clear type is MISSION, and adds one of them chosen uniformly. If none
			// match, the request carries no reward item.
			for(int ii = 0 ; ii < DordeRex.Singleton<GameAsset.AssetManager>.Instance.ChapterReward.GetCount() ; ii++)
			{
				AssetChapterReward assetData = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ChapterReward[ii];
				if(assetData._chapterNum == levelGrade && assetData._clearType == (int)TalvoLio.eChapterRewardAdditional.MISSION)
				{
					rewardIdList.Add(ii);
				}
			}
			if(rewardIdList.Count > 0)
			{
		        int resultRewardId = rewardIdList[0];
		        int randValue = UnityEngine.Random.Range(0, rewardIdList.Count);
		        resultRewardId = rewardIdList[randValue];
		
		        AssetChapterReward rewardAsset = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ChapterReward[resultRewardId];
		        _rewardPacket.AddReward(rewardAsset._rewardType, rewardAsset._rewardCode, rewardAsset._rewardValue, 0L, string.Empty);
			}
			
			DordeRex.Singleton<RewardManager>.Instance.Create(_rewardPacket, GetKnightReward_CB, null);
		}
	}
	
	public void GetKnightReward_CB()
	{
	}

	/// <summary>
	/// Only the main character's footsteps are played; calls for any other job index are ignored.
	/// </summary>
	public void FootStep(int _chaIndex)
	{
		if(_chaIndex == mainKnightPlayer.GetJobIndex())
		{
			script_sound.FootStep();
		}
	}

	public void OpenMainChaDetail()
	{
		OpenChaDetail(mainKnightPlayer);
	}
	
	/// <summary>
	/// Opens the team member with the lowest attackUI among up to three slots. The main knight is
	/// the fallback if all slots are empty. Example: values 120, 80 and empty → the 80 one.
	/// </summary>
	public void OpenPlayerUI()
	{
        int grade = 99999;
        KnightPlayer player = mainKnightPlayer;
        for (int ii = 0; ii < 3; ii++)
        {
            KnightPlayer knightPlayer = KnightManager.Instance.GetGameTeamPlayer(ii);
            if (knightPlayer == null) continue;

            if (knightPlayer.attackUI < grade)
            {
                grade = (int)knightPlayer.attackUI;
                player = knightPlayer;
            }
        }
        
        OpenChaDetail(player);
	}

    public void OpenPlayerUI_WeaponUpgrade()
    {
        OpenPlayerUI();
        script_ui.UIOn_WeaponUpgrade();
    }
	
	/// <summary>
	/// The detail UI reads KnightManager.selectPlayer, so it is set before the UI starts.
	/// </summary>
	public void OpenChaDetail(KnightPlayer _knightPlayer)
	{
        KnightManager.Instance.selectPlayer = _knightPlayer;

		DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.KnightInfo);
	}
	
	// _reOpen : 캐릭중이 바꼈을때, 캐릭터 상세 창이 다시 열렸을때 
	public void ChaInfoOn(bool _on, bool _reOpen)
	{
		KnightPlayer selectKnightPlayer = KnightManager.Instance.selectPlayer;
		if(selectKnightPlayer == null)	
		{
			return;
		}

		chaInfoOn = _on;
		if(_on == true)
		{
			mainCha = selectKnightPlayer.body;
			mainAnim = mainCha.GetComponent<Animator>();
			script_mainAI = mainCha.GetComponent<Cha_AI_House>();
			speedFactor = 15f;
			
			if(_reOpen == false)
			{
				if(script_ui.IsBattleReady())
				{
					tempPos = script_mainAI.battleReadyPos;
				}
				else
				{
					tempPos = Vector3.right * gotoX;
				}
			}
			else
			{
				tempPos = mainCha.position;
			}
			mainCha.position = Vector3.up * 50f;
			mainChaPos = mainCha.position;
			script_mainAI.SetLookObj(script_ui.cam_extra);
			script_mainAI.SetColliderRadius(2f);
			targetPos = Vector3.up * 50f;
			
			if(selectKnightPlayer.pet != null)
			{
				selectKnightPlayer.pet.transform.position = mainCha.position + Vector3.right*5f;
			}
			
			script_cam.SetPosY_Direct(0f);
			
	    	if(_reOpen == false)
	    	{
				Vector3 pos = mainCam.position;
				pos.x = 0f;
				pos.y = pos.y + 50f;
				GameManager.Instance.SetExtraCam(true, pos, mainCam.rotation, (int)Camera.main.fieldOfView, false, 30);
                StartCoroutine(script_cam.SetExtraCamPos(script_ui.cam_extra));
            }
            changeCha = false;
		}
		else
		{
			script_cam.SetPosY_Direct(0f);
			speedFactor = 1.5f;
			
	    	if(_reOpen == false)
	    	{
				GameManager.Instance.SetExtraCam(false, Vector3.zero, Quaternion.identity, 80, false, 30);
	    	}
			script_mainAI.RefreshMoveSpeed();
			script_mainAI.ResetColliderRadius();
			if(script_mainAI.GetLookObj() == script_ui.cam_extra)
			{
				script_mainAI.SetLookObj(null);
			}
			
			if(script_ui.IsBattleReady())
			{
				script_mainAI.SetDirectPosition(tempPos);
				mainCha.rotation = Quaternion.identity;
				mainCha = null;
				mainAnim = null;
				script_mainAI = null;
			}
			else
			{
				mainChaPos = tempPos + mainCha.position.x * Vector3.right;
				mainCha.position = mainChaPos;
				targetPos = Vector3.right * gotoX;
			}
		}
		
		// If the knight's actionType is 12 and its look weight is 1, changeCha is re-armed so that
		// the arrival follow-up in MoveOn runs again.
		if(selectKnightPlayer.actionType == 12 && lookWeight == 1)	// 걷는중일때만 - 설명보거나 상점가는중일때는 none
		{
			changeCha = true;
		}
	}
	
	public bool IsChangingCha()
	{
		return changeCha;
	}
	
	// 캐릭터 행동 시작된 경우(캐릭에게 도착했다는 이벤트 조건이 발생된 경우)
	public void ActiveObjImpact()
	{
		if(rideOn == true)
		{
			RideOn(mainCha, false, null);
		}

		SetLookWeight(0);
		RefreshNameCard();

		if (actionStart)
		{
			GetComponent<KnightWorkControl>().WorkImpact(pBuildData);
			script_sound.SkillStart();
			
			// Building 7 also shows the sleep emotion for 5 s when work starts.
			if(buildID == 7)
			{
				script_mainAI.EmotionAction(eEmotionKind.sleep, 5f);
			}
			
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
	/// Plays the head or body reaction with 1 s of excitement on the main knight's face, then just
	/// waits.
	/// </summary>
	private IEnumerator TouchBody(bool _head, float _delay)
	{
        script_mainAI.SetLookWeightDirect();
        ResetLookPos();

        if (_head)
        {
            mainAnim.Play("hit_head");
            mainKnightPlayer.face.GetComponent<Emotion>().EmotionOn(eEmotionKind.exciting, 1f);
        }
        else
        {
            mainAnim.Play("hit_body");
            mainKnightPlayer.face.GetComponent<Emotion>().EmotionOn(eEmotionKind.exciting, 1f);
        }
        yield return new WaitForSeconds(_delay);
    }
    
    /// <summary>
    /// A non-zero value places the view dummy at (value, 15, 30) and makes the main AI look at it.
    /// Zero clears the look target. Either way the idle glance timer restarts at 2–3 s.
    /// </summary>
    public void SetLookPos(int _value)
    {
        delay_rndLook = Random.Range(2f, 3f);
        if(script_mainAI != null)
        {
            if (_value != 0)
            {
                viewDummy.position = new Vector3(_value, 15f, 30f);
                script_mainAI.SetLookObj(viewDummy);
                script_mainAI.LookSide(Vector3.right * _value, 0f);
            }
            else
            {
                script_mainAI.SetLookObj(null);
                script_mainAI.LookSide(Vector3.zero, 0f);
            }
        }
    }

    public void ResetLookPos()
    {
        delay_rndLook = Random.Range(2f, 3f);
        rndLookPos = Vector3.zero;
        if (script_mainAI != null)
        {
            script_mainAI.SetLookObj(null);
            script_mainAI.LookSide(Vector3.zero, 0f);
        }
    }

    /// <summary>
    /// Returns a point near the main camera for idle glances. When the timer runs out, there is a
    /// 7-in-10 chance of a random side or up-down offset, scaled x×12 and y×3 with z removed and
    /// held 0.5–2 s; otherwise it looks straight for 1–5 s. Example: onUnitSphere (0.5, 0.5, 0.7) →
    /// offset (6, 1.5, 0). The timer only counts down on calls that do not pick.
    /// </summary>
    public Vector3 RandomLookPos()
    {
        if (changeCha)
        {
            rndLookPos = Vector3.zero;
        }
        else if (delay_rndLook < 0f)
        {
            if(Random.Range(0,10) < 7)
            {
                rndLookPos = Random.onUnitSphere;
                rndLookPos.z = 0f;
                rndLookPos.y *= 3f;
                rndLookPos.x *= 12f;
                delay_rndLook = Random.Range(0.5f, 2f);
                if (script_mainAI != null)
                {
                    script_mainAI.LookSide(rndLookPos, delay_rndLook);
                }
            }
            else
            {
                rndLookPos = Vector3.zero;
                delay_rndLook = Random.Range(1f, 5f);
            }
        }
        else
        {
            delay_rndLook -= Time.deltaTime;
        }
        return rndLookPos + mainCam.position;
    }

    /// <summary>
    /// Turns looking off for the motion's length. It aborts early on a character change or drag,
    /// and it restores the weight only if the character is not at an object.
    /// </summary>
    IEnumerator SetLookWeightDuration(float _duration)
    {
        SetLookWeight(0);
        while (_duration > 0f)
        {
            yield return null;
            _duration -= Time.deltaTime;

            if (changeCha || dragOn)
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
        // Clip path is soundEf/<kind>_<jobIndex>. Resources.Load gives null when nothing matches,
        // and SpeechOneTime then falls back to SpeechOn with the character's own voice.
        AudioClip ac_exclamation = Resources.Load("soundEf/" + _kind + "_" + mainKnightPlayer.GetJobIndex()) as AudioClip;
        return ac_exclamation;
    }

    /// <summary>
    /// Queues a motion to play when the character next stops. Setting changeCha routes it through
    /// the arrival follow-up in MoveOn.
    /// </summary>
    public void RndMotionReady(int _motion)
    {
        changeCha = true;
        rndMotion = _motion;
    }
    
    private void RndMotion(int _index)
    {
		if(mainCha == null)		return;
		RndMotionTarget(_index, mainAnim, null);
    }
    
    /// <summary>
    /// A negative index picks a random motion from 0 to 31, so case 32 only plays when passed
    /// explicitly. The main animator gets a look pause and, outside story and pending public
    /// speech, a line with its exclamation voice. Any other animator gets the emotion on the given
    /// Emotion component, which must be non-null. An index with no case crossfades to an empty
    /// animation name.
    /// </summary>
    public void RndMotionTarget(int _index, Animator _anim, Emotion _emotionScript)
    {
        if (_index < 0)  _index = Random.Range(0, 32);
        
		string ani = string.Empty;
		float delay = 1f;
		string _kind = string.Empty;
		eEmotionKind _emotion = eEmotionKind.noface;
		
		switch(_index)
		{
			case 0:		ani = "emo_bazinga";	delay = 1f;		_kind = "elated";		break;
			case 1:		ani = "emo_shame";		delay = 2f;		_emotion = eEmotionKind.tired;	break;
			case 2:		ani = "emo_fright";		delay = 0.4f;	_kind = "surprise";		_emotion = eEmotionKind.surprise;	break;
			case 3:		ani = "emo_clapping";	delay = 1.5f;	_emotion = eEmotionKind.smile;	break;
			case 4:		ani = "emo_frustration";delay = 1.8f;	_emotion = eEmotionKind.tired;	break;
			case 5:		ani = "emo_look2";		delay = 2f;		_emotion = eEmotionKind.sneer;		break;
			case 6:		ani = "emo_gloom";		delay = 1.4f;	_emotion = eEmotionKind.tired;	break;
			case 7:		ani = "emo_stretch";	delay = 2f;		_emotion = eEmotionKind.tired;	break;
			
			case 8:		ani = "emo_look";		delay = 1.4f;	break;
			case 9:		ani = "emo_hahaha";		delay = 1.8f;	_kind = "laugh";	_emotion = eEmotionKind.smile;		break;
			case 10:	ani = "emo_nod";		delay = 1f;		break;
			case 11:	ani = "emo_disappointing";	delay = 2.2f;		_emotion = eEmotionKind.tired;		break;
		
			case 12:	ani = "emo_angry";		delay = 1.8f;	_emotion = eEmotionKind.exciting;	break;
			case 13:	ani = "emo_lol";		delay = 1.4f;	_kind = "laugh";	_emotion = eEmotionKind.smile;		break;
			case 14:	ani = "emo_nose";		delay = 1f;	_kind = "sulk";	_emotion = eEmotionKind.sneer;	break;
			case 15:	ani = "emo_greeting";	delay = 1.4f;	break;
			
			case 16:	ani = "emo_shake";		delay = 1f;		_emotion = eEmotionKind.tired;	break;
			case 17:	ani = "emo_nose";		delay = 1f;		_emotion = eEmotionKind.sneer;	break;
			case 18:	ani = "emo_V";			delay = 1f;		_emotion = eEmotionKind.smile;		break;
			case 19:	ani = "emo_salute";		delay = 1f;		_emotion = eEmotionKind.exciting;	_kind = "Shouts";	break;
			case 20:	ani = "emo_sorry";		delay = 1f;		_emotion = eEmotionKind.sneer;	break;
			case 21:	ani = "emo_steady";		delay = 1f;		_emotion = eEmotionKind.exciting;	break;
			case 22:	ani = "emo_thumb";		delay = 1f;		_kind = "admiration";		_emotion = eEmotionKind.smile;	break;
			case 23:	ani = "emo_pain";		delay = 1f;		_kind = "pain2";	_emotion = eEmotionKind.tired;	break;
			case 24:	ani = "emo_Oops";		delay = 1f;		_kind = "pain2";	_emotion = eEmotionKind.sneer;	break;
			case 25:	ani = "emo_pain";		delay = 1f;		_emotion = eEmotionKind.sneer;	break;

			case 26:	ani = "emo_lose";		delay = 1f;		_emotion = eEmotionKind.sneer;	break;
			case 27:	ani = "emo_hard";		delay = 1f;		_emotion = eEmotionKind.tired;	break;
			case 28:	ani = "emo_manner";		delay = 1f;		_emotion = eEmotionKind.smile;		break;
			case 29:	ani = "emo_what";		delay = 1f;		_emotion = eEmotionKind.sneer;	break;
			case 30:	ani = "emo_Cheerup";	delay = 1f;		_emotion = eEmotionKind.smile;		break;
			case 31:	ani = "emo_encouragement";	delay = 1f;		_emotion = eEmotionKind.sneer;	break;
			case 32:	ani = "emo_think";	delay = 1f;		_emotion = eEmotionKind.think;	break;
		}

		if(_anim == mainAnim)
		{
            StartCoroutine(SetLookWeightDuration(delay));

            if (storyOn == false && publicSpeech == string.Empty)
            {
                AudioClip ac_exclamation = GetExclamationVoice(_kind);
                SpeechOneTime(_index, ac_exclamation, _emotion);
            }
        }
        else
        {
			_emotionScript.EmotionOn(_emotion, delay);
        }
        
        _anim.CrossFade(ani, 0.1f, 0);
		rndMotion = -1;
    }

    /// <summary>
    /// Sets how far left the knight list may scroll for content of the given width. Example: width
    /// 800 and content 1200 → -1200 + 800 - 330 - 28 = -758. Content no wider than the screen keeps
    /// the left bound equal to MIN_ARRAYX. The return value is MIN_ARRAYX, not the new bound.
    /// </summary>
    public int SetDragSpanX(int _value) 
    {
		if(_value > screenWidth)
		{
			minListX = -_value + screenWidth + MIN_ARRAYX - 28;
		}
		else
		{
			minListX = MIN_ARRAYX;
		}
		return MIN_ARRAYX;
	}

	#region Update 

	/// <summary>
	/// Runs three stages in order: position sync and movement, touch input (press, hold, release),
	/// and finally following the camera's x when nothing is targeted. Only the first stage runs
	/// while control is disabled.
	/// </summary>
	private void Update()
	{
		if(mainCha != null)
		{
            myTransform.position = mainCha.position;

            // Distance ignores height, so targets at y=50 in the detail view are measured on the
            // x/z plane like any other.
            Vector3 temp = mainChaPos - targetPos;
            pos2D.x = temp.x;
            pos2D.y = temp.z;
            distance = pos2D.magnitude;
            
            MoveOn(distance, targetPos);

			if(rideOn)
			{
				dino.position = mainChaPos;
			}
			else
			{
				mainCha.position = mainChaPos;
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

        if(disableControl)	return;
        
        
        

        // 마우스 Control 부분
        if (Input.anyKey)
        {
            if (keyDown == false)
            {
            	keyDown = true;

                clickUI = false;
                dragOn = false;
                
                // In the detail view, a press that hits anything within 30 units through the extra
                // camera starts rotation mode and records the body's current yaw.
                if (chaInfoOn)
                {
                    Ray ray_extra = script_ui.cam_extra.camera.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray_extra, out casthit, 30f))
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
                
                Ray ray_ui = cam_UI.ScreenPointToRay(Input.mousePosition);
                mousePos_s = Input.mousePosition;
                
                if (script_ui.IsBattleReady())
                {
					script_ui.WakeSleepMode();
				}
                
                // Escape closes a popup first, then the last UI. It quits only when there is
                // nothing left to close, and it counts as a UI click so release does nothing in
                // the world.
                if (Input.GetKeyDown(KeyCode.Escape) == true)
                {
                	if(GameManager.Instance.IsPopupOn())
                	{
                		GameManager.Instance.ClosePopup();
                	}
                	else if (DordeRex.Singleton<UI_Control>.Instance.CloseLastUI() == false)
                	{
						GameManager.Instance.ApplicationQuit();
                	}
                    clickUI = true;
                }
                else if (Physics.Raycast(ray_ui, out casthit, 50f) || rotationMode)
                {
                    clickUI = true;
                    if (mousePos_s.y < 0.12f * screenHeight)
                    {
						knightDragMode = true;
                        knightListPos_s = scroll_knights.localPosition;
                    }
					else
					{
						knightDragMode = false;
					}
                }
                else
                {
                    // A press on the world first closes the last open UI, and then counts as a UI
                    // click so no tap happens. With nothing open, it returns the game-mode panel
                    // to its main view.
                    if (DordeRex.Singleton<UI_Control>.Instance.CloseLastUI())
                    {
                        clickUI = true;
                    }
                    else
                    {
                        if (script_ui.IsShowGameMode())
                        {
                            script_ui.ShowGameModeMain();
                        }
                    }
                    script_ui.ResetSideMenu();
                }
            }
            else
            {
                Vector2 mousePosNow = Input.mousePosition;
				delay_key += Time.deltaTime;
				
				if(clickUI == false)
				{
	            	if(lookAtMode == false)
	            	{
		                // Drag deltas are fractions of the screen times the sensitivity. Example:
		                // sensitivity 45 and an 80 px swipe on an 800 px screen → 0.1 × 45 = 4.5,
		                // above min_drag 0.5, so it becomes a drag.
		                float dx = (mousePos_s.x - mousePosNow.x) / screenWidth;
		                dx *= controlSensitivity;
		
		                float dy = (mousePos_s.y - mousePosNow.y) / screenHeight;
		                dy *= controlSensitivity;
		                script_cam.SetPosX(dx);
		
		                if (dragOn == false)
		                {
		                    // Holding more than 0.2 s starts look-at mode. A quick upward swipe,
		                    // where dy is below -5 (over 11% of the height at sensitivity 45),
		                    // opens the gacha shop and counts as a drag.
		                    if (delay_key > 0.2f)
		                    {
		                        LookAtModeOn(true);
		                    }
		                    else if(dy < -5f)
		                    {
		                    	script_ui.UIOn_GachaShop();
		                    	dragOn = true;
		                    }
		                    
		                    if (Mathf.Abs(dx) > min_drag)
		                    {
		                        speedFactor = 1.5f;
		                        dragOn = true;
		                        script_ui.WakeSleepMode();
		                    }
		                }
	                }
	                else
	                {
		                float dy = (mousePos_s.y - mousePosNow.y) / screenHeight;
		                dy *= controlSensitivity;
		
		                script_cam.SetPosY(dy);
		                
						//-------가운데 둥둥이 위치 조정
						Vector3 temp = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(9f);
						viewDummy.position = temp;
	                }
                }
                else
                {
                    if(knightDragMode == true)
                    {
                        // The list moves 1.5 times as far as the finger in pixels. When it hits
                        // either bound, the press origin is rebased so that reversing direction
                        // moves the list at once.
                        float dx = mousePos_s.x - mousePosNow.x;
                        scroll_knights.localPosition = knightListPos_s - Vector3.right * dx * 1.5f;
                        if (scroll_knights.localPosition.x > MIN_ARRAYX)
                        {
                            scroll_knights.localPosition = Vector3.right * MIN_ARRAYX;
                            knightListPos_s = scroll_knights.localPosition;
                            mousePos_s = mousePosNow;
                        }
						else if (scroll_knights.localPosition.x < minListX)
                        {
                            scroll_knights.localPosition = Vector3.right * minListX;
                            knightListPos_s = scroll_knights.localPosition;
                            mousePos_s = mousePosNow;
                        }
                    }
                    else if(rotationMode == true)
                    {
                        float dx = (mousePos_s.x - mousePosNow.x) / screenWidth;
                        dx *= controlSensitivity;

                        // Rotation is absolute from the press-start yaw: 10 degrees per unit of
                        // scaled drag.
                        KnightManager.Instance.selectPlayer.body.rotation = Quaternion.Euler(0f, dx * 10f + dx_og, 0f);
                    }
                    script_ui.WakeSleepMode();
                }
            }
        }
        else if (keyDown)
        {
            keyDown = false;
            

            delay_key = 0f;
            if (clickUI == true)
            {
                                
            }
            else
            {
				// A release that was not on UI snaps the camera to the current walk target without
				// animation.
				script_cam.SetPosX_Direct(targetPos.x, false);	// _ani = false 드래그가 되있는 상태에서 어떤 터치를 하면 직전 위치로 돌아가는게 싫기도 해서 넣어줌.
	            if (lookAtMode)
	            {
	                LookAtModeOn(false);
	                return;
	            }
	
	            // Taps are ignored while at an object, after a drag, and while riding.
	            if (objImpact || dragOn || rideOn) return;

	            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	            if (Physics.Raycast(ray, out casthit, 50f, pickLayer.value))
	            {
	                Transform tempObj = casthit.transform;
	                if (tempObj.gameObject.layer == (int)eLayerType.ALL_ACTIVE_OBJ)
	                {
	                    KnightPlayer actionKnight = null;
	                    
	                    // Picking up an event object needs 5 action energy. If the main knight
	                    // lacks it, the first knight with enough energy that is not on a raid
	                    // becomes main; if there is none, the character says it is out of energy.
	                    if (mainKnightPlayer.GetActionEnergy() < 5)
	                    {
	                        int length = KnightManager.Instance.GetCount();
	                        for (int ii = 0; ii < length; ii++)
	                        {
	                            KnightPlayer knightPlayer = KnightManager.Instance.ltKnightPlayer[ii];
	                            if (knightPlayer.GetActionEnergy() >= 5 && knightPlayer.GetEnterRaid() == false)
	                            {
	                                actionKnight = knightPlayer;
	                                SelectMainKnight(knightPlayer, false);
	                                break;
	                            }
	                        }
	                    }
	                    else
	                    {
	                        actionKnight = mainKnightPlayer;
	                    }

	                    if (actionKnight == null)
	                    {
							StartCoroutine(SpeechOn(script_mainAI, Localization.Get("speech_error_shortEnergy"), null, false, eEmotionKind.noface));
                            return;
	                    }

	                    if (mainCha == null) return;

	                    for (int ii = 0; ii < eventDummy.childCount; ii++)
	                    {
	                        if (eventDummy.GetChild(ii) == tempObj)
	                        {
	                            targetObj = tempObj;
	                            eventActionIndex = ii;
	                            
	                            targetPos = targetObj.position;
	                            targetPos.y = 0f;
	                            Vector3 dir = targetPos - mainCha.position;
	                            dir.y = 0f;
	                            // The approach point stops 1.6 units short of the object along the
	                            // line from the character, facing the object. Arrival distance 0
	                            // means the character must actually reach that point.
	                            targetPos = Vector3.Normalize(dir) * -1.6f + targetPos;
	                            targetRot = Quaternion.LookRotation(dir);
	                            
	                            script_mainAI.SetLookObj(targetObj);
	                            script_cam.FixCam(targetObj, 0f, 1f, 0f, false);
	                            activeObjDistance = 0f;
	                            CinemaOn(true);
	                            break;
	                        }
	                    }
	                }
	                else if (tempObj.gameObject.layer == (int)eLayerType.INHOUSE)
	                {
	                    // Objects inside the house carry their building ID as objCollisionType,
	                    // and the tap is handled like the action button for that building.
	                    int objCollisionType = tempObj.GetComponent<Obj_Inhouse>().objCollisionType;
	                    ButtonCharacterAction(objCollisionType, false);
	                }
	                else if (tempObj.gameObject.layer == (int)eLayerType.PLUS_BUTTON)
	                {
	                    int eventType = tempObj.GetComponent<ButtonHelper>().index;
	                    script_ui.OnClick_PlusButton(eventType);
	                    // Scaling the tapped plus button to 0.9 gives press feedback.
	                    tempObj.localScale = new Vector3(0.9f, 0.9f, 2f);
	                }
					else if (tempObj.gameObject.layer == (int)eLayerType.BODY  &&  rideOn == false)
					{
						int _knightCnt = KnightManager.Instance.GetCount();
	                    for (int ii = 0; ii < _knightCnt; ii++)
	                    {
							KnightPlayer otherKnight = KnightManager.Instance.ltKnightPlayer[ii];
							Transform otherbody = KnightManager.Instance.ltKnightPlayer[ii].body;
							if(tempObj == otherbody)
							{
	                            // Tapping the current main knight, or any knight during
	                            // battle-ready, opens its details; tapping another knight makes it
	                            // the main character.
	                            if (ii == DordeRex.Singleton<KnightManager>.Instance.GetMainKnightIndex() || script_ui.IsBattleReady())
	                            {
	                                OpenChaDetail(otherKnight);
	                            }
	                            else
	                            {
	                                SelectMainKnight(otherKnight, false);
	                            }
								break;
							}
	                    }
	                }
	            }
			}
        }
		
		// With no target and no detail view, the character follows the camera's x along the axis,
		// but only once the gap exceeds min_drag.
		if (targetObj == null && chaInfoOn == false)
		{
            gotoX = script_cam.dx;
			if(Mathf.Abs(targetPos.x - gotoX) > min_drag)
			{
				targetPos.x = gotoX;
				targetPos.y = 0f;
				targetPos.z = 0f;
			}
		}
	}
	#endregion 
	
	private IEnumerator ResetLookObj(float _delay)
    {
		yield return new WaitForSeconds(_delay);
		script_mainAI.SetLookObj(null);
	}

	/// <summary>
	/// Offline only, it rolls 0–9999 against the drop rates of item type 12 at indices 5 down to 1,
	/// and the first rate above the roll wins. Otherwise the default item code stays. Setting
	/// targetAni before the first yield lets the caller play "clean" at once.
	/// </summary>
	private IEnumerator GetTreasure()
    {
		int rndValue = Random.Range(0, 10000);
		int itemCode = 10003101;
		if(DordeRex.Singleton<NetManager>.Instance.IsNetworkPlay() == false)
		{
			int size = 5;
			for(int ii = size ; ii > 0 ; ii--)
			{
				AssetItemData itemAsset = AssetManager.Instance.ItemList.FindTypeAndIndex(12, ii);
				if(itemAsset != null)
				{
					if(rndValue < itemAsset._dropRate)
					{
						itemCode = itemAsset._code;
						break;
					}
				}
			}
			if(itemCode == 0)
			{
				itemCode = AssetManager.Instance.ItemList.FindTypeAndIndex(13, 1)._code;	// 개구리
			}
		}
		
		targetAni = "clean";
		yield return new WaitForSeconds(0.5f);
		targetObj.gameObject.SetActive(false);
		DordeRex.Singleton<GuildManager>.Instance.SetHouseEventObj(eventActionIndex, false, true);
		// The object is hidden and marked consumed before energy is spent. The reward request is
		// sent only if the 5-energy deduction succeeds, and it carries the knight's remaining
		// energy and charge time.
		if(mainKnightPlayer.ChangeActionEnergy(-5, 0))
		{
			DordeRex.Singleton<RewardManager>.Instance.SetCallbackAction(GetTreasure_CB);
			
			CUserRewardPacket _rewardPacket = new CUserRewardPacket();
			_rewardPacket.reqType = (int)eMailArriveType.TREASURE_HOUSE;
			_rewardPacket.isSave = true;
			_rewardPacket.showUI = true;
			_rewardPacket.paramStr = "" + mainKnightPlayer.code;
			_rewardPacket.resultStr1 = "" + mainKnightPlayer.actionEnergy;
			_rewardPacket.resultStr2 = "" + mainKnightPlayer.actionChargeTime;
			_rewardPacket.AddReward((int)TalvoLio.eRewardType.ITEM, itemCode, 1, 0L, string.Empty);
		
			DordeRex.Singleton<RewardManager>.Instance.Create(_rewardPacket, GetTreasure_CB, null);			
		}
	}
	
	/// <summary>
	/// After the reward is granted, it refreshes the slot and name card, bursts particles at the
	/// picked object, and clears the target half a second later.
	/// </summary>
	public void GetTreasure_CB()
	{
		RefreshCharacterSlot_Index(mainKnightPlayer);
		RefreshNameCard();
		
		pt_fake.position = targetObj.position;
		pt_fake.particleEmitter.Emit();
		
		StartCoroutine(GetTreasureFinish());
	}
	
	/// <summary>
	/// Resets eventActionIndex before DisactiveObj so that a later arrival is not treated as
	/// another treasure.
	/// </summary>
	private IEnumerator GetTreasureFinish()
	{
		yield return new WaitForSeconds(0.5f);
		eventActionIndex = -1;
		DisactiveObj();
	}

    #region KnightManger 

    public void NextScene()
    {
        
    }

	private bool rideOn = false;

    /// <summary>
    /// Loads every knight with AI on at the origin, plus its pet. Knights flagged as on a raid are
    /// skipped only while an expedition timer is running.
    /// </summary>
    public void LoadAllKnights()
    {
        mainKnightPlayer = KnightManager.Instance.GetMainKnight();
        int length = KnightManager.Instance.GetCount();
		bool hasExpedition = false;
		if(DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreTime() > 0L)
		{
			hasExpedition = true;
		}
        for (int ii = 0; ii < length; ii++)
        {
            KnightPlayer player = KnightManager.Instance.ltKnightPlayer[ii];
			if(player.GetEnterRaid() && hasExpedition)		continue;
			
            LoadKnight(-1, player, false, true, Vector3.zero, 0);
            
            LoadPet(player);
        }
    }

	/// <summary>
	/// The pet item id is stored only when the pet controller actually produced a pet.
	/// </summary>
	public void LoadPet(KnightPlayer _knightPlayer)
	{
		HiEquipItemData itemData = _knightPlayer.GetMyPet();
		if(itemData != null)
		{
			_knightPlayer.SetPet(script_petControl.LoadPet_House(itemData.assetEquip, _knightPlayer));
			if(_knightPlayer.pet != null)
			{
				_knightPlayer.myPetItemId = (ObscuredLong)itemData.GetID();
			}
		}
	}

    // 카드 뽑기 및 결과 보여주기
    public void LoadKnightTemp(KnightPlayer _player)
    {
        // Builds the knight at a fixed spot with AI off, then plays a random motion with a
        // matching face emotion.
        LoadKnight(-1, _player, false, false, new Vector3(2f, 44.9f, 0.33f), 0);

		RndMotionTarget(-1, _player.body.GetComponent<Animator>(), _player.face.GetComponent<Emotion>());
	}
	
	/// <summary>
	/// Builds the body, clears the raid flag and places it facing forward. It sets the collider as
	/// a trigger and adds a fresh Cha_AI_House on every call. In battle-ready, team members take
	/// their slots. Otherwise _isMain makes the knight main and selected. A knight saved as the
	/// rider is remounted.
	/// </summary>
	public void LoadKnight(int _type, KnightPlayer _knightPlayer, bool _isMain, bool _aiOn, Vector3 _pos, int _bodyCode)
	{
		CharacterManager.Instance.SetCharacterFromDetail(_type, _bodyCode, _knightPlayer);
        Transform body = _knightPlayer.body;
		_knightPlayer.SetEnterRaid(false);
        body.position = _pos;
        body.rotation = Quaternion.identity;
        
		body.GetComponent<Cha_Animator_Receiver>().Init(myTransform, _knightPlayer.GetJobIndex());
		Animator anim = body.GetComponent<Animator>();
		anim.runtimeAnimatorController = animator_knight;

		body.collider.isTrigger = true;

		CharacterManager.Instance.SetWeapon(_knightPlayer, null);
		Cha_AI_House ai = body.gameObject.AddComponent<Cha_AI_House>();
		ai.SetKnightPlayer(_knightPlayer, nightTime);
		
		int gameTeam = _knightPlayer.IsGameTeam();
		if (script_ui.IsBattleReady())
		{
			if(gameTeam >= 0)
			{
				ai.BattleReady(gameTeam, true, false);
			}
		}
		else if (_isMain == true)        // 메인 캐릭은 선택해 놓기.
		{
		    mainKnightPlayer = _knightPlayer;
		    KnightManager.Instance.selectPlayer = mainKnightPlayer;
		    mainCha = body;
		    mainAnim = anim;
		    script_mainAI = ai;
            script_mainAI.SetAIFirstTime(false);
		}
		ai.SetAIOn(_aiOn);

		if(DordeRex.Singleton<KnightManager>.Instance.GetRideKnightCode() == (int)_knightPlayer.code)
		{
			StartCoroutine(RideOnDirect(_knightPlayer));
		}
	}
	
	/// <summary>
	/// Parents the knight to the dino's ride point, waits one frame, then sets its local offset 2
	/// units up, so the position is applied after the parenting has settled.
	/// </summary>
	private IEnumerator RideOnDirect(KnightPlayer _knightPlayer)
	{
		rideOn = true;
		Transform body = _knightPlayer.body;
		body.GetComponent<Animator>().Play("ride");
		Transform d_ride = dino.GetComponent<RidePet_House>().DirectRide(_knightPlayer.body.position);

		body.parent = d_ride;
		yield return null;
		body.localPosition = Vector3.up * 2f;
		body.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Detaches the first child of the target so it stays behind, then hides the castle path. With
	/// no story to play it lifts the cover and reselects the knight; otherwise it widens the camera
	/// area for the story.
	/// </summary>
	public void ArrivalTown(Transform _target)
	{
		if(_target.childCount > 0)
		{
			Transform td_move = _target.GetChild(0);
			td_move.parent = null;
		}

		toCastle.gameObject.SetActive(false);
		
		if(SetStory() == false)
		{
        	CinemaOn(false);
        	SelectMainKnight(KnightManager.Instance.selectPlayer, false);
		}
		else
		{
			script_cam.ExpandArea();
		}
	}

	/// <summary>
	/// Parents the knight to the castle path, plays "toTown" at 1.2× speed and keeps the camera on
	/// the knight.
	/// </summary>
	public void SummonKnightShow(Transform _knight)
	{
		toCastle.gameObject.SetActive(true);

		Transform body = _knight;
		body.parent = toCastle;
		body.localPosition = Vector3.zero;
		body.localRotation = Quaternion.identity;
		
		toCastle.animation["toTown"].speed = 1.2f;
		toCastle.animation.Play("toTown");
		
		body.GetComponent<Cha_AI_House>().SetSuggestMove();

		script_cam.FixCam(body, 0f, 0.5f, 0f, false);
	}
	
	#endregion
	
	////////////////////////////////////////////////////////
	public void RefreshCharacterSlot_Index(KnightPlayer _knightPlayer)
	{
		script_ui.RefreshCharacterSlot(_knightPlayer.id);
	}
	
	private int GetIndexButtonAction(string btnName)
	{
		// Turns a name like bt_action_<n> into n. A name that is not a number after the prefix
		// yields 0.
		btnName = btnName.Replace("bt_action_", string.Empty);
		
        int ret = 0;
        try
        {
            ret = System.Convert.ToInt32(btnName);
        }
        catch (System.Exception e)
        {
            System.Console.WriteLine("Input string is not a sequence of digits." + e.ToString());
            return 0;
        }

        return ret;
	}
    
	/// <summary>
	/// Ends a friend visit: the friend AI leaves meet mode, the target is cleared and the camera is
	/// reset.
	/// </summary>
	public void MeetFriendOff()
	{
		friendBody.GetComponent<Cha_AI_House_Friend>().MeetFriend(false);
		DisactiveObj();
    	script_cam.ResetCam();
	}
	///////////////////////////////////////////////////////

    public void ButtonCharacterAction(int _ID, bool _main)
    {
    	// ID 100 means "the work building with the largest point". A negative result means no such
    	// building exists, which is answered with a speech line.
    	if(_ID == 100)
    	{
    		_ID = DordeRex.Singleton<BuildManager>.Instance.GetIndexBiggestPoint( (int)eBuildType.WORK );
    		if(_ID < 0)
    		{
				StartCoroutine(SpeechOn(mainCha.GetComponent<Cha_AI_House>(), Localization.Get("speech_error_buildCount"), null, false, eEmotionKind.noface));
    			ResetLookPos();
                return;
			}
    	}
    	
        buildID = _ID;
        AssetBuildData asset = DordeRex.Singleton<AssetManager>.Instance.BuildList.FindID(buildID);
        int kind = asset._buildType;
        
        int level = DordeRex.Singleton<BuildManager>.Instance.GetBuildLevel(asset._index);
        // A level below 1 means the building is not yet available. The popup shows the first guild
        // reward level (indices 1–19) tied to this building's code, or 1 if none matches.
        if(1 > level)
        {
            int maxLevel = 1;
            for(int ii = 1 ; ii < 20 ; ii++)
            {
                AssetGuildReward guildReward = DordeRex.Singleton<GameAsset.AssetManager>.Instance.GuildReward[ii];
                
                if(guildReward._buildCode == asset._code)
                {
                    maxLevel = guildReward._level;
                    break;
                }
            }
            string name = string.Empty;
            if(Localization.Exists("build_info" + asset.ID.ToString()))
            {
                name = Localization.Get("build_info" + asset.ID.ToString());
            }
            string svalue = Localization.Get("build_name" + asset.ID.ToString()) + "\n\n" + name +
			            "[c][3333ff]" + string.Format(Localization.Get("errorMsg_023"), maxLevel) + "[-][/c]";
            GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.CONFIRM, svalue);
            return;
        }

        // Build types 1, 3 and 6 start work. Types 11, 12 and 13 open the dispatch, material shop
        // and roulette UIs. Type 14 makes the ride pet jump to the character. Any other type does
        // nothing.
        switch (kind)
        {
            case 1:
            case 3:
            case 6:
                ValidActionStart(_main);
                break;
            case 11:
				script_ui.UIOn_Dispatch();
                break;
			case 12:
				script_ui.UIOn_ShopMaterial();
                break;
			case 13:
				script_ui.UIOn_Roulette();
                break;
			case 14:
				if(mainCha == null)		return;
				StartCoroutine(dino.GetComponent<RidePet_House>().Jump(myTransform.position, true));
				break;
			default:
				break;
        }
    }

	//---------------------------
	#region Ride Pet

	public void RideOn(bool _on, Transform _target)
	{
		RideOn(mainCha, _on, _target);
	}

	/// <summary>
	/// Mounting always uses the main knight's body, and rideOn only becomes true inside
	/// TargetLocalPos after 0.3 s. Dismounting unparents the body, drops it to y=0 and sends the
	/// dino back. The saved rider code lets LoadKnight remount after a reload.
	/// </summary>
	public void RideOn(Transform _cha, bool _on, Transform _target)
    {
        if (rideOn == _on)  return;
		if(_cha == null)	return;

		script_ui.RideOn(_on);
		
		if (_on == true)
		{
			speedFactor = 3f;
            _cha = mainKnightPlayer.body;
            mainAnim = _cha.GetComponent<Animator>();
            StartCoroutine(TargetLocalPos(_target, Vector3.up*2f));

	    	DordeRex.Singleton<KnightManager>.Instance.SetRideKnightCode((int)mainKnightPlayer.code);
		}
		else
		{
			rideOn = false;
            speedFactor = 1.5f;
            mainAnim.Play("idle1");
            _cha = mainKnightPlayer.body;
            _cha.parent = null;
            
            Vector3 pos = _cha.position;
            pos.y = 0f;
            _cha.position = pos;
            
            dino.GetComponent<RidePet_House>().ReturnJump();
            
	    	DordeRex.Singleton<KnightManager>.Instance.SetRideKnightCode(0);
		}
	}
	
	/// <summary>
	/// Blocks input for the whole mount, about 1.3 s: a 0.3 s pause, a jump animation while moving
	/// toward a point 2 units above mainChaPos at 20 units per second, then 0.5 s settling into the
	/// ride point. mainChaPos is finally set to the dino so that Update keeps moving the dino from
	/// where it is.
	/// </summary>
	private IEnumerator TargetLocalPos(Transform _target, Vector3 _targetLocalPos)
	{
		SetStopControl(true);
		if(mainCha == null)		yield break;

		Transform rideCha = mainCha;
		Animator rideAnim = mainAnim;
		
		float delay = 0.3f;
		while(delay > 0f)
		{
			yield return null;
			delay -= Time.deltaTime;
		}
		
		rideAnim.Play("ride_jump");
		rideOn = true;

		delay = 0.5f;
		while(delay > 0f)
		{
			yield return null;		
			delay -= Time.deltaTime;

			rideCha.position = Vector3.MoveTowards(rideCha.position, mainChaPos + _targetLocalPos, Time.deltaTime*20f);
		}
		
		delay = 0.5f;
		rideCha.parent = _target;
		while(delay > 0f)
		{
			yield return null;		
			delay -= Time.deltaTime;

			rideCha.localPosition = Vector3.MoveTowards(rideCha.localPosition, _targetLocalPos, Time.deltaTime*20f);
			
			rideCha.localRotation = Quaternion.Lerp(rideCha.localRotation, Quaternion.identity, Time.deltaTime * 5f);
		}
		
		rideCha.localPosition = _targetLocalPos;
		
		mainChaPos = dino.position;
		rideCha.localRotation = Quaternion.identity;
		rideOn = true;
		
		SetStopControl(false);
	}

	#endregion Ride Pet
	//---------------------------

	public void SoundAnyUpgrade()
	{
		script_sound.SkillImpact();
	}

    #region Cart 
    
    public void CartStart()
    {
        CinemaOn(true);

        // Deactivating and reactivating the cart restarts its animation from the beginning each
        // time.
        cart.gameObject.SetActive(false);
        cart.gameObject.SetActive(true);

        cart.Find("dino01/dinof").renderer.material.color = new Color(0.6f, 0.5f, 1f, 1f);

        // The camera follows the cart's first grandchild, with an offset of 3.
        Camera.main.GetComponent<Camera_Main_House>().FixCam(cart.GetChild(0).GetChild(0), 3f, 0f, 0f, false);

        script_sound.TempSoundLoad("ui_cart", false);
    }
    
    /// <summary>
    /// On arrival it switches the UI to battle-ready, frees the camera, jumps it to x=-80 and
    /// removes the cinematic cover.
    /// </summary>
    public void CartArrival()
    {
        script_ui.BattleReady(true, false);
        script_cam.FixCam(null, 0f, 0f, 0f, false);
        script_cam.SetPosX_Direct(-80f, false);
        CinemaOn(false);
    }
    
    #endregion
    
	public bool IsCinemaOn()
	{
		return cinematic.IsCinemaOn();
	}
	
	public void CinemaOn(bool _on)
	{
        cinematic.SetCoverOn(_on);
	}
    #region Action

	#region ExpInAction

	/// <summary>
	/// A building can be recharged at most 5 times. The cost check and the request happen in
	/// RechargeBuildPoint, with "0" as the ads factor.
	/// </summary>
	public void JudgeRechargeBuildPoint()
	{
		if(pBuildData.m_Data.m_chargeCount >= 5L)
		{
			GameManager.Instance.SimpleError("errorMsg_018");
			return;
		}
		
		RechargeBuildPoint("0");
	}
	
	public void RechargeBuildPoint(string _adsFactor)
	{
		if(pBuildData.m_Data.m_chargeCount >= 5L)
		{
			GameManager.Instance.SimpleError("errorMsg_018");
			return;
		}
		// The cash cost depends on the building level and the charges already used. The request
		// carries the next charge count, and nothing is sent if the player cannot pay.
		int cashValue = BALANCE.CostBonusAction(pBuildData.m_Data.m_level, pBuildData.m_Data.m_chargeCount);
		if(DordeRex.Singleton<GuildManager>.Instance.IsCheckMoney((int)eCurrencyType.CASH, -cashValue) == false)	
		{
			return;
		}
		
		CUserRewardPacket _packet = new CUserRewardPacket();
		_packet.reqType = (int)eMailArriveType.BUILD_CHARGE;
		_packet.isSave = true;
		_packet.showUI = true;
		_packet.paramStr = "" + pBuildData.m_Data.m_code;
		_packet.resultStr1 = "" + (pBuildData.m_Data.m_chargeCount + 1);
		_packet.resultStr2 = _adsFactor;
		DordeRex.Singleton<RewardManager>.Instance.SetCallbackAction(RechargeBuildPoint_CB);
		DordeRex.Singleton<RewardManager>.Instance.Create(_packet, RechargeBuildPoint_CB, null);
	}
	
	/// <summary>
	/// After the recharge is granted, it closes the short popup, refills the building to its
	/// maximum, refreshes its icon and plays the gather effect at its action point.
	/// </summary>
	public void RechargeBuildPoint_CB()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Short);
		int maxPoint = pBuildData.GetMaxPoint();
		DordeRex.Singleton<BuildManager>.Instance.SetBuildPoint(pBuildData, maxPoint, 0);
		script_ui.RefreshBuildIconPoint_Index(pBuildData.m_Assset._index);
		pt_gather.position = actionPoint.Find(pBuildData.m_Assset._pointName).position;
		pt_gather.particleSystem.Play();
		GameManager.Instance.SimpleError("confirm_rechargeBuild");
	}
	
	#endregion ExpInAction
	/// <summary>
	/// Picks the worker. With _main, it is the selected knight if it has enough energy and is not
	/// on a raid. For build type 6 it is the selected knight without an energy check. Otherwise it
	/// is the knight already at the action point (working), then the selected knight with enough
	/// energy, then the first knight with enough energy not on a raid.
	/// </summary>
	public void ValidActionStart(bool _main)
	{
		speedFactor = 2.5f;
		KnightPlayer actionPlayer = null;
		
		KnightWorkControl worker = GetComponent<KnightWorkControl>();
		
		pBuildData = DordeRex.Singleton<BuildManager>.Instance.FindID(buildID);

		Transform actionPoint2 = actionPoint.Find(pBuildData.m_Assset._pointName);
		Obj_Inhouse script_actionPoint = actionPoint2.GetComponent<Obj_Inhouse>();
		
		bool working = false;
        if (_main == true)
        {
            KnightPlayer _playerTemp = KnightManager.Instance.selectPlayer;
		    if ( _playerTemp.GetActionEnergy() >= pBuildData.m_Assset._requireEnergy && _playerTemp.GetEnterRaid() == false)
		    {
			    actionPlayer = _playerTemp;
			}
		}
		else if (pBuildData.m_Assset._buildType == 6)
		{
			actionPlayer = KnightManager.Instance.selectPlayer;
		}
        else
        {
			// 이미 일하고 있는게 있으면 그걸 사용
			if (script_actionPoint.IsReadyWork())
			{
				Cha_AI_House tempAI = script_actionPoint.GetInteractedPlayer();
				actionPlayer = tempAI.GetKnightPlayer();
			    working = true;
			}
			else if((int)KnightManager.Instance.selectPlayer.actionEnergy >= pBuildData.m_Assset._requireEnergy)			// 셀렉트 캐릭이 일할조건 되면 
			{
				actionPlayer = KnightManager.Instance.selectPlayer;
			}
			else	// 일하지 않고 본인이 선택하지 않은 경우
			{
				int length = KnightManager.Instance.GetCount();

				for (int ii = 0; ii < length; ii++)
				{
					KnightPlayer player = KnightManager.Instance.ltKnightPlayer[ii];
					if (player.GetActionEnergy() >= pBuildData.m_Assset._requireEnergy && player.GetEnterRaid() == false)
					{
						actionPlayer = player;
						break;
					}
				}
			}
		}
		
		// An exhausted building stops the action. IDs 1–5 offer a paid recharge unless 5 charges
		// are used; other IDs show a toast.
		if(pBuildData.GetPoint() <= 0)
		{
			switch(pBuildData.m_Assset.ID)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					string name = Localization.Get("info_charge");
					int value = BALANCE.CostBonusAction(pBuildData.m_Data.m_level, pBuildData.m_Data.m_chargeCount);
					if(pBuildData.m_Data.m_chargeCount >= 5L)
					{
						GameManager.Instance.SimpleError("errorMsg_018");
						return;
					}
					script_ui.UIOn_PopUpShort(true, name, value);
					break;
				default:
					string value2 = Localization.Get("errorMsg_018");
					GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, value2);
					break;
			}
			return;
		}

		// With no worker, the player is offered a new member while fewer than 12 knights are
		// owned, otherwise told energy is short. The outcome is the same for _main; only the other
		// path also resets the gaze.
		if (actionPlayer == null)
		{
	        if (mainCha == null)
	        {
		        return;
	        }

            if(_main == true)
            {
                if(KnightManager.Instance.GetCount() < 12)
                {
                    GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, Localization.Get("addMember"), script_ui.UIOn_BuyCha);
                }
                else
                {
                    GameManager.Instance.SimpleError("short Energy");
                }
            }
            else
            {
                if(KnightManager.Instance.GetCount() < 12)			// 최대 12명의 캐릭을 보유.
                {
                    GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, Localization.Get("addMember"), script_ui.UIOn_BuyCha);
                }
                else
                {
                    GameManager.Instance.SimpleError("short Energy");
                }

               ResetLookPos();
            }
            return;
		}

		// Selecting with working=true keeps the current target, so ActiveObj can point the
		// character at the action point. actionStart makes the arrival start the work. A new
		// worker takes the object and its tool.
		SelectMainKnight(actionPlayer, working);
		CinemaOn(true);
		changeCha = false;
		actionStart = true;
		worker.StartWorkingKnight(actionPlayer, pBuildData, working);
		ActiveObj(actionPoint2, true);
		
		if(working == false)
		{
			script_actionPoint.SendDetachObject();
			worker.PickWorkTool(actionPlayer.body, pBuildData.m_Assset._toolName);
		}
		
		script_cam.SetPosY_Direct(2f);		// SkyTree를 보여주기 위해서 캐릭터의 위치에서 시선을 조정함
	}
    
    /// <summary>
    /// Builds the completion request. Types 1 and 3 cost the required energy and one point and roll
    /// item rewards. Type 6 restores energy up to 100, limited by the points left; example: energy
    /// 70 and 50 points → min(30, 50) = 30, so energy 100 and 20 points left. Other types finish
    /// without a request.
    /// </summary>
    public void ValidActionComplete()
    {
		CUserRewardPacket _packet = new CUserRewardPacket();
		_packet.reqType = (int)eMailArriveType.BUILD_ACTION;
		_packet.isSave = true;
		_packet.showUI = true;
		_packet.paramStr = "" + pBuildData.m_Data.m_code;
		_packet.resultStr1 = "" + mainKnightPlayer.code;
		_packet.resultStr2 = "" + GameManager.Instance.GetTutorialIndex();
		_packet.resultStr3 = string.Empty;

		int changeActionEnergy = (int)mainKnightPlayer.actionEnergy;
		int buildPoint = pBuildData.GetPoint();
		switch(pBuildData.m_Assset._buildType)
		{
			case 1:
			case 3:
				changeActionEnergy -= pBuildData.m_Assset._requireEnergy;
				buildPoint -= 1;
				DordeRex.Singleton<LifeItemManager>.Instance.RewardItem_House(pBuildData, out _packet.rewardList, 0);
				break;
				
			case 6:
				int energyTemp = 100 - mainKnightPlayer.GetActionEnergy();
				int point = pBuildData.GetPoint();
				int minValue = Mathf.Min(energyTemp, point);
				changeActionEnergy += minValue;
				buildPoint -= minValue;
				if(GameManager.Instance.GetTutorialIndex() == 24)		GameManager.Instance.CompleteTutorialIndex();
				break;
				
			default:
				StartCoroutine(ValidActionComplete_Finish(false));
				return;
		}
		
		// Energy is kept within 0..100 and points at 0 or above. Offline, these values replace the
		// tutorial index in the result strings so that the local save can apply them.
		if(changeActionEnergy < 0)			changeActionEnergy = 0;
		else if(changeActionEnergy > 100)	changeActionEnergy = 100;
		if(buildPoint < 0)				buildPoint = 0;
		
		if(DordeRex.Singleton<NetManager>.Instance.IsNetworkPlay() == false)
		{
			// 로컬 DB 처리 
			_packet.resultStr2 = "" + changeActionEnergy;
			_packet.resultStr3 = "" + buildPoint;
		}

		DordeRex.Singleton<RewardManager>.Instance.SetCallbackAction(ValidActionComplete_CB);
		// The same callback is given for both outcomes, so the finish sequence runs whether or not
		// the request succeeds.
		DordeRex.Singleton<RewardManager>.Instance.Create(_packet, ValidActionComplete_CB, ValidActionComplete_CB);
		
		script_ui.ShowNextWork(false);
    }
	
    private void ValidActionComplete_CB()
    {
		StartCoroutine(ValidActionComplete_Finish(true));
    }
    
    /// <summary>
    /// Clears camera height, auto action and tool. With items, the character faces forward, steps
    /// forward if it stands below z=-2, and plays the wake or get-item animation for 1.6 s. Then
    /// the point is released and a line speech_actionComplete&lt;buildID×10 + 1..5&gt; plays;
    /// building 3 gives keys 31–35. Building 7 instead queues the sleep motion.
    /// </summary>
    private IEnumerator ValidActionComplete_Finish(bool _getItem)
    {
    	script_cam.SetPosY_Direct(0f);	// 카메라의 시선을 원위치
    	script_mainAI.SetAutoAction(false);
		GetComponent<KnightWorkControl>().PickWorkToolOff(mainCha);
    	if(_getItem == true)
    	{
			targetRot = Quaternion.identity;
			if(targetPos.z < -2f)
			{
				targetPos += (Vector3.forward * 1.5f);
			}
            if (buildID == 7)
            {
                mainAnim.Play("sleep_wake");
            }
            else
            {
                int rndGet = Random.Range(0, 2);
                if (rndGet == 0)
                    mainAnim.Play("getItem");
                else
                    mainAnim.Play("getItem2");
                SetLookWeight(1);

                script_mainAI.SetLookObj(myTransform.GetChild(0));
                script_mainAI.EmotionAction(eEmotionKind.smile, 5f);
            }
			yield return new WaitForSeconds(1.6f);
		}
        
		Transform pActPoint = actionPoint.Find(pBuildData.m_Assset._pointName);
		ActiveObj(pActPoint, false);
		CinemaOn(false);
		script_mainAI.SetLookObj(null);
		int rndValue = Random.Range(1, 6);
		string tempkey = Localization.Get("speech_actionComplete" + (buildID*10 + rndValue));
        if (buildID == 7)
        {
            script_mainAI.EmotionAction(eEmotionKind.tired, 5f);
            RndMotionReady((int)eMotion.SLEEP);
        }
        else
        {
            script_mainAI.ResetEmotion();
            StartCoroutine(SpeechOn(script_mainAI, tempkey, string.Empty, true, eEmotionKind.noface));
        }
		RefreshNameCard();

		script_ui.RefreshBuildIconPoint_Index(buildID-1);
		RefreshCharacterSlot_Index(mainKnightPlayer);
		
		// A pending daily mission UI only opens after the hidden UI comes back.
		while (script_ui.IsUiOff())
		{
			yield return null;
		}
		
        if (DordeRex.Singleton<UI_Control>.Instance.IsExistWaitUI(eGUISetID.DailyMission))
        {
            DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.DailyMission);
        }
	}
	
	/// <summary>
	/// Releases the action point and cover without any reward and refreshes the name card and slot.
	/// </summary>
	public void ValidActionCancel()
	{
		Transform pActPoint = actionPoint.Find(pBuildData.m_Assset._pointName);
		ActiveObj(pActPoint, false);
		CinemaOn(false);
		script_mainAI.SetLookObj(null);
		
		RefreshNameCard();
		RefreshCharacterSlot_Index(mainKnightPlayer);
	}

	/// <summary>
	/// If the dispatched knight is the main one, the first knight not flagged as on a raid becomes
	/// main. The dispatched body is then destroyed and its tool removed.
	/// </summary>
	public void DispatchStart(KnightPlayer _knightPlayer)
	{
        if (_knightPlayer == KnightManager.Instance.GetMainKnight())
        {
            int length = KnightManager.Instance.GetCount();
            for (int ii = 0; ii < length; ii++)
            {
                KnightPlayer player = KnightManager.Instance.ltKnightPlayer[ii];
                if (player.GetEnterRaid() == false)
                {
                    KnightManager.Instance.SetMainKnight(player);
                    break;
                }
            }
        }

		script_ui.DispatchStart(_knightPlayer);
		if(_knightPlayer.body != null)
		{
			_knightPlayer.body.GetComponent<Cha_AI_House>().DestroyChaAll();
			GetComponent<KnightWorkControl>().PickWorkToolOff(_knightPlayer.body);
		}
	}
	
	/// <summary>
	/// Clears and saves the expedition time. Every returning knight loses its raid flag, is saved,
	/// and is rebuilt with its pet if it has no body.
	/// </summary>
	public void DispatchFinish()
	{
		DordeRex.Singleton<GuildManager>.Instance.GetData().SetExploreTime(0L);
		DordeRex.Singleton<GuildManager>.Instance.SaveGameData(1);
		
		int size = KnightManager.Instance.GetCount();
		for(int ii = 0 ; ii < size ; ii++)
		{
			KnightPlayer knightPlayer = KnightManager.Instance.ltKnightPlayer[ii];
			if(knightPlayer.GetEnterRaid() == true)
			{
				knightPlayer.SetEnterRaid(false);
				script_ui.DispatchFinish(knightPlayer);
				DordeRex.Singleton<KnightManager>.Instance.Save_KnightData(1, (int)knightPlayer.code);
				if(knightPlayer.body == null)
				{
            		LoadKnight(-1, knightPlayer, false, true, Vector3.zero, 0);
					LoadPet(knightPlayer);
				}
			}
		}
		
		GameManager.Instance.SetPush(19, System.DateTime.Now, string.Empty);
	}

	public void EfOn_Upgrade(Vector3 _pos)
	{
		pt_shine.position = _pos;
		pt_shine.particleEmitter.Emit();
		ef_upgrade.position = _pos;
		
		ef_upgrade.gameObject.SetActive(true);
		pt_gather.position = _pos;
		pt_gather.particleSystem.Play();
	}
	
	/// <summary>
	/// Steps the main weapon level by ±10, clamped to 1..59; example: 55 + 10 = 65 → 59. The weapon
	/// model and slot are then refreshed.
	/// </summary>
	public int CheatWeaponLevel(bool _plus)
	{
		KnightPlayer knightPlayer = mainKnightPlayer;
		int weaponLv = knightPlayer.weaponLevel;
		int newValue = 0;
		if(_plus)
		{
			newValue = weaponLv + 10;
		}
		else
		{
			newValue = weaponLv - 10;
		}
		newValue = Mathf.Clamp(newValue, 1, 59);
		knightPlayer.ChangeWeaponLevel(newValue, 9999);
    	CharacterManager.Instance.SetWeapon(knightPlayer, null);
    	RefreshCharacterSlot_Index(knightPlayer);
    	return newValue;
	}

	public void RefreshNameCard()
	{
		script_ui.RefreshNameCard(mainKnightPlayer);
	}

	private void MoveModeOn(bool _on)
    {
        mainAnim.SetBool("move_mode", _on);
    }

    /// <summary>
    /// Activating aims the character at the object's position and rotation, takes its animation and
    /// arrival radius, and fixes the camera on it. Clearing eventActionIndex keeps arrival from
    /// being treated as a treasure pickup. Deactivating returns to camera-follow and frees the
    /// object.
    /// </summary>
    public void ActiveObj(Transform _targetObj, bool _on)
    {
        Obj_Inhouse obj = _targetObj.GetComponent<Obj_Inhouse>();

        eventActionIndex = -1;

        if (_on)
        {
            targetAni = obj.aniName;

			targetObj = _targetObj;

            targetRot = targetObj.rotation;
            targetPos = targetObj.position;
			targetPos.y = 0f;		// camera가 casthit.transform.position을 보기 때문에 위에서 봄.
            viewDummy.position = targetObj.position;
            script_mainAI.SetLookObj(viewDummy);

            script_cam.FixCam(targetObj, 0f, 1f, 0f, false);

			activeObjDistance = obj.activeDistance;
        }
        else
        {
            DisactiveObj();
            obj.SetInteracted(null);
        }
    }
    

	public bool IsStoryOn()
	{
		return storyOn;
	}
	
	/// <summary>
	/// Returns to free movement: the character heads for the camera's x on the axis, any object
	/// state is cleared and all UI is closed. During a story the camera fix and cover are left to
	/// the story.
	/// </summary>
	private void DisactiveObj()
    {
        gotoX = script_cam.dx;
        targetAni = string.Empty;
        targetPos = Vector3.right * gotoX;
        objImpact = false;
		DordeRex.Singleton<UI_Control>.Instance.CloseAllUI();
        script_mainAI.SetLookObj(null);

        targetObj = null;
        MoveModeOn(true);
        
		if(storyOn == false)
		{
			script_cam.FixCam(null, 0f, 0f, 0f, false);
	        CinemaOn(false);
		}
		
		gotoX = targetPos.x;
    }
	
	#endregion Action

	#region select Knight and Move

	/// <summary>
	/// A knight without a body is replaced by the first knight that has one; if none has a body,
	/// nothing changes. Reselecting the current body does nothing. The previous main resumes AI and
	/// the new one loses it, and speed is 10 in a story or 4 otherwise. Unless it is joining
	/// ongoing work, the knight walks to the camera's x and changeCha makes its arrival run the
	/// follow-up.
	/// </summary>
	public void SelectMainKnight(KnightPlayer _knightPlayer, bool _working)
	{
		if(_knightPlayer == null)
		{
			return;
		}
		
		if(_knightPlayer.body == null)
		{
			int size = KnightManager.Instance.GetCount();
			for(int ii = 0 ; ii < size ; ii++)
			{
				KnightPlayer player = KnightManager.Instance.ltKnightPlayer[ii];
				if(player.body != null)
				{
					_knightPlayer = player;
					break;
				}
			}
			
			if(_knightPlayer.body == null)	// work / assart / extension에서 body가 없을때
			{
				return;
			}
		}
		
		if(_knightPlayer.body == mainCha)		return;		// 동일 캐릭 무시 
		
		if(rideOn)
		{
			RideOn(mainCha, false, null);
		}
		
        script_cam.SetPosY_Direct(0f);      // SkyTree를 보여주기 위해서 캐릭터의 위치에서 시선을 조정함

		if(DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.KnightInfo))
		{
			DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.KnightInfo);
		}
		
		if(mainKnightPlayer != null  &&  mainKnightPlayer.body != null)
		{
			mainKnightPlayer.body.GetComponent<Cha_AI_House>().SetAIOn(true);
		}
        ResetLookPos();
        
		KnightManager.Instance.SetMainKnight(_knightPlayer);
		mainKnightPlayer = _knightPlayer;
		KnightManager.Instance.selectPlayer = mainKnightPlayer;
		mainCha = _knightPlayer.body;
		mainAnim = mainCha.GetComponent<Animator>();
		if(storyOn)
		{
			speedFactor = 10f;
		}
		else
		{
			speedFactor = 4f;
		}
		script_mainAI = mainCha.GetComponent<Cha_AI_House>();
		script_mainAI.SetAIFirstTime(false);
		mainChaPos = mainCha.position;
		script_mainAI.SetAIOn(false);


		RefreshNameCard();
		RefreshCharacterSlot_Index(_knightPlayer);
		
		if(_working == false)
		{
			script_mainAI.SetLookWeight(1);
			DisactiveObj();
			gotoX = script_cam.dx;
			targetPos = Vector3.right * gotoX;
			MoveModeOn(true);
			
			SpeechOff();
			changeCha = true;
			GetComponent<KnightWorkControl>().PickWorkToolOff(mainCha);
		}
	}

    /// <summary>
    /// Sends the character to a given x; outside a story the speed returns to normal following.
    /// </summary>
    public void MoveDirect(float _posX)
    {
    	gotoX = _posX;
        targetPos = gotoX * Vector3.right;
        if(storyOn == false)
        {
        	speedFactor = 1.5f;
        }
    }

    /// <summary>
    /// Outside battle-ready, the main character's gaze follows the view dummy. In battle-ready, or
    /// with no main AI, the up-to-three team members follow it. Turning off passes null, and the
    /// dummy is hidden with its particles cleared.
    /// </summary>
    private void LookAtModeOn(bool _on)
    {
        lookAtMode = _on;

        Transform dummy = null;
		if (lookAtMode)
        {
            dummy = viewDummy;
        }

        if(script_ui.IsBattleReady() == false && script_mainAI != null)
        {
            script_mainAI.SetLookObj(dummy);
        }
        else
        {
            for(int ii = 0 ; ii < 3 ; ii++)
            {
                KnightPlayer knightPlayer = KnightManager.Instance.GetGameTeamPlayer(ii);
                if(knightPlayer != null && knightPlayer.body != null)
                {
                    knightPlayer.body.GetComponent<Cha_AI_House>().SetLookObj(dummy);
                }
            }
        }

        viewDummy.gameObject.SetActive(lookAtMode);
        viewDummy.GetComponent<ParticleEmitter>().ClearParticles();
    }

	/// <summary>
	/// Passing false reselects the saved main knight, which does nothing if it is already steered,
	/// and leaves look-at mode. Passing true dismounts unless the knight is in the game team, hands
	/// the body back to its AI and clears mainCha, so Update only repositions myTransform.
	/// </summary>
	public void ReleaseMainCha(bool _release)
	{
		if(_release == false)
		{
			SelectMainKnight(KnightManager.Instance.GetMainKnight(), false);
			if(storyOn)
			{
				speedFactor = 1.5f;
			}
			LookAtModeOn(false);
		}
		else
		{
			if(mainCha != null)
			{
				if (rideOn == true && mainKnightPlayer.IsGameTeam() == -1)
				{
					RideOn(mainCha, false, null);
				}
	
				mainCha.GetComponent<Cha_AI_House>().SetAIOn(true);
				mainCha = null;
			}
		}
	}
	
	#endregion select Knight and Move
}
