/*
 * Runs one stage battle on a round, rotating world. Each ally, and in arena and pvp modes each
 * enemy, gets a stageCharacter slot in the shared cha list: allies take indices 0..allyChaCount-1
 * and enemies follow. Awake finds scene services by tag, and Start picks the roster for the game
 * mode and builds the slots. ControlStart plays the intro and then enables control. Each Update
 * moves every slot toward its target; ReTargetting feeds targets and run speed, and BulletShoot
 * and BulletShootImpact turn animation calls into bullets and damage. BulletHit, Dead and
 * TagCharacter handle losses until StageClear or StageFail start FinishStage, with shared flags
 * such as autoOn, speedBoost, ultimateSkill_ing_ally and stageFinish gating one another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using TalvoLio;
using DordeRex;
using GameAsset;

public class Cha_Control : MonoBehaviour
{
	/// <summary>
	/// Size of each fog-effect pool; cur_stepFog and cur_dissolveFog wrap modulo this, so a sixth
	/// request reuses the oldest instance.
	/// </summary>
	private const int MAXFOG = 5;
	/// <summary>
	/// Upper bound on the run speed passed to RunControl. Some modes raise it (15 or 30),
	/// StageClear scales it by 1.5 in mode 7, and TutorialStart sets it to 0 and then to 10.
	/// </summary>
	float 				MAXSPEED = 10;
	/// <summary>
	/// Half-width of the lane: body x positions and evade targets are clamped to [-sideLimit,
	/// sideLimit]. Mode 20 widens it to 12, and mode 7 passes it to Input_Transport.
	/// </summary>
	int 				sideLimit = 9;

	/// <summary>
	/// All battle slots. Allies are appended first and enemies after them; Revive_CB and
	/// TagCharacter rebuild slots in place, so an index stays tied to its lane for the whole stage.
	/// </summary>
	private List<stageCharacter>		cha = new List<stageCharacter>();
	/// <summary>
	/// Z target for the main ally while it is not fixed in place. It is left at 0 except in mode 1,
	/// where it is -4.
	/// </summary>
	private int			mainPosZ;

	private Transform	myTransform;

	public Transform	childCollider_og;
	private Transform	helper;
	public Transform	ef_guard;
	public ParticleEmitter pt_guard;
	public ParticleEmitter pt_hit_melee;
	public ParticleSystem pt_hit_range;
	public ParticleSystem pt_hit_magic;
	public ParticleSystem pt_heal;
	public ParticleEmitter pt_blood;
	public Transform	ef_burstMode;
	public Transform	ef_criticalFog;
	public Transform	ef_stepFog;
	public Transform	ef_fog_dissolve;
	public Transform	ef_gather;
	public Transform	pt_burst;
	public Transform	aim;
	public Transform	pt_shell;
	public Transform	pt_step;
	private Transform	targetObj;

	/// <summary>
	/// Gates the input setters (SetInput_*, SetMainAllyPosX, SetAimPos). ControlStart sets it after
	/// the intro, and FinishStage clears it.
	/// </summary>
	private bool		controlEnable;
	/// <summary>
	/// True when the whole roster takes part (TotalKnightPlayer or EnemyKnightPlayer); Dead then
	/// refills a fallen slot from the first unused KnightPlayer.
	/// </summary>
	private bool		totalBattle;
	private bool		burstOn;
	/// <summary>
	/// Slot the other allies arrange around in MoveAlly. It changes through ChangeMainIndex when
	/// that ally dies and through ChangeMainPlayer during Dash.
	/// </summary>
	private int			mainAllyIndex;
	private int			mainEnemyIndex;

	/// <summary>
	/// Index of the ally that last cast an ultimate. Because UltimateSkillNext searches from this
	/// value + 1, the starting -1 makes slot 0 the first candidate.
	/// </summary>
	private int 		allyIndex_ultimateSkill = -1;

	/// <summary>
	/// Ring cursors into the fog pools below; each use advances one slot modulo MAXFOG.
	/// </summary>
	private int			cur_dissolveFog;
	private int			cur_stepFog;
	private int			cur_footStep;
	private Transform[]	c_ef_fog_dissolve = new Transform[MAXFOG];
	private Transform[]	c_ef_fog_step = new Transform[MAXFOG];

	private float		runSpeed;

	/// <summary>
	/// Sound-effect volume. Ally audio plays at half of it and enemy audio at 0.15 of it
	/// (SetVolume, SetCharacter, SummonCha).
	/// </summary>
	private float		volume = 1f;
	private float		voiceVolume = 1f;

	/// <summary>
	/// Default camera pose that ResetCam returns to. SetCameraPos and the tutorial branch of
	/// BossShow replace it.
	/// </summary>
	private Vector3		originCamPos = new Vector3(0,25f,-12);
	private Vector3		originCamTargetPos = new Vector3(0,0,11);

	/// <summary>
	/// Roster chosen by SetStageModeStart. Revive_CB rebuilds cha[i] from allyTeamPlayers[i], so
	/// its order is read by index after the first build.
	/// </summary>
	private List<KnightPlayer> allyTeamPlayers = new List<KnightPlayer>();
	private List<KnightPlayer> enemyTeamPlayers = new List<KnightPlayer>();

	public Transform	shadow;
	private Vector3		lockOnPos;

	/// <summary>
	/// Number of ally slots actually present in cha. allyChaCount_total is the roster size, and
	/// only the total decides when every ally is down.
	/// </summary>
	private int			allyChaCount;
	private int			enemyChaCount;
	private int			enemyIndex_ultimateSkill;

	/// <summary>
	/// Extra multiplier on every bullet's damage in BulletShootImpact. It stays 1 until
	/// ItemBoostAttack raises it.
	/// </summary>
	private float		itemBoostAttack = 1f;
	/// <summary>
	/// Cached result of GetItemBoostFactor. While it still equals 1 the allies are rescanned on
	/// each call.
	/// </summary>
	private float		itemBoostFactor = 1f;

	// local store
	private Camera_Main		script_cam;
	private Respawn			script_spawn;
	private UI_ingame		script_ui;
	private Sound_manager	script_sound;
	private	Cha_Magic 		script_magic;
	private EffectManager	script_ef;
	
	private Transform		spawn;
	/// <summary>
	/// Set once the stage is decided. Update, ResetCam, the retargeting methods and most hit paths
	/// stop early while it is true; Revive_CB clears it again.
	/// </summary>
	private ObscuredBool 	stageFinish = false;
	/// <summary>
	/// Scale applied to the after_time bonus. It halves after each use, so repeated ultimates add
	/// less time each time.
	/// </summary>
	private float			afterTimeCount = 1f;
	/// <summary>
	/// True while no key is held: allies move by themselves and the helper marker is hidden. False
	/// means manual steering through SetMainAllyPosX.
	/// </summary>
	private bool 			autoOn = true;
	private int 			allyChaCount_total;
	private int 			enemyChaCount_total;
	/// <summary>
	/// Z gap each manual-mode follower keeps behind the previous ally in MoveAlly. ChangeRunSpeed
	/// sets it to -7 during a speed boost and back to -3 afterwards.
	/// </summary>
	private int				rowZ = -3;

	/// <summary>
	/// Animator parameter hashes computed once in Awake, so per-frame SetFloat and SetInteger calls
	/// avoid string lookups.
	/// </summary>
	private int				hash_moveSpeed;
	private int				hash_shootMode;

	/// <summary>
	/// Chooses between mesh-clone shadows (SetShadowAlly) and simple blob shadows
	/// (SetShadowAllySimple).
	/// </summary>
	private bool			supportsStencil;

	public Material			shadowMaterial;

	private bool 			nightTime;

	private float			enemySpeed = 6;

	/// <summary>
	/// Aim point for allies' bullets. Forward*100 is the value used when there is no target
	/// collider.
	/// </summary>
	private Vector3			targetColliderPos = Vector3.forward*100;

	private KnightPlayer	friendPlayer;
	public Texture			nightToonTex;
	public Texture			dayLightToonTex;
	public Texture			ultimateToonTex;
	public Texture			ultimateTutorial;
	public Texture			exToonTex;
	public Texture			exToonTexAll;
	private Texture			defaultToonTex;

	private Transform		npc;
	private bool 			existPvpCha;

	public Transform		BGM;
	private bool 			bossAppear;
	private bool 			warning;

	public Transform		ef_bossDead;
	/// <summary>
	/// Height of the current target above the ground, less 3. BulletShoot writes it and
	/// GetTargetHight returns it.
	/// </summary>
	private float			targetHeight;
	
	private Collider		targetCollider;
	/// <summary>
	/// Nearest object from the last retarget. MoveAlly steers the main ally and autoMove followers
	/// to its x.
	/// </summary>
	private Transform		closestObj;

	private ChildColliders	script_bossCollider;

	public Transform		pt_getCoin;
	/// <summary>
	/// True during Dash, LongDash and ChangeRunSpeed boosts. It blocks SetAutoOn, Crash and
	/// ordinary damage, and ReTargetting stops changing the run speed while it is set.
	/// </summary>
	private bool 			speedBoost;
	/// <summary>
	/// Counts fallen allies; Dead compares it with allyChaCount_total, and Revive_CB resets it.
	/// </summary>
	private int 			deadAllyCount;
	private int 			deadEnemyCount;
	/// <summary>
	/// Set by the first TagCharacter. From then on MoveEnemy no longer caps enemy approach speed at
	/// 10.
	/// </summary>
	private bool 			tagOn;
	/// <summary>
	/// When true, ColliderOn forces ally colliders on and the first ChildColliderHit in manual mode
	/// runs EvadeTutorial once.
	/// </summary>
	private bool 			autoTutorial;

	/// <summary>
	/// True while any ally ultimate is running. It forces run speed 0, blocks some hits and
	/// retargeting casts, and stops ResetCam calls in several paths.
	/// </summary>
	private bool 			ultimateSkill_ing_ally;
	private bool 			ultimateSkill_ing_enemy;

	public Shader 			shader_clearToon;
	public Shader 			shader_normalToon;

	public Texture 			tex_clear;
	private Transform		rideTarget;
	private Transform		ridePet;

	/// <summary>
	/// Position written into this transform at the end of each Update. MoveAlly and the input
	/// setters update its x and z.
	/// </summary>
	private Vector3			myPos;

	/// <summary>
	/// X the main ally heads for. It comes from input in manual mode, from closestObj in auto mode,
	/// and from helper when an ultimate is auto-cast.
	/// </summary>
	private float			mainAllyPosX;
	private float			mainEnemyPosX;

	/// <summary>
	/// Shoot mode requested for every ally through SetShootMode: 1 while there is a target or while
	/// in manual mode, 0 when idle.
	/// </summary>
	private short 			shootModeIndex;

	public Transform 		pt_boom;

	private int 			gameMode;
	private Transform		boss;

	/// <summary>
	/// Sideways rotation from SetMainAllyPosX_Round. It offsets ally targets in MoveAlly and is
	/// also passed to the spawn rotation.
	/// </summary>
	private float			rotateY;

	/// <summary>
	/// Body position of the last ally moved in MoveAlly; GetLastChaPos returns it in manual mode.
	/// </summary>
	private Vector3			lastChaPos;

	#region INIT STAGE START
	void Awake()
	{
		// The scene manager is told the game scene has started before any lookups run.
		DordeRex.Singleton<SceneManager>.Instance.StartScene(TalvoLio.eSceneType.Game);

		myTransform = transform;

		hash_moveSpeed = Animator.StringToHash("Move_speed");
		hash_shootMode = Animator.StringToHash("shootMode");

		// Each of these tags must exist in the scene; otherwise FindWithTag returns null and the
		// next call throws.
		spawn = GameObject.FindWithTag("Respawn").transform;
		script_spawn = spawn.GetComponent<Respawn>();
		script_ui = GameObject.FindWithTag("ui").GetComponent<UI_ingame>();
		script_cam = Camera.main.GetComponent<Camera_Main>();
		script_sound = GameObject.FindWithTag("sound").GetComponent<Sound_manager>();

		Transform magic = GameObject.FindWithTag("magic").transform;
		script_magic = magic.GetComponent<Cha_Magic>();

		script_ef = GameObject.FindWithTag("ef").GetComponent<EffectManager>();

		// Parenting pt_boom to spawn makes the explosion move with the spawn transform.
		pt_boom.parent = spawn;

		// Both fog pools are created up front, parked at y 60 and inactive. FogOnStep and
		// FogOnRotDissolve later move and activate them in turn.
		for (int i=0; i<MAXFOG; ++i)
		{
			c_ef_fog_dissolve[i] = (Transform)Instantiate(ef_fog_dissolve, Vector3.up*60, Quaternion.identity);
			c_ef_fog_dissolve[i].gameObject.SetActive(false);

			c_ef_fog_step[i] = (Transform)Instantiate(ef_stepFog, Vector3.up*60, Quaternion.identity);
			c_ef_fog_step[i].gameObject.SetActive(false);
		}

		if (SystemInfo.supportsStencil > 0)
		{
			supportsStencil = true;
			Debug.Log("zzzzz supportsStencil : "+SystemInfo.supportsStencil);
		}
	}

	void Start()
	{
		// Stored volumes default to 0.5 when no value has been saved.
		volume = Crypto.GetPrefsFloat("volume_sfx", 0.5f);
		voiceVolume = Crypto.GetPrefsFloat("volume_voice", 0.5f);
		// nightTime is read before SetStageModeStart, which may force it to true for some modes.
		// It must be final before SetCharacter, which uses it to pick toon textures and the
		// night-vision bonus.
		nightTime = script_spawn.IsNightTime();

		gameMode = StageManager.Instance.m_gameMode;
		script_ui.SetGameMode(gameMode);
		SetStageModeStart();

		// The helper marker is created before ControlStart starts, because SetAutoOn calls MarkOn
		// and toggles it.
		helper = GameManager.Instance.ResourcesLoadGameObject("helper_circle");
		helper.parent = myTransform;
		helper.localPosition = new Vector3(0f, 0f, 0f);
		helper.gameObject.SetActive(false);

		StartCoroutine(ControlStart());
	}

	/// <summary>
	/// Fills one slot from a KnightPlayer: trigger collider, animator, job data, ultimate
	/// registration, pet, bullet pools, audio, toon textures and ability extras. cha[_chaIndex]
	/// must already hold a slot, because the pet and yell steps read and write it directly. The
	/// first build, Revive_CB and TagCharacter all pass that same slot object.
	/// </summary>
	private void SetCharacter(stageCharacter _stageCha, int _chaIndex, KnightPlayer _knightPlayer, bool _isEnemy)
	{
		_stageCha._childCollider = (Transform)Instantiate(childCollider_og);
		_stageCha._childCollider.GetComponent<ColliderTrigger>().SetIndex(_chaIndex);
		_stageCha._knightPlayer = _knightPlayer;
		_stageCha._knightPlayer.used = true;
		_stageCha._index = _chaIndex;
		_stageCha._isEnemy = _isEnemy;
		_stageCha._job = _knightPlayer.assetData._job;
		_stageCha._weaponLevel = _knightPlayer.weaponLevel;
		_stageCha._evadeCool = false;
		_stageCha._superArmor = false;
		_stageCha._ready = false;
		// First countdown before an automatic extra attack in MoveAlly or MoveEnemy; later
		// countdowns are 5 to 7 s.
		_stageCha._delay_skill = UnityEngine.Random.Range(3f, 5f);
		_stageCha._powerBoost_rage = 1f;

		// In mode 1, every ally except the lead follows targets by itself (autoMove), and manual
		// input does not steer it.
		if (_chaIndex != 0 && gameMode == 1)
		{
			_stageCha._autoMove = true;
		}

		// Six pooled normal bullets; BulletShoot cycles through them modulo 6.
		_stageCha._bulletTrans = new Transform[6];

		// Skill levels by index: 0 sets the normal bullet, 1 the ultimate grade, and 2 the burst
		// bullet, where 0 means the character has none.
		_stageCha._skill = new short[3];
		for (int i=0; i<3; ++i)
		{
			_stageCha._skill[i] = (short)_knightPlayer.GetSkillLevel(i);
		}

		_stageCha._body = _knightPlayer.body;

		_stageCha._body.GetComponent<Cha_Animator_Receiver>().Init(myTransform, _chaIndex);
		_stageCha._body.collider.isTrigger = true;
		_stageCha._anim = _stageCha._body.GetComponent<Animator>();

		string curKey = _knightPlayer.assetData._resName;
		RuntimeAnimatorController ani_man = Resources.Load<RuntimeAnimatorController>("animator/ani_stage_"+curKey);
		_stageCha._anim.runtimeAnimatorController = ani_man;

		// The animator stays off and the body is parked far below the world until SummonCha places
		// the character.
		_stageCha._anim.enabled = false;
		_stageCha._lookWeight = 1;

		_stageCha._body.position = new Vector3 (0, -300, -100);
		_stageCha._body.rotation = Quaternion.identity;
		_stageCha._d_hand_R = CharacterManager.Instance.GetTransformHandR(_stageCha._body);
		_stageCha._d_hand_L = CharacterManager.Instance.GetTransformHandL(_stageCha._body);
		_stageCha._d_spine = CharacterManager.Instance.GetTransformSpine(_stageCha._body);
		_stageCha._face = _knightPlayer.face;

		_stageCha._childCollider.position = _stageCha._body.position;

		// Radius of the first child sphere of the collider is 2 plus the magnetic ability; for
		// example, magnetic 3 gives 5.
		SphereCollider magneticRange = (SphereCollider)_stageCha._childCollider.GetChild(0).collider;
		float magnetic = _knightPlayer.GetAbilityValue(TalvoLio.eAbilityType.magnetic);
		Debug.Log("magnetic  "+magnetic);
		magneticRange.radius = 2+magnetic;

		//job settig
		if (CharacterManager.Instance.SetStageCharacterJobData(_knightPlayer, ref _stageCha) == true)
		{
			// When job data applies, the character's weapons come from the KnightPlayer. The first
			// child of each weapon is its muzzle: _d_fire[0] on the right, [1] on the left.
			_stageCha._weaponL = _knightPlayer.weapon_L;
			_stageCha._weaponR = _knightPlayer.weapon_R;

			if (_stageCha._weaponR != null && _stageCha._weaponR.childCount>0)
			{
				_stageCha._d_fire[0] = _stageCha._weaponR.GetChild(0);; 
			}
			if (_stageCha._weaponL != null && _stageCha._weaponL.childCount>0)
			{
				_stageCha._d_fire[1] = _stageCha._weaponL.GetChild(0);
			}

			// Ultimate bullet setup. Power = atk × ultimatePower × (1 + ultimate_boost%); for
			// example 100 × 3 × 1.2 = 360. It is computed before the night bonus below, so that
			// bonus does not reach the ultimate.
			bulletStat command = new bulletStat ();
			command._isEnemyBullet = _isEnemy;
			command._isPvpBullet = true;

			command._grade	= _stageCha._skill[1];
			command._chaIndex = (short)_chaIndex;
			command._attribute = (short)_knightPlayer.assetData._attribute;
			command._initPower = (int)((int)_stageCha._atkPower * (float)_stageCha._ultimatePower * (1f + _knightPlayer.GetAbilityValue(eAbilityType.ultimate_boost)*0.01f));
			command._camShake = true;
			script_magic.SetUltimateSkill(_chaIndex, curKey, command);
		}
		else
		{
			Debug.LogError("--Character SetJob Failed!");
		}
		//nightTime
		if (nightTime)
		{
			// Night vision raises attack by a percentage; for example atk 100 with ability 15
			// becomes 115. The normal and burst bullets below are built from this value.
			float ability0 = _knightPlayer.GetAbilityValue(eAbilityType.night_vision);
			_stageCha._atkPower = (ObscuredInt)((int)_stageCha._atkPower*(1+ability0*0.01f));
		}

		// Enemies move to layer 23 and lose the collider on their child collider, which is why
		// Rolling null-checks _childCollider.collider.
		if(_isEnemy)
		{
			_stageCha._body.gameObject.layer = 23;
			Destroy(_stageCha._childCollider.collider);
		}
		
		// pet setting
		Pet_Control controlPet = GameObject.FindWithTag("pet").GetComponent<Pet_Control>();
		// Pets are spawned only for knights that own one; the pet controller gets the slot index
		// and its side.
		HiEquipItemData item = _knightPlayer.GetMyPet();
		if (item != null)
		{
			GameObject obj = controlPet.LoadPet_Stage(item.assetEquip, _knightPlayer, _chaIndex, cha[_chaIndex]._isEnemy);
			_knightPlayer.SetPet(obj);
		}

		// bullet setting
		short lvSkill0 = _stageCha._skill[0];
		// Normal bullet level is clamped to 1..6 for the resource name; for example 0 loads level
		// 1 and 9 loads level 6.
		lvSkill0 = (short)Mathf.Clamp((int)lvSkill0, 1, 6);
		
		GameObject bulletRes = (GameObject)Resources.Load("Bullet/bullet_"+curKey+lvSkill0.ToString());
		bulletStat newBullet = new bulletStat();
		newBullet._isEnemyBullet = _isEnemy;
		newBullet._isPvpBullet = true;
		newBullet._grade = lvSkill0;
		newBullet._chaIndex = (short)_chaIndex;
		// Normal bullet power = atk × _powerBoost_normal, fixed when the bullets are built. Later
		// rage or item boosts are applied at impact.
		newBullet._initPower = (int)((int)_stageCha._atkPower * (float)_stageCha._powerBoost_normal);
		newBullet._attribute = (short)_knightPlayer.assetData._attribute;
		for (int i=0; i<6; ++i)
		{
			_stageCha._bulletTrans[i] = (Transform)Instantiate(bulletRes.transform, Vector3.up*60, Quaternion.identity);
			_stageCha._bulletTrans[i].GetComponent<Bullet_ally>().SetBullet(newBullet);
		}

		short lvSkill2 = _stageCha._skill[2];
		// The burst bullet exists only when skill 2 is above 0. Its power = atk × exPower × (1 +
		// skill_boost%).
		if (lvSkill2 > 0)
		{
			GameObject bulletEx = (GameObject)Resources.Load("Bullet/bullet_"+_knightPlayer.assetData._resName+"_burst"+lvSkill2.ToString());
			_stageCha._bulletEx = (Transform)Instantiate(bulletEx.transform, Vector3.up*60, Quaternion.identity);
			bulletStat newBulletEx = new bulletStat();
			newBulletEx._isEnemyBullet = _isEnemy;
			newBulletEx._isPvpBullet = true;
			newBulletEx._grade = lvSkill2;
			newBulletEx._chaIndex = (short)_chaIndex;
			newBulletEx._initPower = (int)((int)_stageCha._atkPower * (float)_stageCha._exPower * (1+_knightPlayer.GetAbilityValue(eAbilityType.skill_boost)*0.01f));
			newBulletEx._attribute = (short)_knightPlayer.assetData._attribute;
			newBulletEx._chaIndex = (short)_chaIndex;
			newBulletEx._status = (short)_knightPlayer.assetData._status;
			_stageCha._bulletEx.SendMessage("SetBullet", newBulletEx);
		}

		// Extra damage multiplier from weapon mastery = ability × weapon level × 0.001; for
		// example 10 × 5 gives 0.05, added in BulletShootImpact.
		_stageCha._weaponMasterPower = (ObscuredFloat)(_knightPlayer.GetAbilityValue(eAbilityType.weapon_master) * (int)_knightPlayer.weaponLevel * 0.001f);
		// Sideways reach for shots and for the look target: 3 plus any lockOn value. BulletShoot
		// and LookTarget clamp to ±this.
		_stageCha._sideRange = 3;

		short lockon = (short)_stageCha._knightPlayer.GetAbilityValue(eAbilityType.lockOn);
		if (lockon > 0)
		{
			_stageCha._sideRange += lockon;
		}

		_stageCha._ef_gather = (Transform)Instantiate(ef_gather, Vector3.one*600, Quaternion.identity);

		// A slot passed in by Revive_CB already owns its burst particle and keeps it. Fresh slots
		// (first build, TagCharacter) have none and get a new one.
		if (cha.Count <= _chaIndex)
		{
			_stageCha._pt_burst = (Transform)Instantiate(pt_burst);
		}
		else
		{
			if (cha[_chaIndex]._pt_burst == null)
			{
				_stageCha._pt_burst = (Transform)Instantiate(pt_burst);
			}
			else
			{
				_stageCha._pt_burst = cha[_chaIndex]._pt_burst;
			}
		}

		int jobIndex = _knightPlayer.GetJobIndex();

		script_ui.SetCharacter(_chaIndex, _knightPlayer, _stageCha._body, _isEnemy);

		// Shot sound source on the body. Volume follows SetVolume's ally ratio, and enemies are
		// turned down to 0.15 in SummonCha.
		_stageCha._body.gameObject.AddComponent<AudioSource>();
		_stageCha._audio = _stageCha._body.GetComponent<AudioSource>();
		_stageCha._audio.volume = volume*0.5f;
		_stageCha._audio.clip = (AudioClip)Resources.Load("soundEf/shoot_"+jobIndex);

		AudioClip[] voice = new AudioClip[2];
		voice[0] = (AudioClip)Resources.Load("soundEf/Shouts_"+jobIndex);
		voice[1] = (AudioClip)Resources.Load("soundEf/Shouts2_"+jobIndex);
		script_sound.SetVoice(_chaIndex, voice);

		// Shots before the next shout; Yell subtracts 0.2 per shot.
		cha[_chaIndex]._delay_yell = UnityEngine.Random.Range(0.4f, 4f);

		// Night stages put the night matcap on body, hair, face and weapons, but glasses keep the
		// daylight matcap. defaultToonTex records which texture Recover and ColorChange restore.
		if (nightTime)
		{
			//toon tex
			defaultToonTex = nightToonTex;
			_knightPlayer.body.GetChild(1).renderer.material.SetTexture("_MatCap", defaultToonTex);
			_knightPlayer.hair.renderer.material.SetTexture("_MatCap", defaultToonTex);
			_knightPlayer.face.GetChild(0).renderer.material.SetTexture("_MatCap", defaultToonTex);
			if (_knightPlayer.glass != null)
			{
				if (_knightPlayer.glass.renderer != null)
				{
					_knightPlayer.glass.renderer.material.SetTexture("_MatCap", dayLightToonTex);
				}
				else
				{
					for (int i=0; i<_knightPlayer.glass.childCount; ++i)
					{
						if (_knightPlayer.glass.GetChild(i).renderer != null)
						{
							_knightPlayer.glass.GetChild(i).renderer.material.SetTexture("_MatCap", dayLightToonTex);
						}
						
					}
				}
			}
			if (_knightPlayer.weapon_L != null)
			{
				_knightPlayer.weapon_L.renderer.material.SetTexture("_MatCap", defaultToonTex);
			}
			if (_knightPlayer.weapon_R != null)
			{
				_knightPlayer.weapon_R.renderer.material.SetTexture("_MatCap", defaultToonTex);
			}
		}
		else
		{
			defaultToonTex = dayLightToonTex;
		}

		// Ability Init
		switch (_knightPlayer.myAbility._type)
		{
		// One shield charge that follows the body; BulletHit spends it to cancel a hit, and
		// BossShow refills it.
		case (int)eAbilityType.creatShield :
			_stageCha._shieldCount = 1;
			_stageCha._extraEf = GameManager.Instance.ResourcesLoadGameObject("Bullet/ex_shield");
			_stageCha._extraEf.GetComponent<FollowTargetPos>().target = _stageCha._body;
			break;
		// Decoy effect parented to spawn and kept hidden; Rolling shows it and starts its child-1
		// emitter on each evade.
		case (int)eAbilityType.evade_ego :	//30004
			_stageCha._extraEf = GameManager.Instance.ResourcesLoadGameObject("Bullet/ex_log");
			_stageCha._extraEf.parent = spawn;
			_stageCha._extraBulletStat = new bulletStat();
			_stageCha._extraBulletStat._isEnemyBullet = _isEnemy;
			_stageCha._extraBulletStat._isPvpBullet = true;
			_stageCha._extraBulletStat._grade = lvSkill0;
			_stageCha._extraBulletStat._chaIndex = (short)_chaIndex;
			_stageCha._extraBulletStat._initPower = (int)_stageCha._atkPower*2;
			_stageCha._extraBulletStat._attribute = (short)_knightPlayer.assetData._attribute;
			_stageCha._extraEf.GetChild(1).SendMessage("SetBullet", _stageCha._extraBulletStat);
			_stageCha._extraEf.gameObject.SetActive(false);
			break;
		// No SetBullet here: BulletShootImpact reads _additionalAtk and splashes this stat with a
		// 1-in-30 chance per hit.
		case (int)eAbilityType.hit_lightning :
			_stageCha._additionalAtk = true;
			_stageCha._extraEf = GameManager.Instance.ResourcesLoadGameObject("Bullet/ex_lightning");
			_stageCha._extraBulletStat = new bulletStat();
			_stageCha._extraBulletStat._isEnemyBullet = _isEnemy;
			_stageCha._extraBulletStat._isPvpBullet = true;
			_stageCha._extraBulletStat._grade = lvSkill0;
			_stageCha._extraBulletStat._chaIndex = (short)_chaIndex;
			_stageCha._extraBulletStat._initPower = (int)_stageCha._atkPower*2;
			break;
		// The stream, fire pillar, freeze and pet_master effects are launched by BulletShoot on
		// every 25th shot.
		case (int)eAbilityType.stream :
			_stageCha._extraEf = GameManager.Instance.ResourcesLoadGameObject("Bullet/ex_stream");
			_stageCha._extraBulletStat = new bulletStat();
			_stageCha._extraBulletStat._isEnemyBullet = _isEnemy;
			_stageCha._extraBulletStat._isPvpBullet = true;
			_stageCha._extraBulletStat._grade = lvSkill0;
			_stageCha._extraBulletStat._chaIndex = (short)_chaIndex;
			_stageCha._extraBulletStat._initPower = (int)(_stageCha._atkPower*5);
			_stageCha._extraBulletStat._attribute = (short)_knightPlayer.assetData._attribute;
			_stageCha._extraEf.SendMessage("SetBullet", _stageCha._extraBulletStat);
			break;
		case (int)eAbilityType.fire_pillar :
			_stageCha._extraEf = GameManager.Instance.ResourcesLoadGameObject("Bullet/ex_firePillar");
			_stageCha._extraBulletStat = new bulletStat();
			_stageCha._extraBulletStat._isEnemyBullet = _isEnemy;
			_stageCha._extraBulletStat._isPvpBullet = true;
			_stageCha._extraBulletStat._grade = lvSkill0;
			_stageCha._extraBulletStat._chaIndex = (short)_chaIndex;
			_stageCha._extraBulletStat._initPower = (int)(_stageCha._atkPower*5);
			_stageCha._extraBulletStat._attribute = (short)_knightPlayer.assetData._attribute;
			_stageCha._extraEf.SendMessage("SetBullet", _stageCha._extraBulletStat);
			break;
		case (int)eAbilityType.freeze :
			_stageCha._extraEf = GameManager.Instance.ResourcesLoadGameObject("Bullet/ex_iceCrystal");
			_stageCha._extraBulletStat = new bulletStat();
			_stageCha._extraBulletStat._isEnemyBullet = _isEnemy;
			_stageCha._extraBulletStat._isPvpBullet = true;
			_stageCha._extraBulletStat._grade = lvSkill0;
			_stageCha._extraBulletStat._chaIndex = (short)_chaIndex;
			_stageCha._extraBulletStat._initPower = (int)(_stageCha._atkPower);
			_stageCha._extraBulletStat._attribute = (short)_knightPlayer.assetData._attribute;
			_stageCha._extraBulletStat._status = 3;
			_stageCha._extraEf.SendMessage("SetBullet", _stageCha._extraBulletStat);
			break;
		case (int)eAbilityType.pet_master :
			_stageCha._extraEf = GameManager.Instance.ResourcesLoadGameObject("Bullet/ex_eagle");
			_stageCha._extraBulletStat = new bulletStat();
			_stageCha._extraBulletStat._isEnemyBullet = _isEnemy;
			_stageCha._extraBulletStat._isPvpBullet = true;
			_stageCha._extraBulletStat._grade = lvSkill0;
			_stageCha._extraBulletStat._chaIndex = (short)_chaIndex;
			_stageCha._extraBulletStat._initPower = (int)_stageCha._atkPower*10;
			_stageCha._extraBulletStat._attribute = (short)_knightPlayer.assetData._attribute;
			_stageCha._extraEf.SendMessage("SetBullet", _stageCha._extraBulletStat);
			break;
		default :
			break;
		}
	}

	/// <summary>
	/// Updates every existing slot: allies at half volume and enemies at 0.15; for example 0.8
	/// gives 0.4 and 0.12. Slots built later take the stored value in SetCharacter and SummonCha.
	/// </summary>
	public void SetVolume(float _value)
	{
		volume = _value;
		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._audio != null)
			{
				cha[i]._audio.volume = volume*0.5f;
			}
		}
		
		int max = allyChaCount+enemyChaCount;
		for (int i=allyChaCount; i<max; ++i)
		{
			if (cha[i]._audio != null)
			{
				cha[i]._audio.volume = volume*0.15f;
			}
		}
	}

	/// <summary>
	/// Only stored; nothing shown reads voiceVolume.
	/// </summary>
	public void SetVoiceVolume(float _value)
	{
		voiceVolume = _value;
	}

	/// <summary>
	/// Enemy shadows are free-standing; MoveEnemy places and tilts them each frame.
	/// </summary>
	private void SetShadowEnemy(stageCharacter _stageCha)
	{
		Transform shadowEnemy = (Transform)Instantiate(shadow, Vector3.forward*-100, Quaternion.identity);
		_stageCha._shadow = shadowEnemy;
	}

	/// <summary>
	/// Blob shadow parented to the body, so it moves with the body without per-frame work.
	/// </summary>
	private void SetShadowAllySimple(stageCharacter _stageCha)
	{
		Transform shadow = (Transform)Instantiate(this.shadow);
		shadow.parent = _stageCha._body;
		shadow.localPosition = Vector3.up*0.15f;
		shadow.rotation = Quaternion.identity;
		_stageCha._shadow = shadow;
	}

	/// <summary>
	/// Waits one frame and then clones the body mesh (child 1) and hair with shadowMaterial for
	/// stencil shadows. The hair clone is parented to the hair.
	/// </summary>
	private IEnumerator SetShadowAlly(stageCharacter _stageCha)
	{
		yield return null;
		//body shadow
		Transform shadowMesh = (Transform)Instantiate(_stageCha._body.GetChild(1));
		shadowMesh.renderer.sharedMaterial = shadowMaterial;
		_stageCha._shadow = shadowMesh;
		//head shadow
		Transform hair = _stageCha._knightPlayer.hair;
		Transform shadowMesh_head = (Transform)Instantiate(hair);
		shadowMesh_head.parent = hair;
		shadowMesh_head.localPosition = Vector3.zero;
		shadowMesh_head.localRotation = Quaternion.identity;
		shadowMesh_head.renderer.sharedMaterial = shadowMaterial;

		_stageCha._shadow.gameObject.name = "shadow_"+_stageCha._body.name;
	}

	/// <summary>
	/// Changes only where ResetCam returns the camera, not where it is now.
	/// </summary>
	public void SetCameraPos(Vector3 _pos, Vector3 _targetPos)
	{
		originCamPos = _pos;
		originCamTargetPos = _targetPos;
	}

	/// <summary>
	/// For the current game mode, chooses input component, speed and camera limits and the ally
	/// roster, plus enemies for modes 10 and 19. It then builds a cha slot per roster member and
	/// starts SummonCha for each. It runs from Start, before the intro in ControlStart.
	/// </summary>
	private void SetStageModeStart()
	{
		//STAGE MGR =====
		AssetStageData assetStage = StageManager.Instance.m_selectStageAsset;
		// run Control
		float delay = 0;
		// Wait before each summoned ally draws its weapon. The tutorial modes and mode 13 change
		// it.
		float summonDelay = 1.5f;

		switch (gameMode)
		{
			// The selected friend is added even when null, and the build loop below skips null
			// entries.
			case 1 :
				nightTime = true;
				MAXSPEED = 15;
				KnightPlayer _mainPlayer = KnightManager.Instance.GetMainKnight();
				CharacterManager.Instance.SetCharacterFromDetail(-1, 0, _mainPlayer);
				allyTeamPlayers.Add(_mainPlayer);
				
				KnightPlayer _player1 = FriendManager.Instance.GetSelectFriendPlayer();
				if (_player1 != null)
				{
					CharacterManager.Instance.SetCharacterFromDetail(-1, 0, _player1);
				}
				allyTeamPlayers.Add(_player1);

				gameObject.AddComponent<Input_Explore>();
				mainPosZ = -4;
				break;
			// One knight per job listed on the stage asset; jobs the player lacks are skipped.
			case 8 :	//raid
				nightTime = true;
				int[] jobs = new int[3] {assetStage._jobType1, assetStage._jobType2, assetStage._jobType3};
				for (int i=0; i<3; ++i)
				{
					KnightPlayer playerRaid = KnightManager.Instance.FindJob((short)jobs[i]);
					if (playerRaid != null)
					{
						CharacterManager.Instance.SetCharacterFromDetail(-1, 0, playerRaid);
						allyTeamPlayers.Add(playerRaid);
					}
				}
				gameObject.AddComponent<Input_Explore>();
				break;
			// Clan raid uses the whole raid roster, a higher camera and a wider lane.
			case 20 :	//clanRaid
				BGM.GetComponent<GetVolmue>().ChangeBgm(0);
				SetCameraPos(new Vector3(0,37,-22), new Vector3(0,10,14));
				sideLimit = 12;
				gameObject.AddComponent<Input_Raid>();
				TotalKnightPlayer(ref allyTeamPlayers);
				break;
			case 11 :	//riding
				gameObject.AddComponent<Input_Riding>();
				MAXSPEED = 30;
				allyTeamPlayers.Add(KnightManager.Instance.GetMainKnight());
				break;
			// Team against arena defenders; existPvpCha makes the enemy build below and MoveEnemy
			// run.
			case 19 :
				BGM.GetComponent<GetVolmue>().ChangeBgm(0);
				gameObject.AddComponent<Input_Explore>();
				GameTeamKnightPlayer(ref allyTeamPlayers);
				EnemyKnightPlayer_3(ref enemyTeamPlayers);
				existPvpCha = true;
				break;
			case 10 :	//pvp
				BGM.GetComponent<GetVolmue>().ChangeBgm(0);
				// A random three-knight enemy team is generated only when none is loaded yet.
				if (PvpManager.Instance.enemyKnight.GetCount() == 0)
				{
					PvpManager.Instance.NewRandomTeamEnemy(3);
				}

				gameObject.AddComponent<Input_Explore>();
				TotalKnightPlayer(ref allyTeamPlayers);
				EnemyKnightPlayer(ref enemyTeamPlayers);
				existPvpCha = true;
				break;
			case 6 :	//catchAnders
				gameObject.AddComponent<Input_Explore>();
				GameTeamKnightPlayer(ref allyTeamPlayers);
				// The dealer npc gets a shadow the same way allies do, chosen by stencil support.
				npc = GameManager.Instance.ResourcesLoadGameObject("Npc/npc_dealer");

				if (!supportsStencil)
				{
					Transform shadowDealer = (Transform)Instantiate(shadow);
					shadowDealer.parent = npc;
					shadowDealer.localPosition = Vector3.up*0.15f;
				}
				else
				{
					Transform shadowMesh = (Transform)Instantiate(npc.GetChild(1));
					shadowMesh.renderer.sharedMaterial = shadowMaterial;
				}
				
				npc.position = Vector3.forward*-20;
				if (nightTime)
				{
					npc.GetChild(1).renderer.material.color = new Color(0.6f,0.5f,1, 1);
				}
				break;
			// The carriage starts the world rotating at 30 through RunControlStart, which leaves
			// runSpeed at 0. ControlStart skips RunControl for this mode.
			case 7 :	//carriage
				nightTime = true;
				gameObject.AddComponent<Input_Transport>();
				GetComponent<Input_Transport>().SetSideLimit(sideLimit);

				SetCameraPos(new Vector3(0, 20, -25), Vector3.up*15f);
				GameTeamKnightPlayer(ref allyTeamPlayers);
				MAXSPEED = 30;
				RunControlStart(MAXSPEED);

				npc = GameManager.Instance.ResourcesLoadGameObject("Npc/house_cart_in");
				// Cart animation offset so its run loop does not start from frame 0.
				npc.Find("dino_ride").animation["run"].time = 0.14f;
				npc.position = Vector3.zero;
				break;

			case 12 :	//war martial
				gameObject.AddComponent<Input_Explore>();
				for (int i=0; i<3; ++i)
				{
					KnightPlayer wmPlayer = KnightManager.Instance.GetWeeklyTeamPlayer(i);
					if (wmPlayer != null)
					{
						CharacterManager.Instance.SetCharacterFromDetail(-1, 0, wmPlayer);
						allyTeamPlayers.Add(wmPlayer);
					}
				}
				break;

			case 13 :	//defence
				gameObject.AddComponent<Input_Explore>();
				BGM.GetComponent<GetVolmue>().ChangeBgm(0);
				TotalKnightPlayer(ref allyTeamPlayers);
				summonDelay = 0.3f;
				break;
			case 3:		//Tutorial Basic
				gameObject.AddComponent<Input_Explore>();
				KnightPlayer tutorialBasic = KnightManager.Instance.GetTempKnightPlayer(0);
				// Returns before any slot is built when no temporary knight is available.
				if (tutorialBasic == null) return;
				tutorialBasic.SetDefaultKnight(5,59);
				CharacterManager.Instance.SetCharacterFromDetail(-1, 0, tutorialBasic);
				allyTeamPlayers.Add(tutorialBasic);
				KnightManager.Instance.ClearTempKnightPlayer();
				break;
			// The input delay of 6 and weapon delay of 5 leave room for the three-character intro
			// in ControlStart.
			case 2:		//Tutorial 3Char
				Input_Explore inputExplore = gameObject.AddComponent<Input_Explore>();
				inputExplore.SetDelay(6);
				summonDelay = 5;

				for (int i=0; i<3; ++i)
				{
					KnightPlayer tutorial3CharBasic = KnightManager.Instance.GetTempKnightPlayer(i);
					if (tutorial3CharBasic == null) continue;
					tutorial3CharBasic.SetDefaultKnight(5,59);
					CharacterManager.Instance.SetCharacterFromDetail(-1, 0, tutorial3CharBasic);
					allyTeamPlayers.Add(tutorial3CharBasic);
				}
				KnightManager.Instance.ClearTempKnightPlayer();
				break;
			default :
				gameObject.AddComponent<Input_Explore>();
				GameTeamKnightPlayer(ref allyTeamPlayers);
				// Below guild level 20 the evade tutorial is armed until the autoTutorial pref is
				// set to 1 by EvadeTutorial.
				if (GuildManager.Instance.GetLevel() < 20)
				{
					autoTutorial = PlayerPrefs.GetInt("autoTutorial") == 0;
				}
				break;
		}

		//UI SetTeam
		allyChaCount_total = allyTeamPlayers.Count;
		if (totalBattle)
		{
			script_ui.TotalBattle(allyChaCount_total, enemyChaCount_total);
		}
		
		// set player character
		int chaSize = allyTeamPlayers.Count;
		// Only the first MAX_TEAM roster entries become slots. In total-battle modes the rest stay
		// parked as reserves for TagCharacter.
		chaSize = Mathf.Min(chaSize, ConstantValue.MAX_TEAM);
		for (int i=0; i<chaSize; ++i)
		{
			if (allyTeamPlayers[i] != null)
			{
				stageCharacter tempStageCha = new stageCharacter();
				cha.Add(tempStageCha);
				int curIndex = cha.Count-1;
				allyChaCount++;
				
				SetCharacter(tempStageCha, curIndex, allyTeamPlayers[i], false);

				// Portrait delay is 0.5 s × index; for example slot 2 shows after 1 s. With a zero
				// start delay, each ally's placement part of SummonCha runs immediately inside
				// this call.
				StartCoroutine(SummonCha(delay*curIndex, 0.5f*curIndex, summonDelay, curIndex, false));
			}
		}

		//Boss Setting
		if (existPvpCha)
		{
			// Up to three enemies come from the pvp team or the arena defender. Each gets the next
			// cha index after the allies, and mainEnemyIndex is set only if enemy 0 exists.
			for (int i=0; i<3; ++i)
			{
				KnightPlayer playerEnemy = null;
				if (gameMode == (int)eGameMode.Pvp)
				{
					playerEnemy = PvpManager.Instance.enemyKnight.GetPvpPlayer(i);
				}
				else
				{
					int arenaIndex = (int)GuildManager.Instance.GetData().arenaIndex;
					ArenaPlayerData ailenDef = ArenaManager.Instance.GetArenaPlayer(arenaIndex);
					playerEnemy = ailenDef.GetPvpPlayer(i);
				}
				
				if (playerEnemy != null)
				{
					if (i == 0)
					{
						mainEnemyIndex = cha.Count;
					}

					stageCharacter tempStageCha = new stageCharacter();
					cha.Add(tempStageCha);
					int curIndex = cha.Count-1;
					enemyChaCount++;

					SetCharacter(tempStageCha, curIndex, playerEnemy, true);

					StartCoroutine(SummonCha(0, 0.5f*i, 0.5f, curIndex, true));
				}
			}
			// The ally SummonCha calls above have already placed their characters, so this flag
			// affects only later summons from Revive_CB or TagCharacter.
			bossAppear = true;
		}

		switch (gameMode)
		{
			case 7 :
				// Carriage allies ride the cart: their colliders are parented under it with a
				// wider reach of 10.
				for (int i=0; i<allyChaCount; ++i)
				{
					cha[i]._childCollider.parent = npc.GetChild(0).GetChild(0);
					cha[i]._sideRange = 10;
					cha[i]._childCollider.localPosition = Vector3.zero;
					cha[i]._chaTargetPos = Vector3.zero;
				}
				break;

			case 11 :
				break;
		}
	}
	
	/// <summary>
	/// Adds up to MAX_TEAM team members, skipping empty slots, and prepares each body.
	/// </summary>
	void GameTeamKnightPlayer(ref List<KnightPlayer> _gameTeamPlayers)			//Init GameTeamPlayer	(Stage, PvP)
	{
		for (int i=0; i<ConstantValue.MAX_TEAM; ++i)
		{
			KnightPlayer player = KnightManager.Instance.GetGameTeamPlayer(i);
			if (player != null)
			{
				_gameTeamPlayers.Add(player);
				CharacterManager.Instance.SetCharacterFromDetail(-1, 0, player);
			}
		}
	}

	/// <summary>
	/// Adds the whole roster for the mode. Bodies are parked at y 1000 and marked unused, so Dead
	/// can later find reserves by used == false; SetCharacter marks a knight used when it gets a
	/// slot.
	/// </summary>
	void TotalKnightPlayer(ref List<KnightPlayer> _gameTeamPlayers)
	{												//Init TotalKnightPlayer (PvP)
		totalBattle = true;

		allyChaCount_total = KnightManager.Instance.GetCount();
		KnightPlayer player = null;
		for (int i=0; i<allyChaCount_total; ++i)    
		{
			if(gameMode == (int)eGameMode.Pvp)
			{
				player = KnightManager.Instance.GetPvpPlayer(i);
			}
			else if (gameMode == 13)	//defence mode
			{
				player = KnightManager.Instance.GetDefencePlayer(i);
			}
			else if (gameMode == 20)	//clan raid mode
			{
				player = KnightManager.Instance.GetRaidPlayer(i);
			}
			else
			{
				player = KnightManager.Instance.ltKnightPlayer[i];
			}

			if (player != null)
			{
				_gameTeamPlayers.Add(player);
				CharacterManager.Instance.SetCharacterFromDetail(-1, 0, player);
				player.body.position = Vector3.up*1000;
				player.used = false;
			}
		}
	}

	/// <summary>
	/// Loads the arena defenders as enemies; totalBattle is false, so fallen enemies are not
	/// replaced.
	/// </summary>
	void EnemyKnightPlayer_3(ref List<KnightPlayer> _gameTeamPlayers)
	{
		totalBattle = false;

		int arenaIndex = (int)GuildManager.Instance.GetData().arenaIndex;
		ArenaPlayerData ailenDef = ArenaManager.Instance.GetArenaPlayer(arenaIndex);
		enemyChaCount_total = ailenDef.GetKnightCount();
		Debug.Log("aaaa");
		for (int i=0; i<enemyChaCount_total; ++i)
		{
			KnightPlayer player = ailenDef.GetPvpPlayer(i);
			if (player == null)
			{
				continue;
			}
			enemyTeamPlayers.Add(player);
			CharacterManager.Instance.SetCharacterFromDetail(-1, 0, player);
			player.body.position = Vector3.up*1000;
			player.used = false;
		}
	}

	/// <summary>
	/// Loads the whole pvp enemy team and parks each body. The used flags let Dead pull the next
	/// unused enemy into a freed slot.
	/// </summary>
	void EnemyKnightPlayer(ref List<KnightPlayer> _gameTeamPlayers)
	{											//Init TotalKnightPlayer (PvP)
		totalBattle = true;

		enemyChaCount_total = PvpManager.Instance.enemyKnight.GetCount();
		for (int i=0; i<enemyChaCount_total; ++i)
		{
			KnightPlayer player = PvpManager.Instance.enemyKnight.GetPvpPlayer(i);
			enemyTeamPlayers.Add(player);
			CharacterManager.Instance.SetCharacterFromDetail(-1, 0, player);
			player.body.position = Vector3.up*1000;
			player.used = false;
		}
	}

	/// <summary>
	/// Plays the intro camera work for the mode, or just resets the camera in direct-clear mode. It
	/// then starts running, starts the UI clock and enables control per mode. Two seconds later it
	/// stops the allies' face animators.
	/// </summary>
	private IEnumerator ControlStart()
	{
		if(!StageManager.Instance.GetDirectClearMode())
		{
		switch (gameMode)
		{
		// Zooms on slots 0, 1 and 2 in turn, 1.8 s apart, highlighting the current one with
		// ultimateTutorial and restoring the previous one to defaultToonTex. It needs three ally
		// slots.
		case (int)eGameMode.Tutorial3Char:
			yield return new WaitForSeconds(0.2f);
			int i=0;

			if (script_cam != null)
			{
				script_cam.ZoomCam(true, new Vector3(1, 2, 5), Vector3.zero, cha[i]._face, cha[i]._body, 3f, 1f);
			}

			StartCoroutine(SwitchWeaponAction(i, true, 0.5f));
			ColorChange(i, ultimateTutorial);

			cha[1]._face.GetComponent<Emotion>().EmotionOn(eEmotionKind.sneer, 2);
			cha[1]._anim.Play("emo_manner");
			script_ui.SpeechOnLoudly(0, "intro_speech1");

			yield return new WaitForSeconds(1.8f);
			i=1;
			if (script_cam != null)
			{
				script_cam.ZoomCam(true, new Vector3(1, 2, 6), Vector3.zero, cha[i]._face, cha[i]._body, 3f, 1f);
			}

			cha[i]._face.GetComponent<Emotion>().EmotionOn(eEmotionKind.exciting, 2);
			cha[i]._anim.Play("emo_V");
			cha[i]._face.GetComponent<Emotion>().SpeechOn();

			AudioClip voice = (AudioClip)Resources.Load("soundEf/speech_"+cha[i]._knightPlayer.GetJobIndex());
			script_sound.TempSound(voice);
			script_ui.SpeechOnLoudly(1, "intro_speech2");

			ColorChange(i, ultimateTutorial);
			ColorChange(i-1, defaultToonTex);

			yield return new WaitForSeconds(1.8f);
			i=2;

			if (script_cam != null)
			{
				script_cam.ZoomCam(true, new Vector3(-1, 2, 6), Vector3.zero, cha[i]._face, cha[i]._body, 3f, 1f);
			}

			cha[i]._face.GetComponent<Emotion>().EmotionOn(eEmotionKind.exciting, 3);
			cha[i]._face.GetComponent<Emotion>().SpeechOn();
			voice = (AudioClip)Resources.Load("soundEf/speech_"+cha[i]._knightPlayer.GetJobIndex());
			script_sound.TempSound(voice);
			cha[i]._anim.Play("emo_nose");

			ColorChange(i, ultimateTutorial);
			script_ui.SpeechOnLoudly(2, "intro_speech3");
			ColorChange(i-1, defaultToonTex);

			yield return new WaitForSeconds(1.8f);
			ColorChange(i, defaultToonTex);
			ResetCam(3);

			break;

		// Default intro: two fixed camera moves, 1 s apart, before returning to the default pose.
		default:
			yield return new WaitForSeconds(0.2f);
			script_sound.GetItem();
			if (script_cam != null)
			{
				script_cam.ZoomCam(false, new Vector3(-7,4,4), new Vector3(0,4,0), null, null, 1f, 1f);
			}
			yield return new WaitForSeconds(1f);
			if (script_cam != null)
			{
				script_cam.ZoomCam(false, new Vector3(-7,10,-20), new Vector3(0,4,0), null, null, 1f, 1f);
			}
			yield return new WaitForSeconds(1f);
			ResetCam(3);
			break;
		}
		}
		else
		{
		ResetCam(3);
		}

		// The carriage is already rotating from SetStageModeStart.
		if (gameMode != (int)eGameMode.Carriage)
		{
			RunControl(MAXSPEED);
		}
		script_ui.TimeStop(false);
		script_ui.StageStart();

		switch (gameMode)
		{
			// In mode 0, a stage already cleared with 3 stars starts a dash: LongDash when direct
			// clear was chosen, Dash otherwise. Below 3 stars, direct-clear mode is switched off.
			case 0:
				controlEnable = true;
				int starCount = ScoreManager.Instance.GetBestStarCount(script_spawn.GetStageID());
				if (starCount >= 3)
				{
					if(StageManager.Instance.GetDirectClearMode())
					{
						StartCoroutine(LongDash());
					}
					else
					{
						StartCoroutine(Dash());
					}
				}
				else
				{
					StageManager.Instance.SetDirectClearMode(false);	
				}
				break;
			case 19 :	//SingleClanWar
				controlEnable = true;
				break;
			case 10 :	//Pvp
				//pvpGuide
				int maxPvpHeart = GuildManager.Instance.GetData().GetMaxHeart(1);
				int curPvpHeart = GuildManager.Instance.GetPvpHeart();
				if (curPvpHeart == maxPvpHeart-1)
				{
					StartCoroutine(script_ui.ShowMsg(Localization.Get("tip_Stage_3"), string.Empty, 1.8f, -300));
				}
				break;
			case 20 :	//ClanRaid
				// The raid guide is shown on the first three visits, counted in PlayerPrefs.
				int clanMsgCount = PlayerPrefs.GetInt("clanMsgCount", 0);
				if (clanMsgCount < 3)
				{
					clanMsgCount++;
					PlayerPrefs.SetInt("clanMsgCount", clanMsgCount);
					StartCoroutine(script_ui.ShowMsg(Localization.Get("RaidGuideMsg"), string.Empty, 1.8f, -300));
				}
				controlEnable = true;
				break;
			default :
				controlEnable = true;
				break;
		}
		
		// Enters auto mode: colliders on through ColliderOn and the helper marker hidden.
		SetAutoOn(true);

		yield return new WaitForSeconds(2f);
		for (int i=0; i<allyChaCount; ++i)
		{
			cha[i]._face.GetComponent<Animator>().enabled = false;
		}
	}

	/// <summary>
	/// Spends one clear coupon to run the stage at speed 50 under super armor with a wide collider
	/// until the stage ends. Without a coupon it falls back to Dash.
	/// </summary>
	IEnumerator LongDash()
	{
		int clearCouponCount = GuildItemManager.Instance.GetItemCount(10011001);
		if (clearCouponCount == 0)
		{
			StartCoroutine(Dash());
			yield break;
		}
		autoTutorial = false;
		//use coupon
		GuildItemManager.Instance.DelItemCode(10011001, 1);

		yield return new WaitForSeconds(0.1f);
		speedBoost = true;
		for (int i=0; i<allyChaCount; ++i)
		{
			cha[i]._superArmor = true;
		}
		
		// Accelerates at 120 units/s; for example from 10, reaching 50 takes about 0.33 s of
		// frames.
		while (runSpeed<50)
		{
			yield return null;
			runSpeed = Mathf.MoveTowards(runSpeed, 50, Time.deltaTime*120);
			RunControl(runSpeed);
		}
		
		ChangeRunSpeed(true, 50);
		cha[mainAllyIndex]._body.GetComponent<CapsuleCollider>().radius = 8;

		while (stageFinish == false)
		{
			yield return null;
		}
			// Runs only after stageFinish is set, so the boost lasts for the whole stage.
			ChangeRunSpeed(false, -1);
			EraseAllBullet();
			
		SetAutoOn(autoOn);
	}

	/// <summary>
	/// Makes the first ally with the dash ability the main character, accelerates to 50 at 80
	/// units/s, holds for 2 s and then restores the previous main. Nothing happens if no ally has
	/// dash.
	/// </summary>
	IEnumerator Dash()
	{
		//search power job
		KnightPlayer dashKnightPlayer = null;
		int dashChaIndex = -1;
		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._knightPlayer.myAbility._type == (int)eAbilityType.dash)
			{
				dashKnightPlayer = cha[i]._knightPlayer;
				dashChaIndex = i;
				break;
			}
		}
		if (dashChaIndex == -1)
		{
			yield break;
		}
		autoTutorial = false;
		yield return new WaitForSeconds(0.5f);
		int oldMainKnightIndex = mainAllyIndex;
		ChangeMainPlayer(dashKnightPlayer);
		speedBoost = true;

		while (runSpeed<50)
		{
			yield return null;
			runSpeed = Mathf.MoveTowards(runSpeed, 50, Time.deltaTime*80);
			RunControl(runSpeed);
		}

		ChangeRunSpeed(true, 50);
		dashKnightPlayer.body.GetComponent<CapsuleCollider>().radius = 8;

		float duration = 2f;
		yield return new WaitForSeconds(duration);
		// The old main is restored before ChangeRunSpeed(false) resets the camera and lets allies
		// act again.
		mainAllyIndex = oldMainKnightIndex;

		ChangeRunSpeed(false, -1);
		
		// Job 6 ends the dash by firing its ultimate at the dash knight's position and clearing
		// bullets.
		if (dashKnightPlayer.GetJobIndex() == 6)	//prist
		{
			script_magic.UltimateSkillOn(dashChaIndex, dashKnightPlayer.body.position, false);
			EraseAllBullet();
		}

		SetAutoOn(autoOn);
		dashKnightPlayer.body.GetComponent<CapsuleCollider>().radius = 0.7f;
	}

	/// <summary>
	/// Stops running for 3 s while a tutorial add-on is shown, then resumes at MAXSPEED 10 whatever
	/// it was before.
	/// </summary>
	public IEnumerator TutorialStart(string _etcName)
	{
		yield return new WaitForSeconds(0.5f);
		script_ui.TutorialAddOn(_etcName);
		MAXSPEED = 0;
		RunControl(0);
		yield return new WaitForSeconds(3f);
		MAXSPEED = 10;
		RunControl(MAXSPEED);
		script_ui.TutorialAddOff();
	}

	/// <summary>
	/// Brings one slot onto the field: it enables the animator, places allies (or sends enemies to
	/// the far side of the world), sets shadows and marks the slot alive. After _uiDelay it shows
	/// the portrait and draws the weapon; slot 0 also speaks.
	/// </summary>
	private IEnumerator SummonCha(float _startDelay, float _uiDelay, float _weaponDelay, int _chaIndex, bool _isEnemy)
	{
		if (_startDelay > 0)
		{
			yield return new WaitForSeconds(_startDelay);
		}
		
		cha[_chaIndex]._anim.enabled = true;
		cha[_chaIndex]._anim.Play("idle_attack", 0);

		if(!cha[_chaIndex]._isEnemy)
		{
			// With a boss present all allies start at (0,0,-20). Otherwise slot 1 starts left,
			// slot 2 right, and others at the origin; _delay_move 5 postpones the first auto
			// repositioning in MoveAlly unless ColliderOn zeroes it.
			Vector3 startPos = Vector3.zero;
			if (bossAppear)
			{
				startPos = new Vector3(0, 0, -20);
			}
			else
			{
				cha[_chaIndex]._delay_move = 5;
				if (_chaIndex == 1)
				{
					startPos = new Vector3(-4, 0, -3);
				}
				else if (_chaIndex == 2)
				{
					startPos = new Vector3(4, 0, -3);
				}
			}
			cha[_chaIndex]._chaTargetPos = startPos;
			cha[_chaIndex]._childCollider.position = startPos;
			cha[_chaIndex]._body.position = cha[_chaIndex]._childCollider.position;

			// Colliders are switched only once control is on; during the opening summon
			// ControlStart does it later through SetAutoOn.
			if (controlEnable)
			{
				ColliderOn(autoOn);
			}
			if (!supportsStencil)
			{
				SetShadowAllySimple(cha[_chaIndex]);
			}
			else
			{
				if (gameMode == 7)
				{
					SetShadowAllySimple(cha[_chaIndex]);
				}
				else
				{
					StartCoroutine(SetShadowAlly(cha[_chaIndex]));
				}
			}

		}
		else	
		{
			// Enemies wait one frame, are placed at (0, -WORLDRADIUS, WORLDRADIUS) facing -z, are
			// parented to spawn so they ride the world, and are registered with the spawner.
			yield return null;

			cha[_chaIndex]._childCollider.position = new Vector3(0f, -MAX.WORLDRADIUS, MAX.WORLDRADIUS);
			cha[_chaIndex]._body.position = cha[_chaIndex]._childCollider.position;
			cha[_chaIndex]._body.forward = -Vector3.forward;
			cha[_chaIndex]._childCollider.parent = spawn;
			cha[_chaIndex]._audio.volume = volume*0.15f;
			script_spawn.AddEtcObj(cha[_chaIndex]._body);
			SetShadowEnemy(cha[_chaIndex]);
		}

		// The slot counts as alive before the UI delay, so it can already be hit and moved.
		cha[_chaIndex]._life = true;
		yield return new WaitForSeconds(_uiDelay);
		script_ui.ShowPortrait(true, _chaIndex);
		script_ui.ShowUltimateSkillIcon(_chaIndex, true);

		StartCoroutine(SwitchWeaponAction(_chaIndex, true, _weaponDelay));
		// Only slot 0 plays the weapon-draw emotion and voice.
		if (_chaIndex == 0)		//just lead character is weapon switch voice 
		{
			cha[_chaIndex]._face.GetComponent<Emotion>().EmotionOn(eEmotionKind.exciting, 2);
			yield return new WaitForSeconds(0.3f);
			cha[_chaIndex]._face.GetComponent<Emotion>().SpeechOn();
			AudioClip voice = (AudioClip)Resources.Load("soundEf/speech_"+cha[_chaIndex]._knightPlayer.GetJobIndex());
			script_sound.TempSound(voice);
		}

	}

	public Transform GetLeftHandDummy(int _chaIndex)
	{
		return cha[_chaIndex]._d_hand_L;
	}

	public Transform GetRightHandDummy(int _chaIndex)
	{
		return cha[_chaIndex]._d_hand_R;
	}

	/// <summary>
	/// Shows the boss bar and a shout from the main ally. The BGM changes only after regeneration
	/// is finished, and mode 20 adds a continuous downward shake.
	/// </summary>
	public void Warning(int _maxHp, int _hp)
	{
		warning = true;
		script_ui.BossAppear(true, _maxHp, _hp);
		script_ui.SpeechOn(mainAllyIndex, "EvadeBullet"+UnityEngine.Random.Range(2,4));

		if (script_spawn.IsRegenFinish())
		{
			BGM.GetComponent<GetVolmue>().ChangeBgm(54);
		}
		
		if (gameMode == 20)
		{
		    VibrationContinue(2, -Vector3.up*0.2f, true);
		}
	}

	/// <summary>
	/// Kills the boss at once, only in mode 2 and only when a boss has been shown.
	/// </summary>
	public void BossKillDirect()		//GM Command
	{
		if(gameMode != 2)
		{
			return;
		}

		if (boss == null)
		{
			return;
		}
		boss.GetComponent<Enemy_Control>().DeadDirect();
	}

	/// <summary>
	/// Makes the boss the target, pulls all items to the player and zooms on it. Living allies stop
	/// attacking under super armor until BossShowDelay ends, and shield owners get their charge
	/// back.
	/// </summary>
	public void BossShow(Transform _boss)
	{
		boss = _boss;
		targetObj = boss;
		script_bossCollider = boss.GetComponent<ChildColliders>();
		bossAppear = true;
		script_spawn.AllItemAbsorb(myTransform);

		if (gameMode == 2)		//tutorial
		{
			originCamPos = new Vector3(0,20f,-12);
			originCamTargetPos = new Vector3(0, 6, 11);
			script_cam.ZoomCam(false, new Vector3(0, 12, -26), new Vector3(0, 14, 6), _boss, _boss, 6f, 0.4f);
		}
		else
		{
			script_cam.ZoomCam(false, new Vector3(0, 12, -26), new Vector3(0, 8, 6), _boss, _boss, 6f, 1f);
		}

		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._life == false)
			{
				continue;
			}

			cha[i]._superArmor = true;
			cha[i]._attackStop = true;

			if (cha[i]._knightPlayer.GetAbilityValue(eAbilityType.creatShield) > 0)
			{
				cha[i]._shieldCount = 1;
				if (cha[i]._extraEf != null)
				{
					cha[i]._extraEf.gameObject.SetActive(true);
				}
			}
		}
		
		StartCoroutine(BossShowDelay());
	}

	/// <summary>
	/// Bullets are cleared before and after the 1.2 s pause. Allies then resume, and the camera
	/// resets unless an ally ultimate is holding it.
	/// </summary>
	private IEnumerator BossShowDelay()
	{
		EraseAllBullet();
		yield return new WaitForSeconds(1.2f);
		if (!ultimateSkill_ing_ally)
		{
			ResetCam(3f);
		}
		EraseAllBullet();
		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._life == false)
			{
				continue;
			}

			cha[i]._superArmor = false;
			cha[i]._attackStop = false;
		}
	}

	/// <summary>
	/// Clears the boss flags and UI, stops the BGM once regeneration is finished, plays the death
	/// effect and hides any still-active shield effects.
	/// </summary>
	public void BossDead(Transform _boss)
	{
		warning = false;
		bossAppear = false;
		script_ui.BossAppear(bossAppear, 0, 0);
		if (!ultimateSkill_ing_ally)
		{
			ResetCam(3f);
		}
		if (script_spawn.IsRegenFinish())
		{
			BGM.GetComponent<GetVolmue>().StopBgm();
		}
		Ef_BossDead(_boss);

		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._life == false)
			{
				continue;
			}

			if (cha[i]._shieldCount > 0 && cha[i]._extraEf != null)
			{
				cha[i]._extraEf.gameObject.SetActive(false);
			}
		}
	}
	
	private void Ef_BossDead(Transform _boss)
	{
		script_sound.SkillImpact();
		ef_bossDead.position = _boss.position;
		ef_bossDead.gameObject.SetActive(true);
		ef_bossDead.particleEmitter.Emit();
		ef_bossDead.GetChild(0).particleSystem.Play();
		Vibration(false);
	}
	#endregion INIT STAGE END

	#region UPDATE START

	/// <summary>
	/// Sets world rotation without storing runSpeed or applying the ultimate freeze; used only for
	/// the carriage start.
	/// </summary>
	public void RunControlStart(float _speed)
	{
		script_spawn.Rotation_Run(_speed);
	}

	/// <summary>
	/// Every speed change goes through here: during an ally ultimate the world stops (speed 0), and
	/// runSpeed records the applied value for animation blending.
	/// </summary>
	public void RunControl(float _speed)
	{
		if (ultimateSkill_ing_ally)
			_speed = 0;

		runSpeed = _speed;
		script_spawn.Rotation_Run(_speed);
	}

	/// <summary>
	/// Reads allyIndex_ultimateSkill, so the caster index must be set before this runs;
	/// UltimateSkillCast sets it first.
	/// </summary>
	private void BurstModeOn()
	{
		burstOn = true;
		script_sound.SkillStart();
		script_spawn.StartSkillCast(true, cha[allyIndex_ultimateSkill]._chaTargetPos, new Color(0.3f, 0.3f, 0.5f));
	}

	private void BurstModeOff()
	{
		burstOn = false;
		script_spawn.StartSkillCast(false, Vector3.zero, Color.white);
	}

	/// <summary>
	/// Turns a world point into UI local coordinates: viewport is recentred on 0 and scaled to the
	/// screen size. For example viewport (0.75, 0.5) on a 1280-wide screen gives x 320, y 0.
	/// </summary>
	void UIScreenPos(Vector3 _targetPos, Transform _target)
	{
		Vector3 targetScreenPosition = Camera.main.WorldToViewportPoint(_targetPos);
		targetScreenPosition.x -= 0.5f;
		targetScreenPosition.y -= 0.5f;
		targetScreenPosition.x *= GameManager.Instance.screenWidth;
		targetScreenPosition.y *= GameManager.Instance.screenHeight;
		
		_target.localPosition = targetScreenPosition;
	}


	/// <summary>
	/// Counts down by 0.2 per shot and shouts when it goes negative. For example a delay of 1.0
	/// shouts on about the sixth shot, then draws a new 0.4 to 4.
	/// </summary>
	void Yell(int _chaIndex)
	{
		if (cha[_chaIndex]._delay_yell < 0)
		{
			script_sound.Yell(_chaIndex);
			cha[_chaIndex]._delay_yell = UnityEngine.Random.Range(0.4f, 4f);
		}
		else
		{
			cha[_chaIndex]._delay_yell -= 0.2f;
		}
	}

	/// <summary>
	/// Fires the slot's next pooled bullet. _sideDir chooses the muzzle, with the hand fallback
	/// using 1 for left, and is reused per bullet kind as an offset or swing index. Enemies aim at
	/// the ally nearest in x; allies aim at the current target collider. The aim is clamped by
	/// _sideRange, and every 25th shot launches the ability extra.
	/// </summary>
	public void BulletShoot(int _chaIndex, int _sideDir)		// -1 ~ 1
	{
		if (cha[_chaIndex]._attackStop)
		{
			return;
		}
		
		Transform shootBullet = cha[_chaIndex]._bulletTrans[cha[_chaIndex]._curBulletIndex];
		Vector3 shootDir = Vector3.forward*30;

		Transform			charTrans = cha[_chaIndex]._body;
		// position of weapon
		float firePosZ = cha[_chaIndex]._firePosZ;
		Vector3 firePos = Vector3.zero;
		// Muzzle position: the weapon dummy for _sideDir when present, else a hand; centre-firing
		// jobs use a point 2 up and _firePosZ ahead of the body, mirrored in z for enemies.
		if (!cha[_chaIndex]._centerFire)	//weaponDummy
		{
			if (cha[_chaIndex]._d_fire[_sideDir] != null)		//weaponDummy
			{
				firePos = cha[_chaIndex]._d_fire[_sideDir].position;
			}
			else
			{
				if (_sideDir == 1)
				{
					firePos = cha[_chaIndex]._d_hand_L.position;
				}
				else
				{
					firePos = cha[_chaIndex]._d_hand_R.position;
				}
			}
			
		}
		else	//center
		{
			if (cha[_chaIndex]._isEnemy)
			{
				firePosZ *= -1;
			}
			firePos = charTrans.position + new Vector3(0.0f, 2f, firePosZ);
		}
		
		//look dir
		if (cha[_chaIndex]._isEnemy)	//enemy
		{
			// Starts from the main ally (myPos) and switches to any other living ally whose x is
			// closer to the muzzle. For example, main at x 0, another ally at x 5 and muzzle at x
			// 4 gives the ally at 5.
			float closestX = Mathf.Abs(myPos.x-firePos.x);
			Vector3 closestAllyBody = myPos;

			for (int i=0; i<allyChaCount; ++i)
			{
				if (i == mainAllyIndex)
				{
					continue;
				}
				if (cha[i]._body != null && cha[i]._life)
				{
					float curCloseX = Mathf.Abs(cha[i]._body.position.x-firePos.x);
					if (curCloseX < closestX)
					{
						closestX = curCloseX;
						closestAllyBody = cha[i]._body.position;
					}
				}
			}
			// Enemy shots lift the direction by 5 so they arc toward the body rather than the
			// feet.
			targetHeight = 0;
			shootDir = closestAllyBody-firePos+Vector3.up*5;
		}
		else	//player
		{
			if (targetCollider != null)		//main targeting
			{
				// The bullet is turned flat toward the target first, and its forward is then
				// overwritten with shootDir before firing.
				Vector3 bulletChaTargetPos = targetColliderPos-charTrans.position;
				bulletChaTargetPos.y = 0;
				shootBullet.forward = bulletChaTargetPos;

				// Height above the round ground: distance from the world centre minus the radius,
				// minus 3.
				targetHeight = Vector3.Distance(targetColliderPos, -Vector3.up*MAX.WORLDRADIUS)-MAX.WORLDRADIUS-3;
				shootDir = targetColliderPos-firePos;
			}
			else
			{
				targetHeight = 0;
			}
		}
		
		short sideRange = cha[_chaIndex]._sideRange;
		// Limits sideways reach and keeps shots from pointing down; for example sideRange 3 turns
		// x 10 into 3 and y -2 into 0.
		shootDir.x = Mathf.Clamp(shootDir.x, -sideRange, sideRange);
		shootDir.y = Mathf.Max(shootDir.y, 0);
		
		int bulletKind = (int)cha[_chaIndex]._bulletKind;
		
		Vector3 randomRot = Vector3.zero;
		
		switch(bulletKind)
		{
			case (int)eBulletKind.magic :
				// Magic bullets tilt by (side - 1.5) × 80 degrees: side 0 gives -120 and side 1
				// gives -40.
				shootBullet.GetChild(0).localRotation = Quaternion.Euler(0f, 0f, (_sideDir-1.5f)*80);
				break;
			case (int)eBulletKind.machineGun :
				pt_shell.position = cha[_chaIndex]._weaponR.position;
				pt_shell.particleEmitter.Emit();
				break;
			case (int)eBulletKind.mine :
				firePos += Vector3.right*_sideDir*0.8f;
				break;
			case (int)eBulletKind.gun :
				// Gun: the centre shot is larger. Scale = 1.6 - 0.6 × |side|, so 1.6 at side 0 and
				// 1.0 at ±1; side shots are offset 1.6 outward and angled back by 1.
				shootBullet.localScale = Vector3.one*(1.6f-((float)Mathf.Abs(_sideDir)*0.6f));
				firePos += Vector3.right*_sideDir*1.6f;
				shootDir -= Vector3.right*_sideDir*1f;
				break;
			case (int)eBulletKind.dagger :
				// Daggers are thrown: the hand weapon is hidden until AttackThrowOn restores its
				// scale.
				if (_sideDir == 0)
				{
					if (cha[_chaIndex]._weaponR != null)
						cha[_chaIndex]._weaponR.localScale = Vector3.zero;
				}
				else
				{
					if (cha[_chaIndex]._weaponL != null)
						cha[_chaIndex]._weaponL.localScale = Vector3.zero;
				}
				shootBullet.GetChild(0).localRotation = Quaternion.Euler(0f, 0f, ((float)_sideDir-0.5f)*80);
				break;
			case (int)eBulletKind.sword :
				randomRot = GetSwingDir(_sideDir);
				shootBullet.GetChild(0).localRotation = Quaternion.Euler(randomRot);
				break;
		}
		
		// After the counter passes 24 it resets, so the ability extra below triggers on every 25th
		// shot.
		cha[_chaIndex]._shootCount++;
		if (cha[_chaIndex]._shootCount>24)
		{
			cha[_chaIndex]._shootCount = 0;
			
			switch (cha[_chaIndex]._knightPlayer.myAbility._type)
			{
				case (int)eAbilityType.stream :
					if (cha[_chaIndex]._extraEf != null)
					{
						cha[_chaIndex]._extraEf.position = cha[_chaIndex]._body.position;
						cha[_chaIndex]._extraEf.forward = shootDir;
						cha[_chaIndex]._extraEf.gameObject.SetActive(true);
					}
					break;
				case (int)eAbilityType.fire_pillar :
					if (cha[_chaIndex]._extraEf != null)
					{
						cha[_chaIndex]._extraEf.position = cha[_chaIndex]._body.position;
						cha[_chaIndex]._extraEf.forward = shootDir;
						cha[_chaIndex]._extraEf.gameObject.SetActive(true);
						cha[_chaIndex]._extraEf.GetComponent<BulletEmitter>().MagicStart();
					}
					break;
				case (int)eAbilityType.freeze :
					if (cha[_chaIndex]._extraEf != null)
					{
						cha[_chaIndex]._extraEf.position = cha[_chaIndex]._body.position;
						cha[_chaIndex]._extraEf.forward = shootDir;
						cha[_chaIndex]._extraEf.gameObject.SetActive(true);
					}
					break;
				case (int)eAbilityType.pet_master :
					if (cha[_chaIndex]._extraEf != null)
					{
						cha[_chaIndex]._extraEf.forward = shootDir;
						cha[_chaIndex]._extraEf.SendMessage("MagicStart", SendMessageOptions.DontRequireReceiver);
					}
					break;
			}
		}
		
		cha[_chaIndex]._audio.Play();
		
		shootBullet.position = firePos;
		shootBullet.forward = shootDir;
		shootBullet.gameObject.SetActive(true);
		
		// Advances the bullet ring; after slot 5 comes slot 0.
		cha[_chaIndex]._curBulletIndex = (cha[_chaIndex]._curBulletIndex+1)%6;
		
		Yell(_chaIndex);
	}

	public float GetTargetHight()
	{
		return targetHeight;
	}

	/// <summary>
	/// Fires the slot's burst bullet from the body. Allies also get two dissolve fogs and an
	/// upright rotation, and enemies a fixed tilt toward -z. Slots without burst skill, dead slots
	/// and finished stages do nothing.
	/// </summary>
	public void BulletShootExtra(int _chaIndex)
	{
		if (stageFinish || cha[_chaIndex]._life == false)
		{
			return;
		}

		if (cha[_chaIndex]._skill[2] == 0)
		{
			return;
		}

		Transform bulletEx = null;
		
		bulletEx = cha[_chaIndex]._bulletEx;
		bulletEx.position = cha[_chaIndex]._body.position;

		if (!cha[_chaIndex]._isEnemy)
		{
			StartCoroutine(FogOnRotDissolveLoop(cha[_chaIndex]._body.position+new Vector3(0f,3f,1.5f), 2, 0.2f));
			bulletEx.rotation = Quaternion.identity;
		}
		else
		{
			bulletEx.rotation = Quaternion.LookRotation(new Vector3(0f,1,-3));
		}
		
		bulletEx.gameObject.SetActive(true);
		bulletEx.SendMessage("MagicStart", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Uses the item_use ability of the first ally that has one, as 1 + value%; for example 30
	/// gives 1.3. Once set above 1 it is cached; if no ally has it, the allies are scanned again on
	/// every call.
	/// </summary>
	public float GetItemBoostFactor()
	{
		if (itemBoostFactor == 1f)
		{
			for (int i=0; i<allyChaCount; ++i)
			{
				float itemBoost = cha[i]._knightPlayer.GetAbilityValue(eAbilityType.item_use);
				if (itemBoost > 0)
				{
					itemBoostFactor = 1f+(itemBoost*0.01f);
					break;
				}
			}
		}
		return itemBoostFactor;
	}

	/// <summary>
	/// For example an item factor of 1.3 gives a 1.56 damage multiplier.
	/// </summary>
	public void ItemBoostAttack()
	{
		itemBoostAttack = 1.2f*GetItemBoostFactor();
	}

	//trigger attack
	public bool BulletShootImpact(Transform _target, Vector3 _pos, bulletStat _bullet)
	{
		//enemy
		if (_target == null || _bullet == null) return false;
		
		// Works out a bullet's damage and sends it to what was hit, routed by the target's layer.
		// Damage = initPower × rage × itemBoost × (freeStyle + weaponMaster in auto mode or for
		// enemies, else 1 + weaponMaster), then crit when a roll of 0..999 is below _criticalRate.
		// For example 100 × 1 × 1 × 1.05 = 105, and a crit with power 50 makes 157. Returns true
		// when something took damage or the ally hit reports hurt.
		int cLayer = _target.gameObject.layer;
		int chaIndex = _bullet._chaIndex;

		bool critical = false;

		int criticalRange = UnityEngine.Random.Range(0,1000);
		float curAtkPower = (_bullet._initPower * cha[chaIndex]._powerBoost_rage)*itemBoostAttack;
		if (autoOn || cha[chaIndex]._isEnemy)
		{
			curAtkPower *= (float)cha[chaIndex]._powerBoost_freeStyle + cha[chaIndex]._weaponMasterPower;
		}
		else
		{
			curAtkPower *= 1 + cha[chaIndex]._weaponMasterPower;
		}

		// A pending dodge counter-attack forces the roll to -1, guaranteeing one critical, and is
		// then spent.
		if (cha[chaIndex]._dodgeAttack)
		{
			cha[chaIndex]._dodgeAttack = false;
			criticalRange = -1;
		}

		if (criticalRange < cha[chaIndex]._criticalRate)
		{
			curAtkPower *= 1+((int)cha[chaIndex]._criticalPower*0.01f);
			critical = true;
		}
		//additional Ability Attack
		if (cha[chaIndex]._additionalAtk)
		{
			// Lightning extra: a 1-in-30 chance per hit to splash its stat at the impact point.
			if (UnityEngine.Random.Range(0,30) == 9)
			{
				if (cha[chaIndex]._extraEf != null)
				{
					cha[chaIndex]._extraEf.position = _pos;
					cha[chaIndex]._extraEf.particleEmitter.Emit();
					script_ef.SplashOn(cha[chaIndex]._extraBulletStat, _pos);
				}
			}
		}

		_bullet._damage = (int)curAtkPower;
		
		int damage = 0;
		bool isHurt = false;
		// The layer decides the receiver: enemies and hurdles on the collider's parent, the boss
		// through the stored boss, and allies through their animator receiver.
		switch (cLayer)
		{
			case (int)EnumLayer.Enemy : 
				damage = _target.parent.GetComponent<Enemy_Control>().BulletHit(_bullet, _target);
				break;
			case (int)EnumLayer.Boss :
				if (boss != null)
				{
					damage = boss.GetComponent<Enemy_Control>().BulletHit(_bullet, _target);
				}
				break;
			case (int)EnumLayer.HURDLE :
				damage = _target.parent.GetComponent<Hurdle_Move>().BulletHit(_bullet);
				break;
			case (int)EnumLayer.ALLY :
				isHurt = _target.GetComponent<Cha_Animator_Receiver>().BulletHit(_bullet);
				break;
			case (int)EnumLayer.AllyTrigger :
				isHurt = _target.GetComponent<Cha_Animator_Receiver>().BulletHit(_bullet);
				break;
		}
		
		// Hit particles by attribute: 1 uses the melee emitter, 4 the magic system, and any other
		// value the ranged system.
		if (damage > 0)
		{
			pt_blood.transform.position = _pos;
			pt_blood.Emit();

			switch(_bullet._attribute)
			{
				case 1:
					pt_hit_melee.transform.position = _pos;
					pt_hit_melee.Emit();
					break;
				case 4:
					pt_hit_magic.transform.position = _pos;
					pt_hit_magic.Play();
					break;
				default:
					pt_hit_range.transform.position = _pos;
					pt_hit_range.Play();
					break;
			}
			
			isHurt = true;
			script_ui.HitOn(_bullet._chaIndex, damage, _pos, critical);
		}

		if (isHurt)
		{
			script_sound.BulletHit();
		}

		if (_bullet._explode)
		{
			EffectOn((int)EffectKind.explode_2, _pos);
		}

		if (_bullet._camShake)
		{
			HitCam(0.4f);
		}

		// Every impact is logged for the character's job, including impacts that did 0 damage.
		StageManager.Instance.SetBattleHistory(cha[chaIndex]._job, damage, Time.timeSinceLevelLoad);
		return isHurt;
	}

	public void ShowDamage()
	{
		
	}

	/// <summary>
	/// Records whether the weapon should be drawn (1) or stowed (0), then after _delay raises
	/// equipSwitch on the animator. SwitchWeaponLink does the reparenting when it runs.
	/// </summary>
	private IEnumerator SwitchWeaponAction (int _chaIndex, bool _on, float _delay)
	{
		cha[_chaIndex]._drawWeapon = (short)(_on ? 1 : 0);
		yield return new WaitForSeconds(_delay);

		if (cha[_chaIndex]._anim != null)
		{
			cha[_chaIndex]._anim.SetBool("equipSwitch", true);
		}
	}
	
	public void SwitchWeapon(int _chaIndex)
	{
		script_sound.DragOff();
		SwitchWeaponLink(_chaIndex);
	}
	
	/// <summary>
	/// Moves weapons to the hands at 1.25 scale when drawing, and sets _drawWeapon 2, which
	/// SetShootMode requires before shooting. When stowing it moves them onto the spine, angled 40
	/// and 140 degrees and offset by their mesh bounds, and sets 0.
	/// </summary>
	private void SwitchWeaponLink(int _chaIndex)
	{
		if (cha[_chaIndex]._anim == null)
		{
			return;
		}
		cha[_chaIndex]._anim.SetBool("equipSwitch", false);
		
		Transform weaponR = cha[_chaIndex]._weaponR;
		Transform weaponL = cha[_chaIndex]._weaponL;
		
		float zAdj = 0;
		zAdj = 0.2f;

		if (cha[_chaIndex]._drawWeapon > 0)
		{
			if (cha[_chaIndex]._weaponR != null)
			{
				weaponR.parent = cha[_chaIndex]._d_hand_R;
				weaponR.localRotation = Quaternion.identity;
				weaponR.localPosition = Vector3.zero;
				weaponR.localScale = Vector3.one*1.25f;
			}
			if (cha[_chaIndex]._weaponL != null)
			{
				weaponL.parent = cha[_chaIndex]._d_hand_L;
				weaponL.localRotation = Quaternion.identity;
				weaponL.localPosition = Vector3.zero;
				weaponL.localScale = Vector3.one*1.25f;
			}
			
			cha[_chaIndex]._drawWeapon = 2;
		}
		else
		{
			if (cha[_chaIndex]._weaponR != null)
			{
				weaponR.parent = cha[_chaIndex]._d_spine;
				
				weaponR.localScale = Vector3.one;
				weaponR.localRotation = Quaternion.identity;

				weaponR.parent = cha[_chaIndex]._d_spine;
				weaponR.localRotation = Quaternion.Euler(40,0,0);
				Bounds b1 = weaponR.GetComponent<MeshFilter>().mesh.bounds;
				weaponR.localPosition = new Vector3(-b1.max.x+0.4f, zAdj, -b1.center.z);
			}
			if (cha[_chaIndex]._weaponL != null)
			{
				weaponL.parent = cha[_chaIndex]._d_spine;
				
				weaponL.localScale = Vector3.one;
				weaponL.localRotation = Quaternion.identity;

				weaponL.parent = cha[_chaIndex]._d_spine;
				weaponL.localRotation = Quaternion.Euler(140,0,0);
				Bounds b2 = weaponL.GetComponent<MeshFilter>().mesh.bounds;
				weaponL.localPosition = new Vector3(-b2.max.x+0.2f, -zAdj, b2.center.z);
			}
			
			cha[_chaIndex]._drawWeapon = 0;
		}
	}

	/// <summary>
	/// Sword swing rotation for index 0..7; any other index gives no rotation.
	/// </summary>
	private Vector3 GetSwingDir(int _index)
	{
		Vector3 outRot = Vector3.zero;
		switch(_index)
		{
		case 0:
			outRot = new Vector3(0f, 0f, -90f);
			break;
		case 1:
			outRot = new Vector3(0f, 0f, 220f);
			break;
		case 2:
			outRot = new Vector3(0f, 0f, -40f);
			break;
		case 3:
			outRot = new Vector3(0f, 0f, 160f);
			break;
		case 4:
			outRot = new Vector3(0f, 0f, 40f);
			break;
		case 5:
			outRot = new Vector3(0f, 0f, 160f);
			break;
		case 6:
			outRot = new Vector3(0f, 30f, 0f);
			break;
		case 7:
			outRot = new Vector3(0f, -20f, 180f);
			break;
		}	
		return outRot;
	}

	public KnightPlayer GetPlayer(int _chaIndex)
	{
		return cha[_chaIndex]._knightPlayer;
	}

	/// <summary>
	/// Restores a thrown dagger hidden in BulletShoot: attack 0 uses the right weapon and 1 the
	/// left.
	/// </summary>
	public void AttackThrowOn(int _chaIndex, int _attackIndex)
	{
		if (_attackIndex == 0)
		{
			cha[_chaIndex]._weaponR.localScale = Vector3.one*1.25f;
		}
		else if (_attackIndex ==1)
		{
			cha[_chaIndex]._weaponL.localScale =  Vector3.one*1.25f;
		}
	}

	/// <summary>
	/// Picks the boss collider whose centre x is nearest mainAllyPosX, ignoring any 50 or more
	/// away. For example centres at -6 and 3 with the ally at 1 pick the one at 3.
	/// </summary>
	public Collider FindBossTargetCollider()
	{
		if (boss == null)
		{
			return null;
		}

		Collider outCollider = null;
		Collider[] colArray = script_bossCollider.GetColliders();
		if (colArray != null)
		{
			float closeX = 50;
			
			for (int i=0; i<colArray.Length; ++i)
			{
				float posX = colArray[i].bounds.center.x;
				posX = Mathf.Abs(posX-mainAllyPosX);
				if (posX < closeX)
				{
					closeX = posX;
					outCollider = colArray[i];
				}
			}
		}

		return outCollider;
	}

	/// <summary>
	/// Raid retargeting: always aims at the boss's nearest part, and may auto-cast the next
	/// ultimate. With no boss it clears the target and goes idle in auto mode.
	/// </summary>
	public void ReTargetting_RaidBoss()
	{
		closestObj = boss;
		targetObj = boss;
		if (closestObj != null)
		{
			if (script_bossCollider != null)
			{
				targetCollider = FindBossTargetCollider();
			}

			if (targetCollider != null)		//main targeting
			{
				targetColliderPos = targetCollider.bounds.center;
			}
			else
			{
				targetColliderPos = Vector3.forward*100;
			}
			shootModeIndex = 1;
			
			if (script_ui.GetAutoSkill() && autoOn && !ultimateSkill_ing_ally)
			{
				UltimateSkillNext();
			}
		}
		else
		{
			targetCollider = null;
			targetColliderPos = Vector3.forward*100;
			if (autoOn)
			{
				shootModeIndex = 0;
			}
		}
	}

	/// <summary>
	/// Asks the spawner for the nearest object and its line object by mainAllyPosX and picks a
	/// target collider. Unless boosting, it sets run speed to the object's z minus a size margin,
	/// capped at MAXSPEED; for example z 20 with margin 16 runs at 4. At a speed below 2 in auto
	/// mode the next ready ultimate is cast.
	/// </summary>
	public void ReTargetting()		//special case find in all lines
	{
		if (stageFinish)
			return;
		Transform[] bothObj = script_spawn.FindLineObj(mainAllyPosX);

		Transform closestLineObj = bothObj[1];
		closestObj = bothObj[0];
		if (closestObj != null)
		{
			// Stopping margin: 16 for ordinary objects, 34 for a multi-collider boss, 24 for a
			// boss targeted through its child, and 28 for a line object with its own collider.
			int chaScaleMod = 16;
			if (bossAppear)		//special look runner boss
			{
				if (script_bossCollider != null)
				{
					targetCollider = FindBossTargetCollider();
					chaScaleMod = 34;
				}
				else
				{
					Collider curCollider = closestLineObj.collider;
					if (curCollider == null)
					{
						targetCollider = closestLineObj.GetChild(0).collider;
						if (closestObj == boss)
						{
							chaScaleMod = 24;
						}
						else
						{
							chaScaleMod = 16;
						}
					}
					else
					{
						targetCollider = curCollider;
						chaScaleMod = 28;
					}
				}
			}
			else
			{
				targetCollider = closestLineObj.GetChild(0).collider;
			}

			if (!speedBoost)
			{
				float moveSpeed = closestObj.position.z-chaScaleMod;
				moveSpeed = Mathf.Min(moveSpeed, MAXSPEED);
				RunControl(moveSpeed);

				if (script_ui.GetAutoSkill() && autoOn && moveSpeed < 2 && !ultimateSkill_ing_ally)
				{
					UltimateSkillNext();
				}
			}

			if (targetCollider != null)		//main targeting
			{
				targetColliderPos = targetCollider.bounds.center;
			}
			else
			{
				targetColliderPos = Vector3.forward*100;
			}
			shootModeIndex = 1;
		}
		else
		{
			targetCollider = null;
			targetColliderPos = Vector3.forward*100;
			if (autoOn)
			{
				shootModeIndex = 0;
			}

			// With nothing ahead the allies run at full speed.
			if (!speedBoost)
			{
				RunControl(MAXSPEED);
			}
		}

		targetObj = closestLineObj;
	}


	/// <summary>
	/// Same target choice as ReTargetting but within a single line and without touching run speed.
	/// When the target changes in manual mode, the aim marker is shown and animated.
	/// </summary>
	public void ReTargettingArea()		//special case find in single area line
	{
		if (stageFinish)
			return;
		Transform[] bothObj = script_spawn.FindLineObjSingle(mainAllyPosX);
		
		Transform closestLineObj = bothObj[1];
		closestObj = bothObj[0];
		if (closestObj != null)
		{
			if (bossAppear)		//special look runner boss
			{
				if (script_bossCollider != null)
				{
					targetCollider = FindBossTargetCollider();
				}
				else
				{
					Collider curCollider = closestLineObj.collider;
					if (curCollider == null)
					{
						targetCollider = closestLineObj.GetChild(0).collider;
					}
					else
					{
						targetCollider = curCollider;
					}
				}
			}
			else
			{
				targetCollider = closestLineObj.GetChild(0).collider;
			}

			if (targetCollider != null)		//main targeting
			{
				targetColliderPos = targetCollider.bounds.center;
			}
			else
			{
				targetColliderPos = Vector3.forward*100;
			}
			shootModeIndex = 1;
		}
		else
		{
			targetCollider = null;
			targetColliderPos = Vector3.forward*100;
			if (autoOn)
			{
				shootModeIndex = 0;
			}
		}

		if (targetObj != closestLineObj)
		{
			if (!autoOn)
			{
				AimActive(true);
				aim.animation.Play();
			}
		}
		
		targetObj = closestLineObj;
	}

	/// <summary>
	/// Targets whatever the spawner reports as nearest, using the boss's part colliders when it is
	/// the boss; with nothing near, shooting goes idle.
	/// </summary>
	public void ReTargettingAll()
	{
		Transform nearObj = script_spawn.FindNearObj();

		if (nearObj != null)
		{
			if (nearObj == boss)
			{
				if (script_bossCollider != null)
				{
					targetCollider = FindBossTargetCollider();
				}
				else
				{
					targetCollider = nearObj.GetChild(0).collider;
				}
			}
			else
			{
				Collider curCollider = nearObj.collider;
				if (curCollider == null)
				{
					targetCollider = nearObj.GetChild(0).collider;
				}
				else
				{
					targetCollider = curCollider;
				}
			}

			shootModeIndex = 1;
		}
		else
		{
			shootModeIndex = 0;
		}

		targetObj = nearObj;
	}

	/// <summary>
	/// Enemies always target this controller once they are ready; allies target the current
	/// collider. Null means no target.
	/// </summary>
	public Transform GetTargetObj(int _chaIndex)
	{
		if (cha[_chaIndex]._isEnemy)
		{
			if (cha[_chaIndex]._ready)
			{
				return myTransform;
			}
			return null;
		}

		if (targetCollider != null)
		{
			return targetCollider.transform;
		}
		return null;
	}

	public void AimActive(bool _on)
	{
		aim.gameObject.SetActive(_on);
	}

	/// <summary>
	/// In mode 6 the dealer's death topples it and zooms the camera on it. Every call fails the
	/// stage.
	/// </summary>
	public void NpcDead()
	{
		switch (gameMode)
		{
			case 6 :			//deal
				StartCoroutine(DeadRotation(npc));
				script_cam.ZoomCam(false, new Vector3(-npc.position.x, 14f, -6), Vector3.up*4, npc, npc, 5f, 0.01f);
				npc = null;
				break;
			case 7 :
				break;
		}
		StageFail();
	}

	/// <summary>
	/// Marks the stage finished and stops running. In mode Normal a revive prompt can take over,
	/// leaving stageFinish set until Revive_CB clears it; otherwise the fail UI and FinishStage
	/// start.
	/// </summary>
	public void StageFail()			//easy fail
	{
		if (stageFinish)
		{
			return;
		}
		stageFinish = true;
		RunControl(0);

		if (gameMode == (int)eGameMode.Normal)
		{
			bool simpleRevive = script_ui.CheckRevive();
			if (simpleRevive)
			{
				return;
			}
		}

		StartCoroutine(script_ui.FinishStageUI(-1));
		StartCoroutine(FinishStage(false, 2f));
	}

	/// <summary>
	/// Normal mode only: needs at least 5 cash and asks the reward service to deduct 5, with
	/// Revive_CB as the callback.
	/// </summary>
	public void Revive()
	{
		if (gameMode != (int)eGameMode.Normal)
		{
			return;
		}

		int cash = GuildManager.Instance.GetCash();
		if (cash < 5)
		{
			return;
		}

		script_ui.ReviveComplete();
		RewardManager.Instance.SetCallbackAction(Revive_CB);
		PacketModel.CUserRewardPacket rewardData = new PacketModel.CUserRewardPacket();
		rewardData.reqType = eItemKind.FREE_REWARD_REQ;
		rewardData.isSave = true;
		rewardData.showUI = false;
		rewardData.AddReward(eItemKind.Cash, 0, -5);
		RewardManager.Instance.Create(rewardData, Revive_CB, null);
	}

	/// <summary>
	/// Adds 22 s and restarts the clock, then rebuilds each ally slot from allyTeamPlayers by index
	/// with a fresh body. Each revived ally is summoned with 3.5 s of super armor before
	/// stageFinish is cleared.
	/// </summary>
	public void Revive_CB()
	{
		deadAllyCount = 0;
		script_ui.PlusTime(22);
		script_ui.TimeStop(false);
		// Rebuilds every summoned ally slot from allyTeamPlayers.
		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._body != null)
			{
				Destroy(cha[i]._body.gameObject);
			}
			CharacterManager.Instance.SetCharacterFromDetail(-1, 0, allyTeamPlayers[i]);
			SetCharacter(cha[i], i, allyTeamPlayers[i], false);
			StartCoroutine(SummonCha(0 , 0.3f, 0.5f, i, false));
			StartCoroutine(SuperArmor_revive(i));
		}
		stageFinish = false;
		script_ui.ResetStarCount();
		ResetCam(3);
	}

	/// <summary>
	/// Super armor is removed after 3.5 s unless an ultimate has started in the meantime.
	/// </summary>
	private IEnumerator SuperArmor_revive(int _chaIndex)
	{
		cha[_chaIndex]._superArmor = true;
		yield return new WaitForSeconds(3.5f);
		if (!cha[_chaIndex]._ultimateSkillOn)
		{
			cha[_chaIndex]._superArmor = false;
		}
	}

	/// <summary>
	/// Fails the stage with no stageFinish guard and no revive prompt.
	/// </summary>
	public void StageFailDirect()
	{
		StartCoroutine(script_ui.FinishStageUI(-1));
		StartCoroutine(FinishStage(false, 2f));
	}

	public bool IsFinishStage()
	{
		return stageFinish;
	}

	/// <summary>
	/// Records a victory mission and starts the win sequence once. Modes 6, 7 and 8 drop the game
	/// camera and spin the view forward; other modes zoom on the boss or the main ally. All living
	/// allies stow weapons, leave their ride and face forward.
	/// </summary>
	public void StageClear()
	{
		if (stageFinish)
		{
			return;
		}

		script_cam.ResetVibration();
		DordeRex.Singleton<KnightMissionManager>.Instance.MissionAchieve ((int)eMissionKind.victory_count, 1);

		Vector3 bossPos = new Vector3(0,8,10);
		if (boss != null)
		{
			bossPos = boss.position;
			bossPos.y = 8;
		}

		script_cam.SetPosX(Vector3.zero);

		float finishDelay = 2f;
		switch (gameMode)
		{
			case 7 :
				MAXSPEED *= 1.5f;
				RunControl(MAXSPEED);
				runSpeed = 0;

				// The game camera component is destroyed and script_cam set to null; later paths
				// check script_cam before using it.
				Destroy(((Transform)(Camera.main.transform)).GetComponent<Camera_Main>());
				script_cam = null;
				StartCoroutine(StageClear_RunForward());
				finishDelay = 0.5f;
				break;

			case 6 :			//deal
			case 8 :			//raid
				RunControl(MAXSPEED);
				
				Destroy(((Transform)(Camera.main.transform)).GetComponent<Camera_Main>());
				script_cam = null;
				StartCoroutine(StageClear_RunForward());
				finishDelay = 0.5f;
				break;

			default :
				RunControl(0);
				if (!speedBoost)
				{
					script_cam.ZoomCam(true, new Vector3(0, 12, 4), bossPos, null, null, 3, 0.01f);
				}
				else
				{
					// The camera is placed on the side opposite to where it currently looks in x.
					short camDx = -3;
					if (Camera.main.transform.forward.x < 0)
					{
						camDx = 3;
					}

					script_cam.ZoomCam(true, new Vector3(camDx, 3, 9), Vector3.zero, cha[mainAllyIndex]._face, cha[mainAllyIndex]._body, 3f, 1f);
				}
				script_ui.LastHitBonus();
				StartCoroutine(StageClear_ChaZoom());
				finishDelay = 2f;
				break;
		}

		StartCoroutine(script_ui.FinishStageUI(1));
		StartCoroutine(FinishStage(true, finishDelay));
		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._life == false)
			{
				continue;
			}

			SwitchWeaponLink(i);
			if (cha[i]._rideOn == true)
			{
				RideTarget(null, null, null);
			}
			cha[i]._face.GetComponent<Animator>().enabled = true;
			cha[i]._face.GetComponent<Emotion>().EmotionOn(eEmotionKind.noface, 0.0f);
			cha[i]._body.rotation = Quaternion.identity;
		}
		script_sound.SkillImpact();
	}

	/// <summary>
	/// One second after clear, lines up living allies: the main one at the origin and the others
	/// alternating at x ±3, z -2. They then turn their heads toward the camera every frame until
	/// the scene changes.
	/// </summary>
	private IEnumerator StageClear_ChaZoom()
	{
		yield return new WaitForSeconds(1);
		short zoomDx = -3;
		if (Camera.main.transform.forward.x < 0)
		{
			zoomDx = 3;
		}
		script_cam.ZoomCam(true, new Vector3(zoomDx, 3, 9), Vector3.zero, cha[mainAllyIndex]._face, cha[mainAllyIndex]._body, 3f, 1f);

		if (cha[mainAllyIndex]._anim != null)
		{
			cha[mainAllyIndex]._anim.Play("victory", 1);
		}
		
		int sideX = 3;
		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._life == false)
			{
				continue;
			}
			cha[i]._lookWeight = 1;
			cha[i]._drawWeapon = 0;
			StartCoroutine(SwitchWeaponAction(i, false, 0.5f));

			Vector3 chaPos = Vector3.zero;;

			if (i != mainAllyIndex)
			{
				sideX *= -1;
				chaPos = new Vector3(sideX, 0, -2);
			}

			cha[i]._body.position = chaPos;
			cha[i]._body.rotation = Quaternion.identity;
		}

		while(true)
		{
			for (int i=0; i<allyChaCount; ++i)
			{
				if (cha[i]._life == false)
				{
					continue;
				}

				cha[i]._curLookWeight =  Mathf.MoveTowards(cha[i]._curLookWeight, cha[i]._lookWeight, Time.deltaTime*3);
				cha[i]._anim.SetLookAtPosition(Camera.main.transform.position);
				cha[i]._anim.SetLookAtWeight(cha[i]._curLookWeight);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Keeps orbiting the main camera around the world centre at MAXSPEED degrees per second until
	/// the scene changes; timeScale is reset first in case a tutorial slowed it.
	/// </summary>
	private IEnumerator StageClear_RunForward()
	{
		
		Transform mainCam = Camera.main.transform;
		Time.timeScale = 1;
		while (true)
		{
			yield return null;
			mainCam.RotateAround(-Vector3.up*MAX.WORLDRADIUS, -Vector3.right, Time.deltaTime*MAXSPEED);
		}
	}

	/// <summary>
	/// Stops control and input, idles every living slot and tells the spawner the result. After
	/// _delay it leaves for the house scene; only non-tutorial modes store the stage result first.
	/// </summary>
	private IEnumerator FinishStage(bool _clear, float _delay)
	{
		stageFinish = true;
		script_spawn.Rotation_RunY(0);
		MarkOn(false);
		controlEnable = false;

		SendMessage("ControlStop", SendMessageOptions.DontRequireReceiver);

		// One frame passes before the slots are idled, so anything already queued this frame
		// finishes first.
		yield return null;
		
		shootModeIndex = 0;
		for (int i=0; i<cha.Count; ++i)
		{
			if (cha[i]._life == false)
			{
				continue;
			}
			if (cha[i]._anim != null)
			{
				SetShootMode(i, 0);
				cha[i]._anim.SetFloat(hash_moveSpeed, runSpeed);
			}
			cha[i]._lookWeight = 0;
			cha[i]._curLookWeight = 0;
			cha[i]._ready = false;
			cha[i]._pt_burst.particleSystem.Stop();
		}

		if (_clear)
		{
			yield return new WaitForSeconds(0.6f);
		}
		
		int status = _clear ? (int)EnumResult.Win : (int)EnumResult.Lose;

		script_spawn.FinishStage(status);
		EraseAllBullet();

		yield return new WaitForSeconds(_delay);
		if (script_cam != null)
		{
			script_cam.StageFinish();
		}

		if(gameMode == (int)eGameMode.Tutorial3Char)
		{
			if(GameManager.Instance.GetAdjust())
			{	
				AdjustEvent adjustEvent = new AdjustEvent("ADJUST_EVENT_TOKEN");
				Adjust.trackEvent(adjustEvent);
			}
			FacebookMng.LogEvent_CompletedTutorial("First Battle", true);
			GameManager.Instance.MoveScene(NamingList.HOUSE);
		}
		else if(gameMode == (int)eGameMode.Tutorial)
		{
			GameManager.Instance.MoveScene(NamingList.HOUSE);
		}
		else
		{
			StageManager.Instance.SetStageResult(_clear);
			GameManager.Instance.MoveScene(NamingList.HOUSE);
		}
	}

	/// <summary>
	/// Ends a riding stage as a win: zooms on the main ally, stops Input_Riding and halts running.
	/// </summary>
	public void FinishRideStage()
	{
		short camDx = -5;
		if (Camera.main.transform.forward.x < 0)
		{
			camDx = 5;
		}

		script_cam.ZoomCam(true, new Vector3(camDx, 3, 8), Vector3.zero, cha[mainAllyIndex]._face, cha[mainAllyIndex]._body, 3f, 1f);
		stageFinish = true;
		GetComponent<Input_Riding>().StageFinish();
		StartCoroutine(FinishStage(true, 2f));
		RunControl(0);
	}

	/// <summary>
	/// Shooting is allowed only with the weapon fully drawn (_drawWeapon 2) and before the stage
	/// ends. Animator and _ready update only when the mode changes; the first change marks the slot
	/// ready to be hit.
	/// </summary>
	private void SetShootMode(int _chaIndex, short _mode)
	{
		if (cha[_chaIndex]._drawWeapon != 2 || stageFinish)
		{
			_mode = 0;
		}
		if ((short)cha[_chaIndex]._shootMode != _mode)
		{
			cha[_chaIndex]._shootMode = _mode;
			cha[_chaIndex]._anim.SetInteger(hash_shootMode, _mode);
			cha[_chaIndex]._ready = true;
		}
	}

	public void TriggerOn(int _chaIndex, Transform otherTrans)
	{
		otherTrans.SendMessage("Homing", cha[_chaIndex]._body, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Plays the coin effect and adds coins: type 0 gives 10, 1 gives 50, 2 gives 100, 3 gives 200,
	/// and unknown types give 10. Types 10 to 13 add a stone of kind 0 to 3 and return. Gold boost
	/// applies only for a real slot (_chaIndex &gt;= 0).
	/// </summary>
	public void GetItem(int _itemType, Transform _cha, int _chaIndex)
	{
		pt_getCoin.position = _cha.position+Vector3.up*5;
		pt_getCoin.particleSystem.Play();
		script_sound.GetCoin();
		
		int itemValue = 10;
		
		switch (_itemType)
		{
			case 0 :
				itemValue = 10;
				break;
			case 1 :
				itemValue = 50;
				break;
			case 2 :
				itemValue = 100;
				break;
			case 3 :
				itemValue = 200;
				break;

			case 10:
			case 11:
			case 12:
			case 13:
				script_ui.SetAddStone(1, _itemType-10);
				return;
			default :
				break;					
		}
		
		float boostValue = 0;
		if (_chaIndex >= 0)
		{	
			boostValue = cha[_chaIndex]._knightPlayer.GetAbilityValue(eAbilityType.gold_boost);
		}

		script_ui.SetAddCoin(itemValue, boostValue);
	}

	/// <summary>
	/// In pvp, control cannot be switched this way.
	/// </summary>
	public void SetControlEnable(bool _on)
	{
		if(gameMode != (int)eGameMode.Pvp)
		{
			controlEnable = _on;
		}
	}

	public bool GetControlEnable()
	{
		return controlEnable;
	}

	/// <summary>
	/// Starts or ends a speed boost. The first two children of this transform (boost visuals)
	/// follow it, and allies become armored, stop attacking and animate at 1.6×. Ending resets
	/// camera and row gap and returns to auto only if no key is held.
	/// </summary>
	private void ChangeRunSpeed(bool _on, int _speed)
	{
		speedBoost = _on;
		myTransform.GetChild(0).gameObject.SetActive(speedBoost);
		myTransform.GetChild(1).gameObject.SetActive(speedBoost);
		
		if (_on)
		{
			autoOn = false;
			RunControl(_speed);
			rowZ = -7;
			script_cam.ZoomCam(false, new Vector3(0,20,-30), new Vector3(0,-5f,10), null, null, 3f, 1f);
			for (int i=0; i<allyChaCount; ++i)
			{
				cha[i]._lookWeight = 0;
				cha[i]._superArmor = true;
				cha[i]._attackStop = true;
				cha[i]._anim.speed= 1.6f;
			}
		}
		else
		{
			ResetCam(3);
			rowZ = -3;
			for (int i=0; i<allyChaCount; ++i)
			{
				cha[i]._lookWeight = 1;
				cha[i]._superArmor = false;
				cha[i]._attackStop = false;
				cha[i]._anim.speed= 1;
			}
			autoOn = !Input.anyKey;
		}
	}

	/// <summary>
	/// Boosts to _speed for _duration seconds, then ends the boost.
	/// </summary>
	private IEnumerator ChangeRunSpeed_Delay(int _speed, float _duration)
	{
		ChangeRunSpeed(true, _speed);
		yield return new WaitForSeconds(_duration);
		ChangeRunSpeed(false, -1);
	}

	/// <summary>
	/// In mode 14 a crash kills outright, with the same guards as BulletHit except the shield; it
	/// does nothing while boosting.
	/// </summary>
	public void Crash(int _chaIndex)
	{
		if (gameMode != 14)
		{
			return;
		}

		if (speedBoost)
		{
			return;
		}

		if(!cha[_chaIndex]._life || !(bool)cha[_chaIndex]._ready || stageFinish)
		{
			return;
		}
		if (cha[_chaIndex]._behit)
		{
			cha[_chaIndex]._behit = false;
			return;
		}
		if (cha[_chaIndex]._ultimateSkillOn)
		{
			return;
		}
		if (cha[_chaIndex]._superArmor)
		{
			return;
		}

		Dead(_chaIndex);
		return;
	}
	
	/// <summary>
	/// Decides whether an ally hit counts. Dead, unready, blinking (_behit, which also uses it up),
	/// casting or armored slots ignore it. An active shield absorbs it, and boosting ignores it.
	/// Pvp bullets may be dodged; other bullets push the ally back or trigger an auto ultimate.
	/// Returns true when the hit registered, including shield and nullify.
	/// </summary>
	public bool BulletHit(bulletStat _bullet, int _chaIndex)
	{
		if(!cha[_chaIndex]._life || !(bool)cha[_chaIndex]._ready || stageFinish)
		{
			return false;
		}
		if (cha[_chaIndex]._behit)
		{
			cha[_chaIndex]._behit = false;
			return false;
		}
		if (cha[_chaIndex]._ultimateSkillOn)
		{
			return false;
		}
		if (cha[_chaIndex]._superArmor)
		{
			return false;
		}

		// shield effect
		if (cha[_chaIndex]._shieldCount > 0 && cha[_chaIndex]._extraEf != null 
		    	&& cha[_chaIndex]._extraEf.gameObject.activeInHierarchy)
		{
			cha[_chaIndex]._extraEf.gameObject.SetActive(false);
			script_ef.EffectOn((int)EffectKind.shieldDef, cha[_chaIndex]._extraEf.position);
			cha[_chaIndex]._shieldCount = 0;
			return true;
		}
		// shield effect END
		
		if (speedBoost)
		{
			return false;
		}

		Transform ch = cha[_chaIndex]._body;
		int heightPos = 0;
		if (_bullet._isPvpBullet)
		{
			// evade
			if (!cha[_chaIndex]._evadeCool && gameMode == (int)eGameMode.Pvp && UnityEngine.Random.Range(0,100) > 84)
			{
				// About 15% of pvp hits (rolls 85..99) in Pvp mode roll the ally 8 left or right
				// and 1 + |x|/2 forward, while evade is off cooldown.
				int dir = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
				Vector3 evadeTargetPos = cha[_chaIndex]._body.position + new Vector3(dir*8, 0, 1+Mathf.Abs(cha[_chaIndex]._chaTargetPos.x)*0.5f);
				StartCoroutine(Rolling(_chaIndex, evadeTargetPos));
				return false;
			}
			heightPos = 1;
		}
		else
		{
			if (ultimateSkill_ing_ally)
			{
				return false;
			}

			Vibration(false);
			if (autoOn)
			{
				cha[_chaIndex]._fixPos = true;
				// In auto mode with auto skill on, a ready ultimate is cast instead of taking
				// damage.
				if (script_ui.GetAutoSkill() && cha[_chaIndex]._ultimateSkillReady)
				{
					UltimateSkillCast(_chaIndex);
					return false;
				}
			}
			
			// Non-pvp hits knock the ally back: 1 unit now and 3 on its target z.
			cha[_chaIndex]._childCollider.position -= Vector3.forward*1;
			cha[_chaIndex]._chaTargetPos.z -= 3;
			heightPos = 0;
		}

		Vector3 damageEfPos = ch.position + new Vector3(0, 2, 2);
		ef_guard.position = damageEfPos;
		ef_criticalFog.position = damageEfPos;
		ef_guard.gameObject.SetActive(true);
		ef_criticalFog.gameObject.SetActive(true);
		
		// Nullify chance in percent; for example 20 cancels hits on rolls 0..19, still flashing
		// the character.
		float nullifyDamage = cha[_chaIndex]._knightPlayer.GetAbilityValue(TalvoLio.eAbilityType.nullify_damage);
		int calcDamage = _bullet._damage;
		if (nullifyDamage>0f && UnityEngine.Random.Range(0, 100) < nullifyDamage)
		{
			calcDamage = 0;
			script_ui.SkillTxtOn(_chaIndex, TalvoLio.eAbilityType.nullify_damage);
			StartCoroutine(Recover(_chaIndex, exToonTexAll, _bullet._isPvpBullet));
			return true;
		}

		if (_bullet._explode)
		{
			//explode guard
			float explode_guard = cha[_chaIndex]._knightPlayer.GetAbilityValue(TalvoLio.eAbilityType.explode_guard);
			if (explode_guard > 0f)
			{
				// Explosion guard cuts damage by its percentage; for example 30 turns 200 into
				// 140.
				calcDamage = (int)((100f-explode_guard)*0.01f*calcDamage);
				script_ui.SkillTxtOn(_chaIndex, TalvoLio.eAbilityType.explode_guard);
			}
		}
		Debug.Log(calcDamage);
		bool isDead = script_ui.Damage(calcDamage, _chaIndex, heightPos, damageEfPos);
		if (isDead)
		{
			Dead(_chaIndex);
		}
		else
		{
			StartCoroutine(Recover(_chaIndex, exToonTexAll, _bullet._isPvpBullet));

			float rageSkill = cha[_chaIndex]._knightPlayer.GetAbilityValue(TalvoLio.eAbilityType.rage);
			// Rage boosts power for 3 s unless a previous rage boost is still in its after-damage
			// window.
			if (rageSkill > 0 && !cha[_chaIndex]._afterDamage)
			{
				StartCoroutine(PowerBoostDuration(_chaIndex, (rageSkill*0.01f), true));
				script_ui.SkillTxtOn(_chaIndex, TalvoLio.eAbilityType.rage);
			}
		}
		return true;
	}

	/// <summary>
	/// Adds to the rage multiplier, clamped to 1..10, and shows the burst particle above 1.05. A
	/// dead slot is reset to 1 instead.
	/// </summary>
	public void PowerBoost(int _chaIndex, float _value)
	{
		if (!cha[_chaIndex]._life)
		{
			cha[_chaIndex]._powerBoost_rage = 1;
			cha[_chaIndex]._pt_burst.particleSystem.Stop();
			return;
		}
		cha[_chaIndex]._powerBoost_rage +=_value;
		cha[_chaIndex]._powerBoost_rage = Mathf.Clamp(cha[_chaIndex]._powerBoost_rage, 1, 10);
		if (cha[_chaIndex]._powerBoost_rage > 1.05f)
		{
			cha[_chaIndex]._pt_burst.particleSystem.Play();
		}
		else
		{
			cha[_chaIndex]._pt_burst.particleSystem.Stop();
		}
	}

	/// <summary>
	/// Boosts every slot on one side: allies 0..allyChaCount-1, or enemies after them.
	/// </summary>
	public void PowerBoostAll(float _value, bool _isEnemy)
	{
		if (!_isEnemy)
		{
			for (int i=0; i<allyChaCount; ++i)
			{
				PowerBoost(i, _value);
			}
		}
		else
		{
			int max = allyChaCount+enemyChaCount;
			for (int i=allyChaCount; i<max; ++i)
			{
				PowerBoost(i, _value);
			}
		}
	}

	/// <summary>
	/// Adds _value for 3 s and then removes it. _afterDamage is cleared 3 s after that, and while
	/// it is set BulletHit skips further rage boosts.
	/// </summary>
	private IEnumerator PowerBoostDuration(int _chaIndex, float _value, bool _afterDamage)
	{
		cha[_chaIndex]._afterDamage = _afterDamage;
		PowerBoost(_chaIndex, _value);
		yield return new WaitForSeconds(3f);
		PowerBoost(_chaIndex, -_value);

		if ((cha[_chaIndex]._afterDamage = true))
		{
			yield return new WaitForSeconds(3f);
			cha[_chaIndex]._afterDamage = false;
		}
	}
	
	/// <summary>
	/// Flashes the slot with _tex: 0.2 s for pvp bullets, or 0.05 s with a block pose and paused
	/// attacks for others. _behit is set during the flash, so a second hit in that window is
	/// absorbed by BulletHit.
	/// </summary>
	private IEnumerator Recover(int _chaIndex, Texture _tex, bool _isPvpBullet)
	{
		if (cha[_chaIndex]._behit)
		{
			yield break;
		}

		float delay = 0.2f;
		if (!_isPvpBullet) 
		{
			delay = 0.05f;
			cha[_chaIndex]._anim.Play("block");
			cha[_chaIndex]._anim.SetLayerWeight(1, 0);
			cha[_chaIndex]._attackStop = true;
		}
		
		cha[_chaIndex]._behit = true;
		ColorChange(_chaIndex, _tex);
		yield return new WaitForSeconds(delay);
		
		if (!_isPvpBullet) 
		{
			ResetMotion(_chaIndex);
		}
		cha[_chaIndex]._behit = false;
		ColorChange(_chaIndex, defaultToonTex);
	
	}

	/// <summary>
	/// Restores look weight, upper-body layer and attacks after a pose, except while an ultimate is
	/// running.
	/// </summary>
	private void ResetMotion(int _chaIndex)
	{
		if (!cha[_chaIndex]._ultimateSkillOn)
		{
			cha[_chaIndex]._fixPos = false;
			cha[_chaIndex]._lookWeight = 1;
			cha[_chaIndex]._anim.SetLayerWeight(1, 1);
			cha[_chaIndex]._attackStop = false;
		}
	}

	/// <summary>
	/// Waits for any running ultimate to finish before the slot dies.
	/// </summary>
	public IEnumerator DeadReady(int _chaIndex)
	{
		while (cha[_chaIndex]._ultimateSkillOn)
		{
			yield return null;
		}

		Dead(_chaIndex);
	}

	/// <summary>
	/// Kills a slot once (a second call returns early): it stops boosts, pet, burst bullet, extras
	/// and ultimate registration, plays the death pose, disables colliders and clears every action
	/// flag. Allies may then fail the stage, pass the main role or pull in a reserve; enemies may
	/// clear the stage or pull in a reserve. Survivors with dead_rage get their one-time boost.
	/// </summary>
	private void Dead(int _chaIndex)
	{
		if (cha[_chaIndex]._life)
		{
			SetShootMode(_chaIndex, 0);
			cha[_chaIndex]._anim.SetLayerWeight(1, 0);
			cha[_chaIndex]._life = false;

			cha[_chaIndex]._pt_burst.particleSystem.Stop();

			cha[_chaIndex]._powerBoost_rage = 1;
			cha[_chaIndex]._powerBoost_normal = 1;
			cha[_chaIndex]._powerBoost_freeStyle = 1;
		}
		else
		{
			return;
		}
		
		if (cha[_chaIndex]._knightPlayer.pet != null)
		{
			cha[_chaIndex]._knightPlayer.pet.GetComponent<PetMove_Stage>().DestroyObj();
		}

		if (cha[_chaIndex]._bulletEx != null)
		{
			cha[_chaIndex]._bulletEx.SendMessage("Dead", SendMessageOptions.DontRequireReceiver);
		}
		if (cha[_chaIndex]._extraEf != null)
		{
			cha[_chaIndex]._extraEf.gameObject.SetActive(false);
		}
		script_magic.RemoveUltimateSkill(_chaIndex);
		
		script_ui.Dead(_chaIndex, cha[_chaIndex]._isEnemy);
		cha[_chaIndex]._anim.Play("dead");
		cha[_chaIndex]._body.GetComponent<Cha_Animator_Receiver>().Erase();
		cha[_chaIndex]._face.GetComponent<Emotion>().EmotionOn(eEmotionKind.tired, 5);
		cha[_chaIndex]._body.collider.enabled = false;
		cha[_chaIndex]._childCollider.gameObject.SetActive(false);
		StartCoroutine(DeadRotation(cha[_chaIndex]._body));

		if (cha[_chaIndex]._shadow != null)
		{
			Destroy(cha[_chaIndex]._shadow.gameObject);
		}

		// The first hair child is removed so the dead body no longer collides.
		if (cha[_chaIndex]._knightPlayer.hair.childCount > 0)
		{
			Destroy(cha[_chaIndex]._knightPlayer.hair.GetChild(0).gameObject);	//soft head, foot Collider
		}
		
		cha[_chaIndex]._behit = false;
		cha[_chaIndex]._fixPos = false;
		cha[_chaIndex]._attackStop = false;
		cha[_chaIndex]._exAttack = false;
		cha[_chaIndex]._ultimateSkillReady = false;
		cha[_chaIndex]._ultimateSkillOn = false;
		cha[_chaIndex]._superArmor = false;
		cha[_chaIndex]._dodgeAttack = false;
		cha[_chaIndex]._rideOn = false;

		if (!cha[_chaIndex]._isEnemy)		// Player Dead
		{
			deadAllyCount++;
			cha[_chaIndex]._face.GetComponent<Animator>().enabled = true;

			// Compared with the roster total, so in total-battle modes the stage fails only when
			// reserves are exhausted too.
			if (deadAllyCount >= allyChaCount_total)		//player all dead
			{
				script_cam.ZoomCam(false, new Vector3(-cha[_chaIndex]._body.position.x, 14f, -6), Vector3.up*4, cha[_chaIndex]._body, cha[_chaIndex]._body, 5f, 0.01f);
				StageFail();
				return;
			}

			if (_chaIndex == mainAllyIndex)
			{
				// In mode 1, losing the main ally fails the stage even if others live.
				if (gameMode == 1)
				{
					script_cam.ZoomCam(false, new Vector3(-cha[_chaIndex]._body.position.x, 14f, -6), Vector3.up*4, cha[_chaIndex]._body, cha[_chaIndex]._body, 5f, 0.01f);
					StageFail();
					return;
				}
				ChangeMainIndex(false);
			}

			float tagDelay = 0.2f;
			// Without reserves the camera briefly frames the fallen ally and the next tag would
			// wait 1.2 s; with reserves the first unused knight replaces this slot after 0.2 s.
			if (!totalBattle)
			{
				script_cam.ZoomCam(false, new Vector3(-cha[_chaIndex]._body.position.x, 14f, -6), Vector3.up*4, cha[_chaIndex]._body, cha[_chaIndex]._body, 5f, 0.01f);
				StartCoroutine(ResetCamDelay(0.05f));
				tagDelay = 1.2f;
			}
			else
			{
				int maxPlayerCount = KnightManager.Instance.GetCount();
				for (int i=0; i<maxPlayerCount; ++i)
				{
					KnightPlayer nextPlayer = null;
					if (gameMode == (int)eGameMode.Defence)
					{
						nextPlayer = KnightManager.Instance.GetDefencePlayer(i);
					}
					else if(gameMode == (int)eGameMode.Pvp)
					{
						nextPlayer = KnightManager.Instance.GetPvpPlayer(i);
					}
					else if (gameMode == 20)		//raid mode
				    {
				        nextPlayer = KnightManager.Instance.GetRaidPlayer(i);
				    }
					else
					{
						nextPlayer = KnightManager.Instance.ltKnightPlayer[i];
					}

					if (nextPlayer.used == false)
					{
						StartCoroutine(TagCharacter(tagDelay, _chaIndex, false, nextPlayer));
						break;
					}
				}
			}

			for (int i=0; i<allyChaCount; ++i)
			{
				float onTimeSkill = cha[i]._knightPlayer.GetAbilityValue(eAbilityType.dead_rage);
				if (onTimeSkill > 0 && cha[i]._life && !cha[i]._onTimeSkillUse)
				{
					cha[i]._onTimeSkillUse = true;
					PowerBoost(i, onTimeSkill*0.01f);
				}
			}
		}
		else	// Monster Dead
		{
			script_spawn.RemoveEtcObj(cha[_chaIndex]._body);
			
			deadEnemyCount++;
			// All enemies down, including reserves counted in enemyChaCount_total, wins the stage.
			if (deadEnemyCount >= enemyChaCount_total)	//player win
			{
				StageClear();
				return;
			}

			if (_chaIndex == mainEnemyIndex)
			{
				ChangeMainIndex(true);
			}

			if (totalBattle)
			{
				int maxPlayerCount = PvpManager.Instance.enemyKnight.GetCount();
				for (int i=0; i<maxPlayerCount; ++i)
				{
					KnightPlayer nextPlayer = PvpManager.Instance.enemyKnight.GetPvpPlayer(i);
					if (nextPlayer.used == false)
					{
						StartCoroutine(TagCharacter(0.2f, _chaIndex, true, nextPlayer));
						break;
					}
				}
			}

			int beginIndex = allyChaCount;
			int maxChaCount = allyChaCount+enemyChaCount;
			for (int i=beginIndex; i<maxChaCount; ++i)
			{
				float onTimeSkill = cha[i]._knightPlayer.GetAbilityValue(eAbilityType.dead_rage);
				if (onTimeSkill > 0 && cha[i]._life && !cha[i]._onTimeSkillUse)
				{
					cha[i]._onTimeSkillUse = true;
					PowerBoost(i, onTimeSkill*0.01f);
				}
			}
		}
	}

	/// <summary>
	/// Marks the reserve used at once, so a second death during the delay picks another knight.
	/// After the delay it replaces the slot with a fresh one, pre-charges half the ultimate gauge
	/// and summons it.
	/// </summary>
	private IEnumerator TagCharacter(float _delay, int _chaIndex, bool _isEnemy, KnightPlayer _player)
	{
		tagOn = true;
		_player.used = true;
		yield return new WaitForSeconds(_delay);

		cha[_chaIndex] = new stageCharacter();
		SetCharacter(cha[_chaIndex], _chaIndex, _player, _isEnemy);

		script_ui.ChargeUltimate(_chaIndex, 0.5f);
		yield return null;
		StartCoroutine(SummonCha(0 , 0.3f, 0.5f, _chaIndex, _isEnemy));
	}

	/// <summary>
	/// Topples the body around the world centre with a speed that starts at 20 and falls by 40 per
	/// second (about 0.5 s). It then sinks it toward the centre for 1 s and destroys it. Stops
	/// early if the stage finishes or the body is gone.
	/// </summary>
	private IEnumerator DeadRotation(Transform _cha)
	{
		float rotationSpeed = 20f;
		Vector3 rotAxis = _cha.forward.z > 0 ? -Vector3.right : Vector3.right;
		while (rotationSpeed > 0)
		{
			if (stageFinish)
			{
				yield break;
			}
			
			_cha.RotateAround(-Vector3.up*MAX.WORLDRADIUS, rotAxis, Time.deltaTime*rotationSpeed);
			rotationSpeed -= Time.deltaTime*40;
			yield return null;
		}
		
		Vector3 buryDIr = (Vector3.up*MAX.WORLDRADIUS+_cha.position)*-0.02f;
		float delay = 1f;
		_cha.parent = spawn;
		while (delay > 0)
		{
			delay -= Time.deltaTime;
			if (_cha != null)
			{
				_cha.position += buryDIr*Time.deltaTime;
			}
			else
			{
				yield break;
			}
			yield return null;
		}
		Destroy(_cha.gameObject);
	}

	/// <summary>
	/// Makes the living ally holding _player the main one; nothing changes if none matches.
	/// </summary>
	private void ChangeMainPlayer(KnightPlayer _player)
	{
		for (int i=0; i<allyChaCount; ++i)
		{
			if (cha[i]._life == true)
			{
				if (cha[i]._knightPlayer == _player)
				{
					mainAllyIndex = i;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Passes the main role to the next living slot round-robin. For enemies the index wraps inside
	/// the enemy range; for example with 3 allies and 3 enemies, main 4 tries 5 and then 3.
	/// </summary>
	private void ChangeMainIndex(bool _isEnemy)
	{
		int index = 0;
		if (!_isEnemy)
		{
			index = mainAllyIndex;
			for (int i=0; i<allyChaCount; ++i)
			{
				index = (index+1)%allyChaCount;
				if (cha[index]._life == true)
				{
					mainAllyIndex = index;
					cha[index]._autoMove = false;
					break;
				}
			}
		}
		else
		{
			index = mainEnemyIndex;
			for (int i=0; i<enemyChaCount; ++i)
			{
				index = ((index+1)%enemyChaCount)+allyChaCount;
				if (cha[index]._life == true)
				{
					mainEnemyIndex = index;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns 0 once as many allies as there are slots have died, otherwise the main ally.
	/// </summary>
	public int SetEnemyTargetIndex()
	{
		if (deadAllyCount >= allyChaCount)
		{
			return 0;
		}

		return mainAllyIndex;
	}

	public Transform SetEnemyTarget(int _chaIndex)
	{
		return cha[_chaIndex]._body;
	}

	public Transform GetUltimateSkillCha()
	{
		return cha[allyIndex_ultimateSkill]._body;
	}

	public Transform GetKnight(int _chaIndex)
	{
		return cha[_chaIndex]._body;
	}

	/// <summary>
	/// Casts the first ready ultimate among living allies, starting after the last caster; for
	/// example with last caster 1 and three allies, it checks 2, 0, then 1. The main x snaps to the
	/// helper marker first.
	/// </summary>
	public void UltimateSkillNext()
	{
		for (int i=0; i<allyChaCount; ++i)
		{
			int nextAllyIndex = (allyIndex_ultimateSkill+1+i)%allyChaCount;
			if (cha[nextAllyIndex]._life == false)
			{
				continue;
			}

			if (cha[nextAllyIndex]._ultimateSkillReady)
			{
				mainAllyPosX = helper.position.x;

				UltimateSkillCast(nextAllyIndex);
				break;
			}
		}
	}

	/// <summary>
	/// In pvp a ready ultimate fires at once unless the stage is over.
	/// </summary>
	public void UltimateSkillReady(bool _on, int _chaIndex)
	{
		cha[_chaIndex]._ultimateSkillReady = _on;
		if (_on)
		{
			if (stageFinish)
			{
				return;
			}

			if (gameMode == (int)eGameMode.Pvp)
			{
				UltimateSkillCast(_chaIndex);
			}
		}
	}

	/// <summary>
	/// Starts a slot's ultimate: face animator on, cast pose, a per-job camera offset, weapons
	/// switched, and the ready flag cleared. Ally casts also stop the world, tint the character and
	/// aim its x at the boss or target unless another ally is already casting. The game clock
	/// pauses and Cha_Magic prepares the skill at the slot's target position.
	/// </summary>
	public void UltimateSkillCast(int _chaIndex)
	{
		Debug.Log(cha[_chaIndex]._knightPlayer.GetJobName()+" // ultimate Start "+cha[_chaIndex]._ultimateSkillOn);
		if (cha[_chaIndex]._face != null)
		{
			cha[_chaIndex]._face.GetComponent<Animator>().enabled = true;
		}
		cha[_chaIndex]._ultimateSkillOn = true;
		Time.timeScale = 1;

		cha[_chaIndex]._curLookWeight = 0;
		cha[_chaIndex]._lookWeight = 0;
		cha[_chaIndex]._anim.Play("chargeAttack", 0);

		Vector3 zoomPos = new Vector3(3, 2, 4);
		Vector3 faceDummyPos = Vector3.zero;
		// For jobs marked onlyDoll the camera uses the face for both anchors instead of face and
		// body.
		bool onlyDoll = false;					//mummy has only doll cast
		eEmotionKind emotion = eEmotionKind.exciting;
		switch (cha[_chaIndex]._job)
		{
			case 1 :
				StartCoroutine(cha[_chaIndex]._face.GetComponent<Emotion>().LookRight(1));
				zoomPos = new Vector3(4, 1, 3);
				faceDummyPos = new Vector3(0f, -1f, 0f);
				break;
			case 2 :
				zoomPos = new Vector3(1, 1, 5);
				faceDummyPos = new Vector3(-0.5f, -1f, 0f);
				SwitchWeaponLink(_chaIndex);
				break;
			case 3 :
				zoomPos = new Vector3(3, 4, 8);
				faceDummyPos = new Vector3(0f, 2, 0f);
				onlyDoll = true;
				break;
			case 4 :
				zoomPos = new Vector3(3, 1, 6);
				faceDummyPos = new Vector3(0f, 0f, 1f);
				break;
			case 5 :
				zoomPos = new Vector3(-3, 2, 9);
				faceDummyPos = new Vector3(0f, 3f, -2f);
				break;
			case 6 :
				StartCoroutine(cha[_chaIndex]._face.GetComponent<Emotion>().LookLeft(1));
				zoomPos = new Vector3(0, 5, 7);
				faceDummyPos = new Vector3(0f, 0f, 0f);
				onlyDoll = true;
				break;
			case 7 :
				zoomPos = new Vector3(2, 1, 6);
				faceDummyPos = new Vector3(0f, 0f, 1f);
				break;
			case 8 :
				zoomPos = new Vector3(-3, 1, 6);
				faceDummyPos = new Vector3(0f, 2f, 1f);
				break;
			case 9 :
				zoomPos = new Vector3(2, 1, 7);
				faceDummyPos = new Vector3(0f, 1f, 0f);
				onlyDoll = true;
				break;
			case 10 :
				emotion = eEmotionKind.tired;
				zoomPos = new Vector3(0, 6, 8);
				onlyDoll = true;
				break;
			case 11 :
				zoomPos = new Vector3(3, 1, 5);
				StartCoroutine(RepeatFogOnStep(cha[_chaIndex]._body, 6, 0.2f));
				break;
			case 12 :
				zoomPos = new Vector3(1, 3, 7);
				faceDummyPos = new Vector3(0f, 1, 0f);
				onlyDoll = true; 
				break;
			default :
				break;
		}
		cha[_chaIndex]._fixPos = true;
		cha[_chaIndex]._attackStop = true;

		SwitchWeaponLink(_chaIndex);

		Emotion _face = cha[_chaIndex]._face.GetComponent<Emotion>();
		_face.EmotionOnDirect(emotion, 2);
		_face.SpeechOn();

		// Called with false, so this only clears the flag and never recurses into another cast.
		UltimateSkillReady(false, _chaIndex);
		script_ui.UseUltimateSkill(_chaIndex);

		if (!cha[_chaIndex]._isEnemy)
		{
			ultimateSkill_ing_ally = true;
			allyIndex_ultimateSkill = _chaIndex;
			cha[_chaIndex]._body.rotation = Quaternion.identity;

			//look main target
			bool otherIng = false;
			for (int i=0; i<allyChaCount; ++i)
			{
				if (i == _chaIndex)
				{
					continue;
				}

				if (cha[i]._ultimateSkillOn)
				{
					otherIng = true;
					break;
				}
			}

			if (!otherIng)
			{
				if(boss != null)
				{
					cha[_chaIndex]._chaTargetPos.x = boss.position.x;
				}
				else if (targetObj != null)
				{
					cha[_chaIndex]._chaTargetPos.x = targetObj.position.x;
				}
			}
			
			// The caster steps to z 1 before the camera is placed relative to its target position.
			cha[_chaIndex]._chaTargetPos.z = 1;
			
			ColorChange(_chaIndex, ultimateToonTex);
			BurstModeOn();
			script_cam.SetCamDirect(cha[_chaIndex]._chaTargetPos+new Vector3(0,8,12), cha[_chaIndex]._face.position);
			if (onlyDoll)
			{
				script_cam.ZoomCam(true, zoomPos, faceDummyPos, cha[_chaIndex]._face, cha[_chaIndex]._face, 5, 3f);
			}
			else
			{
				script_cam.ZoomCam(true, zoomPos, faceDummyPos, cha[_chaIndex]._face, cha[_chaIndex]._body, 5, 3f);
			}
			RunControl(0);
			EraseAllBullet();
			
			script_ui.set_gaugeEvade.gameObject.SetActive(false);
		}
		else
		{
			// Enemy casts only face the caster toward the player; the world keeps running.
			ultimateSkill_ing_enemy = true;
			enemyIndex_ultimateSkill = _chaIndex;
			cha[_chaIndex]._body.rotation = Quaternion.LookRotation(new Vector3(0, 1,-3));
		}
		
		cha[_chaIndex]._anim.SetLayerWeight(1, 0);
		cha[_chaIndex]._anim.SetBool("magicCastOn", true);
		
		script_ui.TimeStop(true);
		script_magic.UltimateSkillReady(_chaIndex, cha[_chaIndex]._chaTargetPos, cha[_chaIndex]._isEnemy);
	}

	/// <summary>
	/// Seconds the ultimate holds before UltimateSkillFinish releases the caster: 1.6 for jobs 9
	/// and 10, 1.8 for 4, 0.6 for 3 and 12, and 1 otherwise.
	/// </summary>
	private float UltimateSkillDuration(int _jobIndex)
	{
		float duration = 1;
		switch (_jobIndex)
		{
			case 9 :
			case 10 :
				duration = 1.6f;
				break;
			case 4 :
				duration = 1.8f;
				break;
			case 3 :
			case 12 :
				duration = 0.6f;
				break;

			default :
				duration = 1f;
				break;
		}
		return duration;
	}

	/// <summary>
	/// Called from animation at the moment of impact. It does nothing if the cast was already
	/// cleared, for example by Dead; otherwise it fires the skill and schedules the finish.
	/// </summary>
	public void UltimateSkillImPact(int _chaIndex)
	{
		Debug.Log(cha[_chaIndex]._knightPlayer.GetJobName()+" // ultimate Impact "+cha[_chaIndex]._ultimateSkillOn);
		if (!cha[_chaIndex]._ultimateSkillOn)
			return;
		ef_burstMode.position = cha[_chaIndex]._body.position+Vector3.up*5;
		ef_burstMode.gameObject.SetActive(true);
		script_magic.UltimateSkillOn(_chaIndex, cha[_chaIndex]._body.position, cha[_chaIndex]._isEnemy);
		script_sound.SkillImpact();
		StartCoroutine(UltimateSkillFinish(_chaIndex, UltimateSkillDuration(cha[_chaIndex]._knightPlayer.GetJobIndex())));
	}

	/// <summary>
	/// Clears bullets every 0.2 s for the duration (for example 1.8 s gives 9 passes), then
	/// releases the caster. For allies it restores the camera when no other ally is casting and
	/// applies party heals, after_time and after_power. It restarts shooting and the clock.
	/// </summary>
	private IEnumerator UltimateSkillFinish(int _chaIndex, float _delay)
	{
		Debug.Log(cha[_chaIndex]._knightPlayer.GetJobName()+" // ultimate Finsh! "+cha[_chaIndex]._ultimateSkillOn);
		while (_delay > 0)
		{
			EraseAllBullet();
			_delay -= 0.2f;
			yield return new WaitForSeconds(0.2f);
		}
		Debug.Log(cha[_chaIndex]._knightPlayer.GetJobName()+" // ultimate Finsh!complete "+cha[_chaIndex]._ultimateSkillOn);

		cha[_chaIndex]._lookWeight = 1;
		cha[_chaIndex]._anim.SetBool("magicCastOn", false);
		cha[_chaIndex]._ultimateSkillOn = false;
		ResetMotion(_chaIndex);

		if (!cha[_chaIndex]._isEnemy)
		{
			bool otherIng = false;
			for (int i=0; i<allyChaCount; ++i)
			{
				if (i == _chaIndex)
				{
					continue;
				}
				
				if (cha[i]._ultimateSkillOn)
				{
					otherIng = true;
					break;
				}
			}
			
			if (!otherIng)
			{
				ultimateSkill_ing_ally = false;

				ResetCam(3);
			}
			EraseAllBullet();

			ColorChange(_chaIndex, defaultToonTex);

			// Each ally with party_heal heals every ally once, one per frame, so two such allies
			// heal twice.
			for (int i=0; i<allyChaCount; ++i)
			{
				float mScale = cha[i]._knightPlayer.GetAbilityValue(eAbilityType.party_heal);
				if (mScale > 0)
				{
					for (int j=0; j<allyChaCount; ++j)
					{
						Ef_Heal(j);
						script_ui.HealRate(j, mScale);
						yield return null;
					}
				}
			}
			if (!stageFinish)
			{
				cha[_chaIndex]._face.GetComponent<Animator>().enabled = false;
			}

			// after time
			float after_time = cha[_chaIndex]._knightPlayer.GetAbilityValue(eAbilityType.after_time);
			// Bonus time halves with each use; for example 10 adds 10, then 5, then 2.5.
			if (after_time > 0)
			{
				script_ui.PlusTime(after_time*afterTimeCount);
				afterTimeCount *= 0.5f;
			}
		}
		else
		{
			bool otherIng = false;

			int beginIndex = allyChaCount+enemyChaCount;
			for (int i=allyChaCount; i<beginIndex; ++i)
			{
				if (i == _chaIndex)
				{
					continue;
				}
				
				if (cha[i]._ultimateSkillOn)
				{
					otherIng = true;
					break;
				}
			}
			
			if (!otherIng)
			{
				ultimateSkill_ing_enemy = false;
			}
			ultimateSkill_ing_enemy = false;

			int maxChaCount = allyChaCount+enemyChaCount;
			for (int i=allyChaCount; i<maxChaCount; ++i)
			{
				float mScale = cha[i]._knightPlayer.GetAbilityValue(eAbilityType.party_heal);
				if (mScale > 0)
				{
					for (int j=allyChaCount; j<maxChaCount; ++j)
					{
						if (cha[j]._life == true)
						{
							Ef_Heal(j);
							script_ui.HealRate(j, mScale);
							yield return null;
						}
					}
				}
			}
		}

		float after_power = cha[_chaIndex]._knightPlayer.GetAbilityValue(eAbilityType.after_power);
		if (after_power > 0)
		{
			StartCoroutine(PowerBoostDuration(_chaIndex, (after_power*0.01f), false));
		}
		SetShootMode(_chaIndex, shootModeIndex);
		script_ui.TimeStop(false);

		// In mode 2 the ultimate mark is shown again after each cast.
		if (gameMode == 2)		//only one shot
		{
			script_ui.ShowUltimateSkillMark();
		}
	}

	private void EraseAllBullet()
	{
		script_spawn.EraseAllBullet();
	}

	public bool IsUltimateSkilling()
	{
		return ultimateSkill_ing_ally;
	}
	/// <summary>
	/// Swaps body, hair, face and weapon shaders between the clear and normal toon shaders, hiding
	/// glasses and wings while clear.
	/// </summary>
	private void ClearCharacter(int _chaIndex, bool _on)
	{
		if (_on)
		{
			cha[_chaIndex]._body.GetChild(1).renderer.material.shader = shader_clearToon;
			cha[_chaIndex]._knightPlayer.hair.renderer.material.shader = shader_clearToon;
			cha[_chaIndex]._knightPlayer.face.GetChild(0).renderer.material.shader = shader_clearToon;
			if (cha[_chaIndex]._knightPlayer.glass != null)
			{
				cha[_chaIndex]._knightPlayer.glass.gameObject.SetActive(false);
			}
			if (cha[_chaIndex]._knightPlayer.wing != null)
			{
				cha[_chaIndex]._knightPlayer.wing.gameObject.SetActive(false);
			}
			if (cha[_chaIndex]._knightPlayer.weapon_L != null)
			{
				cha[_chaIndex]._knightPlayer.weapon_L.renderer.material.shader = shader_clearToon;
			}
			if (cha[_chaIndex]._knightPlayer.weapon_R != null)
			{
				cha[_chaIndex]._knightPlayer.weapon_R.renderer.material.shader = shader_clearToon;
			}
		}
		else
		{
			cha[_chaIndex]._body.GetChild(1).renderer.material.shader = shader_normalToon;
			cha[_chaIndex]._knightPlayer.hair.renderer.material.shader = shader_normalToon;
			cha[_chaIndex]._knightPlayer.face.GetChild(0).renderer.material.shader = shader_normalToon;
			if (cha[_chaIndex]._knightPlayer.glass != null)
			{
				cha[_chaIndex]._knightPlayer.glass.gameObject.SetActive(true);
			}
			if (cha[_chaIndex]._knightPlayer.wing != null)
			{
				cha[_chaIndex]._knightPlayer.wing.gameObject.SetActive(true);
			}
			if (cha[_chaIndex]._knightPlayer.weapon_L != null)
			{
				cha[_chaIndex]._knightPlayer.weapon_L.renderer.material.shader = shader_normalToon;
			}
			if (cha[_chaIndex]._knightPlayer.weapon_R != null)
			{
				cha[_chaIndex]._knightPlayer.weapon_R.renderer.material.shader = shader_normalToon;
			}
		}
	}

	/// <summary>
	/// Hides or shows the body's first two children and shadow; the camera resets unless an ally
	/// ultimate holds it.
	/// </summary>
	public void HideCharacter(int _chaIndex, bool _on)
	{
		if (!ultimateSkill_ing_ally)
		{
			ResetCam(3);
		}
		if (_on)
		{
			cha[_chaIndex]._body.GetChild(0).gameObject.SetActive(false);
			cha[_chaIndex]._body.GetChild(1).gameObject.SetActive(false);
			if (cha[_chaIndex]._shadow != null)
			{
				cha[_chaIndex]._shadow.gameObject.SetActive(false);
			}
		}
		else
		{
			cha[_chaIndex]._body.GetChild(0).gameObject.SetActive(true);
			cha[_chaIndex]._body.GetChild(1).gameObject.SetActive(true);
			if (cha[_chaIndex]._shadow != null)
			{
				cha[_chaIndex]._shadow.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Mounts the main ally on _rideObj (shadow hidden, riding pose), or dismounts it with a
	/// landing effect when _rideObj is null. MoveAlly uses ridePet and rideTarget while _rideOn is
	/// set; running resumes at MAXSPEED either way.
	/// </summary>
	public void RideTarget(Transform _ridePet, Transform _rideObj, Transform _attachObj)
	{
		ridePet = _ridePet;
		rideTarget = _rideObj;

		if (_rideObj != null)
		{
			cha[mainAllyIndex]._rideOn = true;
			cha[mainAllyIndex]._body.position = rideTarget.position;
			cha[mainAllyIndex]._anim.Play("ride_jump");
			cha[mainAllyIndex]._anim.SetBool("riding", true);
			cha[mainAllyIndex]._curLookWeight = 0;
			if (cha[mainAllyIndex]._shadow != null)
			{
				cha[mainAllyIndex]._shadow.gameObject.SetActive(false);
			}
		}
		else
		{
			cha[mainAllyIndex]._rideOn = false;
			cha[mainAllyIndex]._anim.Play("ride_jump");
			cha[mainAllyIndex]._anim.SetBool("riding", false);
			Vector3 initPos = cha[mainAllyIndex]._body.position;
			initPos.y = 1;
			EffectOn(1, initPos);
			ResetMotion(mainAllyIndex);
			if (cha[mainAllyIndex]._shadow != null)
			{
				cha[mainAllyIndex]._shadow.gameObject.SetActive(true);
			}
			myTransform.rotation = Quaternion.identity;
		}

		RunControl(MAXSPEED);
	}

	public void HitCam(float _factor)
	{
		script_cam.Hitcam(_factor);
	}

	/// <summary>
	/// Does nothing once the game camera has been removed.
	/// </summary>
	public void Vibration(bool _ignoreDramatic = false)		//use hit ground
	{
		if (script_cam != null)
		{
			script_cam.VibrationCam(Vector3.up*-0.5f, _ignoreDramatic);
		}
	}

	public void VibrationPos(Vector3 _pos, bool _ignoreDramatic = false)
	{
		if (script_cam != null)
		{
			script_cam.VibrationCam(_pos, _ignoreDramatic);
		}
	}

	public void VibrationContinue(float _delay, Vector3 _pos, bool _ignoreDramatic = false)
	{
		if (script_cam != null)
		{
			script_cam.VibrationCamContinue(_delay, _pos, _ignoreDramatic);
		}
	}

	public void NextScene()
	{
	}

	public void FootStep(int _chaIndexFoot)
	{
	}

	/// <summary>
	/// Ends burst mode if active; ally slots also reset the camera.
	/// </summary>
	public void ResetAction(int _chaIndex)
	{
		if (burstOn)
		{
			BurstModeOff();
		}

		if (!cha[_chaIndex]._isEnemy)
		{
			ResetCam(3);
		}
	}

	private IEnumerator ResetCamDelay(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		if (!ultimateSkill_ing_ally)
		{
			ResetCam(3);
		}
	}

	/// <summary>
	/// Returns the camera to the stored default pose and shows the evade gauge again; ignored once
	/// the stage is finished.
	/// </summary>
	public void ResetCam(float _speed)
	{
		if (stageFinish)
		{
			return;
		}
		script_cam.ZoomCam(false, originCamPos, originCamTargetPos, null, null, _speed, 1);
		script_ui.set_gaugeEvade.gameObject.SetActive(true);
	}

	/// <summary>
	/// Turns toward _dir flattened and forced forward (z made positive). Adding forward keeps the
	/// look direction non-zero when _dir is zero, so ultimate and extra-attack poses face +z.
	/// </summary>
	private void RotationTarget(Transform _cha, Vector3 _dir, int _speed)									// define y and x
	{
		_dir.y = 0;
		_dir.z = Mathf.Abs(_dir.z);
		_cha.rotation = Quaternion.Lerp(_cha.rotation, Quaternion.LookRotation(_dir+Vector3.forward), Time.deltaTime*_speed);
	}

	/// <summary>
	/// Like RotationTarget but with a caller-chosen up vector, used to lean allies toward their
	/// sideways target.
	/// </summary>
	private void RotationTargetUp(Transform _cha, Vector3 _dir, Vector3 _up, int _speed)									// define y and x
	{
		_dir.y = 0;
		_dir.z = Mathf.Abs(_dir.z);
		_cha.rotation = Quaternion.Lerp(_cha.rotation, Quaternion.LookRotation(_dir, _up), Time.deltaTime*_speed);
	}

	/// <summary>
	/// Stands the enemy on the round ground and turns it to face back, leaning 5 degrees per unit
	/// of x offset.
	/// </summary>
	private void RotationTargetEnemy(Transform _cha, Vector3 _dir, int _speed)
	{
		_cha.up = _cha.position+Vector3.up*MAX.WORLDRADIUS;
		_cha.Rotate(Vector3.up*(180+_dir.x*-5));
	}

	/// <summary>
	/// Drops _count step fogs at the body, _repeatDelay apart, stopping if the body is destroyed.
	/// </summary>
	private IEnumerator RepeatFogOnStep(Transform _chaBody, int _count, float _repeatDelay)
	{
		while (_count > 0)
		{
			_count--;
			if (_chaBody == null)
			{
				yield break;
			}
			FogOnStep(_chaBody.position, _chaBody.forward);
			yield return new WaitForSeconds(_repeatDelay);
		}
	}

	/// <summary>
	/// Reuses the pool in order, so a sixth fog within its lifetime moves the first one.
	/// </summary>
	public void FogOnStep(Vector3 _pos, Vector3 _dir)
	{
		c_ef_fog_step[cur_stepFog].position = _pos;
		c_ef_fog_step[cur_stepFog].rotation = Quaternion.LookRotation(_dir);
		c_ef_fog_step[cur_stepFog].gameObject.SetActive(true);
		cur_stepFog = (cur_stepFog+1)%MAXFOG;
	}

	/// <summary>
	/// Spawns _count dissolve fogs 2 units apart along z, _delay seconds apart.
	/// </summary>
	private IEnumerator FogOnRotDissolveLoop(Vector3 _pos, int _count, float _delay)
	{
		for (int i=0; i<_count; ++i)
		{
			FogOnRotDissolve(_pos+(float)i*Vector3.forward*2);
			yield return new WaitForSeconds(_delay);
		}
	}

	/// <summary>
	/// Each fog gets a random roll so repeated ones do not look identical.
	/// </summary>
	public void FogOnRotDissolve(Vector3 _pos)
	{
		c_ef_fog_dissolve[cur_dissolveFog].position = _pos;
		c_ef_fog_dissolve[cur_dissolveFog].rotation = Quaternion.Euler(UnityEngine.Random.Range(0,360), 90, -90);
		c_ef_fog_dissolve[cur_dissolveFog].gameObject.SetActive(true);
		cur_dissolveFog = (cur_dissolveFog+1)%MAXFOG;
	}

	/// <summary>
	/// Enables or disables the hit colliders of allies that are not autoMove and clears their move
	/// delay; the auto tutorial forces them on.
	/// </summary>
	void ColliderOn(bool _on)
	{
		// force player collider on
		if(autoTutorial)
		{
			_on = true;
		}
		for (int i=0; i<allyChaCount; ++i)
		{
			if (!cha[i]._autoMove)
			{
				cha[i]._childCollider.collider.enabled = _on;
				cha[i]._delay_move = 0;
			}
		}
	}

	/// <summary>
	/// Switches between auto and manual, except during a speed boost. Manual mode shows the helper
	/// marker, turns collider evading off and keeps shooting.
	/// </summary>
	public void SetAutoOn(bool _on)
	{
		if(speedBoost)
		{
			return;
		}
		autoOn = _on;
		MarkOn(!autoOn);
		ColliderOn(autoOn);

		if (!autoOn)
		{
			shootModeIndex = 1;
		}
	}

	/// <summary>
	/// Starts an extra attack for the slot once it is free to act.
	/// </summary>
	public void MoveSpinOn(int _chaIndex)
	{
		StartCoroutine(AttackExtra(_chaIndex, 0.3f));
	}

	public void Ef_ImpactGround(int _chaIndex)
	{
		script_ef.EffectOn((int)EffectKind.landing,cha[_chaIndex]._body.position+Vector3.forward*5);
	}

	public void EffectOn(int _index, Vector3 _pos)
	{
		script_ef.EffectOn(_index, _pos);
	}

	public void SplashOnIce(bulletStat _bullet,Vector3 _pos)
	{
		script_ef.SplashOn(_bullet, _pos);
	}

	public void SplashOn(bulletStat _bullet,Vector3 _pos)
	{
		script_ef.SplashOn(_bullet, _pos);
		VibrationPos(Vector3.up*-0.3f, false);
	}

	public void SplashOn_Novib(bulletStat _bullet,Vector3 _pos)
	{
		script_ef.SplashOn(_bullet, _pos);
	}

	public void SoundBoxBreak(int _type)
	{
		script_sound.WoodBreak(_type);
	}

	public IEnumerator ExplodeOn(bulletStat _bullet, Vector3 _pos)
	{
		pt_boom.position = _pos;
		pt_boom.up = _pos+Vector3.up*MAX.WORLDRADIUS;
		pt_boom.GetComponent<Skill_stat>().SetBullet(_bullet);
		pt_boom.gameObject.SetActive(true);
		pt_boom.particleEmitter.Emit();
		pt_boom.collider.enabled = true;

		Vibration(false);
		yield return new WaitForSeconds(0.2f);
		pt_boom.collider.enabled = false;
	}

	public void MagicImpact(short _damage, short _attribute)
	{
	}

	private void ColorChange(int _chaIndex, Texture _tex)
	{

		if (cha[_chaIndex]._body == null)
		{
			return;
		}

		cha[_chaIndex]._body.GetChild(1).renderer.material.SetTexture("_MatCap", _tex);
		cha[_chaIndex]._knightPlayer.hair.renderer.material.SetTexture("_MatCap", _tex);
		cha[_chaIndex]._knightPlayer.face.GetChild(0).renderer.material.SetTexture("_MatCap", _tex);
		if (cha[_chaIndex]._knightPlayer.glass != null)
		{
			if (cha[_chaIndex]._knightPlayer.glass.renderer != null)
			{
				cha[_chaIndex]._knightPlayer.glass.renderer.material.SetTexture("_MatCap", _tex);
			}
			else
			{
				for (int i=0; i<cha[_chaIndex]._knightPlayer.glass.childCount; ++i)
				{
					if (cha[_chaIndex]._knightPlayer.glass.GetChild(i).renderer != null)
					{
						cha[_chaIndex]._knightPlayer.glass.GetChild(i).renderer.material.SetTexture("_MatCap", _tex);
					}

				}
			}
		}
		if (cha[_chaIndex]._knightPlayer.weapon_L != null)
		{
			cha[_chaIndex]._knightPlayer.weapon_L.renderer.material.SetTexture("_MatCap", _tex);
		}
		if (cha[_chaIndex]._knightPlayer.weapon_R != null)
		{
			cha[_chaIndex]._knightPlayer.weapon_R.renderer.material.SetTexture("_MatCap", _tex);
		}
	}

	/// <summary>
	/// Waits while the slot is casting, paused or not shooting, giving up if it dies or becomes
	/// unready. It then plays the extra-attack pose, may clear bullets through bullet_eraser, and
	/// releases the slot after 0.5 s.
	/// </summary>
	private IEnumerator AttackExtra(int _chaIndex, float _delay)
	{
		cha[_chaIndex]._exAttack = true;
		// stop attack repeat
		while (cha[_chaIndex]._ultimateSkillOn
			|| cha[_chaIndex]._attackStop || cha[_chaIndex]._shootMode == 0)
		{
			if (!cha[_chaIndex]._life || !cha[_chaIndex]._ready)
			{
				yield break;
			}
			yield return null;
		}
		if (stageFinish)
		{
			yield break;
		}

		cha[_chaIndex]._ef_gather.rotation = Quaternion.Euler(0f, UnityEngine.Random.Range(0,360), 0);
		cha[_chaIndex]._ef_gather.gameObject.SetActive(true);

		script_sound.Dodge();

		cha[_chaIndex]._curLookWeight = 0;
		cha[_chaIndex]._lookWeight = 0;
		cha[_chaIndex]._anim.SetLayerWeight(1, 0);
		cha[_chaIndex]._anim.Play("ex1", 0);
		cha[_chaIndex]._attackStop = true;

		float ability_eraser = cha[_chaIndex]._knightPlayer.GetAbilityValue(TalvoLio.eAbilityType.bullet_eraser);
		if (ability_eraser > 0 && UnityEngine.Random.Range(0, 100) < ability_eraser)
		{
			script_ui.SkillTxtOn(_chaIndex, TalvoLio.eAbilityType.bullet_eraser);
			EraseAllBullet();
		}

		yield return new WaitForSeconds(0.5f);
		if (cha[_chaIndex]._life == false || !cha[_chaIndex]._ready)
		{
			yield break;
		}

		cha[_chaIndex]._exAttack = false;
		ResetMotion(_chaIndex);
	}

	private void Ef_Heal(int _chaIndex)
	{
		if(cha[_chaIndex]._body != null)
		{
			pt_heal.transform.position = cha[_chaIndex]._body.position;
			pt_heal.Play();
		}
	}

	/// <summary>
	/// Heals the lowest-HP member of the shooter's side by grade × 20; for example grade 3 heals
	/// 60. No one is healed when the UI reports none (-1).
	/// </summary>
	public void HealBullet(bulletStat _bulletStat)
	{
		int chaIndex = script_ui.ShortHPCharacter(cha[_bulletStat._chaIndex]._isEnemy);
		if (chaIndex >=0)
		{
			Ef_Heal(chaIndex);
			script_ui.Heal(chaIndex, _bulletStat._grade*20);
		}
	}

	/// <summary>
	/// A bullet entering an ally's evade collider triggers a roll unless the slot is armored, an
	/// ally ultimate is running, the stage is over or the mode is ClanRaid.
	/// </summary>
	public void ChildColliderHit(int _chaIndex, bulletStat _bulletStat)
	{
		if (cha[_chaIndex]._superArmor || ultimateSkill_ing_ally || stageFinish)
		{
			return;
		}
		if(gameMode == (int)eGameMode.ClanRaid)
		{
			return;
		}
		
		Transform bullet = _bulletStat._trans;
		// evade
		if (cha[_chaIndex]._body != null && !cha[_chaIndex]._evadeCool)	// evade cooltime
		{
			// The side comes from the cross product: a bullet heading +z with the body at +x gives
			// a positive y, so dir is -1 and the roll target lies 8 units toward -x.
			int dir = Vector3.Cross(bullet.forward, cha[_chaIndex]._body.position-bullet.position).y < 0 ? 1 : -1;
			Vector3 evadeTargetPos = cha[_chaIndex]._body.position + new Vector3(dir*8, 0, 1+Mathf.Abs(cha[_chaIndex]._chaTargetPos.x)*0.5f);
			if (!autoOn && autoTutorial)
			{
				autoTutorial = false;
				StartCoroutine(EvadeTutorial(_chaIndex, evadeTargetPos));
			}
			StartCoroutine(Rolling(_chaIndex, evadeTargetPos));
		}
	}

	/// <summary>
	/// Rolls every ally 5 units forward along its facing.
	/// </summary>
	public void RollingClick()
	{
		for (int i=0; i<allyChaCount; ++i)
		{
			Transform ch = cha[i]._body;
			if (ch != null)
			{
				StartCoroutine(Rolling(i, ch.position+ch.forward*5));
			}
		}
	}

	/// <summary>
	/// Pauses the game (timeScale 0.001) with real-time waits: first until auto mode is back and 1
	/// s has passed, then a second tip for 2.4 s. It also records that the evade tutorial has been
	/// seen.
	/// </summary>
	private IEnumerator EvadeTutorial(int _chaIndex, Vector3 _evadePos)
	{
		if (!autoOn)
		{
			script_ui.TutorialAddOn("tutosub16");
			Time.timeScale = 0.001f;
			float inputTime = Time.realtimeSinceStartup;
			while (!autoOn || Time.realtimeSinceStartup-inputTime < 1)
			{
				yield return null;
			}

		}

		PlayerPrefs.SetInt("autoTutorial", 1);
		Time.timeScale = 1;
		script_ui.TutorialAddOff();

		yield return new WaitForSeconds(1f);
		Time.timeScale = 0.001f;
		script_ui.TutorialAddOn("tutosub15");
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup-startTime < 2.4f)
		{
			yield return null;
		}		
		Time.timeScale = 1;
		script_ui.TutorialAddOff();
	}

	/// <summary>
	/// Evades to _pos under super armor with evade on cooldown, optionally arming a revenge crit
	/// and healing. During an extra attack it only moves. evade_ego drops a decoy and jumps to the
	/// far side; others play a dodge or roll. Afterwards it restores colliders, pose and colour
	/// and, outside pvp, shows the cooldown gauge.
	/// </summary>
	private IEnumerator Rolling(int _chaIndex, Vector3 _pos)
	{
		if(!cha[_chaIndex]._life)
		{
			yield break;
		}
		cha[_chaIndex]._superArmor = true;
		cha[_chaIndex]._evadeCool = true;
		if(cha[_chaIndex]._knightPlayer.GetAbilityValue(eAbilityType.revenge) > 0)
		{
			cha[_chaIndex]._dodgeAttack = true;
		}
		int randomMotion = UnityEngine.Random.Range(0,3);
		float delay = 0.5f;
		int levelGrade = (int)cha[_chaIndex]._knightPlayer.levelGrade;
		float delay_cool = BALANCE.CooltimeEvade(levelGrade);
		// AutoMove allies get a fixed 0.3 s cooldown instead of the level-based one.
		if(cha[_chaIndex]._autoMove)
		{
			delay_cool = 0.3f;
		}
		
		bool egoOn = false;

		// evade Heal
		float evadeHealValue = cha[_chaIndex]._knightPlayer.GetAbilityValue(eAbilityType.evade_heal);
		if (evadeHealValue > 0)
		{
			Ef_Heal(_chaIndex);
			script_ui.Heal(_chaIndex, evadeHealValue);
		}
		
		if (cha[_chaIndex]._exAttack)
		{
		}
		else if (cha[_chaIndex]._knightPlayer.myAbility._type == (int)eAbilityType.evade_ego)
		{
			egoOn = true;
			cha[_chaIndex]._extraEf.position = cha[_chaIndex]._body.position;
			cha[_chaIndex]._extraEf.rotation = Quaternion.identity;
			cha[_chaIndex]._extraEf.gameObject.SetActive(true);
			Transform exEmitter = cha[_chaIndex]._extraEf.GetChild(1);
			exEmitter.position = cha[_chaIndex]._body.position;
			exEmitter.gameObject.SetActive(true);
			exEmitter.SendMessage("MagicStart", SendMessageOptions.DontRequireReceiver);

			delay = 1.2f;

			ClearCharacter(_chaIndex, true);

			// The ego evade always ends on the opposite side: x > 0 goes to -7, otherwise +7.
			if (cha[_chaIndex]._body.position.x > 0)
			{
				_pos = Vector3.right*-7;
			}
			else
			{
				_pos = Vector3.right*7;
			}
		}
		else
		{
			ColorChange(_chaIndex, exToonTex);
			cha[_chaIndex]._attackStop = true;
			cha[_chaIndex]._fixPos = true;
			cha[_chaIndex]._anim.SetLayerWeight(1, 0);
			cha[_chaIndex]._curLookWeight = 0;

			if (randomMotion == 0)
			{
				cha[_chaIndex]._anim.Play("jump_dodge");
				FogOnStep(cha[_chaIndex]._body.position, cha[_chaIndex]._body.forward);
				delay = 0.7f;
			}
			else
			{
				cha[_chaIndex]._lookWeight = 0;
				cha[_chaIndex]._anim.Play("rolling");
				delay = 0.5f;
			}

		}
		
		cha[_chaIndex]._chaTargetPos = _pos;
		
		// The evade target is kept inside the lane.
		cha[_chaIndex]._chaTargetPos.x = Mathf.Clamp(cha[_chaIndex]._chaTargetPos.x, -sideLimit, sideLimit);
		
		if (cha[_chaIndex]._childCollider.collider != null)
		{
			cha[_chaIndex]._childCollider.collider.enabled = false;
		}

		while (delay > 0)
		{
			yield return null;
			delay -= Time.deltaTime;
			// In manual mode the pose ends at once so the player regains control.
			if (!autoOn && !cha[_chaIndex]._autoMove)		// manual move
			{
				delay = -1;
			}
		}

		if (egoOn)
		{
			cha[_chaIndex]._extraEf.gameObject.SetActive(false);
			ClearCharacter(_chaIndex, false);
		}

		// AutoMove slots always get their collider back; others only in auto mode.
		if (cha[_chaIndex]._childCollider.collider != null)
		{
			if (cha[_chaIndex]._autoMove)
			{
				cha[_chaIndex]._childCollider.collider.enabled = true;
			}
			else
			{
				cha[_chaIndex]._childCollider.collider.enabled = autoOn;
			}
		}
		cha[_chaIndex]._superArmor = false;
		cha[_chaIndex]._delay_move = 0;

		ResetMotion(_chaIndex);
		ColorChange(_chaIndex, defaultToonTex);

		if(gameMode != (int)eGameMode.Pvp)
		{
			StartCoroutine(script_ui.EvadeGaugeOn(_chaIndex, delay_cool, cha[_chaIndex]._body));
		}
		yield return new WaitForSeconds(delay_cool);
		cha[_chaIndex]._evadeCool = false;
	}

	/// <summary>
	/// Eases look weight at 4 per second and looks at _targetPos, limited to ±_sideRange around the
	/// body's x. Vector3.zero means no target and looks at (0, 3, 15).
	/// </summary>
	private void LookTarget(int _chaIndex, Vector3 _targetPos)
	{
		cha[_chaIndex]._curLookWeight = Mathf.MoveTowards(cha[_chaIndex]._curLookWeight, cha[_chaIndex]._lookWeight, Time.deltaTime*4);
		float chaPosX = cha[_chaIndex]._body.position.x;
		float sideRange = cha[_chaIndex]._sideRange;

		if (_targetPos == Vector3.zero)
		{
			_targetPos = new Vector3(0,3f,15);
		}
		else
		{
			_targetPos.x = Mathf.Clamp(_targetPos.x, chaPosX-sideRange, chaPosX+sideRange);
		}

		cha[_chaIndex]._anim.SetLookAtPosition(_targetPos);
		cha[_chaIndex]._anim.SetLookAtWeight(cha[_chaIndex]._curLookWeight, 1f, 0, 0, 0);
	}

	/// <summary>
	/// Plays the destroy sound and heals the slot by its absorb_hp value when it has one.
	/// </summary>
	public void WinBattle(Transform _target, int _chaIndex)
	{
		script_sound.EnemyDestroy();
		
		//Dicovery Skill
		float absorb_hp = cha[_chaIndex]._knightPlayer.GetAbilityValue(eAbilityType.absorb_hp);
		if (absorb_hp > 0)
		{
			Ef_Heal(_chaIndex);
			script_ui.Heal(_chaIndex, absorb_hp);
		}
	}
	
	/// <summary>
	/// Moves each living ally for one frame. The main ally (or the current ultimate caster) follows
	/// input or closestObj. Followers spread around it in auto mode, chase targets when autoMove,
	/// or trail in a chain in manual mode. Each collider eases toward its target, the body snaps to
	/// it clamped to the lane, and shooting, look, effects and extra-attack timers update.
	/// </summary>
	private void MoveAlly()
	{
		int sideDir = 1;
		int lastChaIndex = mainAllyIndex;
		if (ultimateSkill_ing_ally)
		{
			lastChaIndex = allyIndex_ultimateSkill;
		}
		int lineIndex = lastChaIndex;

		for (int i=0; i<allyChaCount; ++i)
		{
			Transform ch = cha[i]._body;
			if (ch == null)
			{
				continue;
			}
			if (cha[i]._life == false)
			{
				continue;
			}

			// Riding: the pet slides toward the main x at 20 units/s and leans into the turn, and
			// the rider copies the mount point and the pet's rotation.
			if (cha[i]._rideOn)
			{
				ridePet.position = Vector3.MoveTowards(ridePet.position, Vector3.right*mainAllyPosX, Time.deltaTime*20);
				Vector3 petTargetPos = Vector3.forward*5;
				
				petTargetPos.x = mainAllyPosX-ridePet.position.x;
				RotationTargetUp(ridePet, petTargetPos, new Vector3(petTargetPos.x, 30,0), 5);

				ch.position = rideTarget.position;
				ch.rotation = ridePet.rotation;

				LookTarget(mainAllyIndex, Vector3.forward*100);
				continue;
			}

			Vector3 startPos = ch.position;
			// Facing target: the remaining offset to the target, plus a forward lead of 1 +
			// runSpeed × 0.05 (for example 1.5 at speed 10), plus the sideways rotation.
			Vector3 chaTargetPos = cha[i]._chaTargetPos - cha[i]._childCollider.localPosition + Vector3.forward*(1+runSpeed*0.05f)+Vector3.right*rotateY;
			Vector3 targetDir = chaTargetPos;
			targetDir.y = 15;
			targetDir.z = 0;

			float moveAbsX = Mathf.Abs(chaTargetPos.x);

			float moveSpeed = 2;
			if (lineIndex == i)	//is Main CHA
			{
				// A fixed slot stays in place and faces up; the caster of a running ally ultimate
				// eases faster (15) than a blocked or hit one (3).
				if (cha[i]._fixPos)
				{
					targetDir = Vector3.up;
					if (ultimateSkill_ing_ally)
					{
						moveSpeed = 15;
					}
					else
					{
						moveSpeed = 3;
					}
				}
				else if (autoOn)
				{
					moveSpeed = 2;
					cha[i]._chaTargetPos.z = mainPosZ;
					myPos.x = cha[i]._body.position.x;

					// Every 0.2 to 1.5 s the main ally picks a new x: closestObj's x, or the side
					// opposite it (±7) while an enemy ultimate is running.
					if (cha[i]._delay_move < 0)
					{
						if (closestObj != null)
						{
							if (ultimateSkill_ing_enemy)
							{
								if (closestObj.position.x > 0)
								{
									mainAllyPosX = -7;
								}
								else
								{
									mainAllyPosX = 7;
								}
							}
							else
							{
								mainAllyPosX = closestObj.position.x;
							}
							
							cha[i]._chaTargetPos.x = mainAllyPosX;
							cha[i]._delay_move = UnityEngine.Random.Range(0.2f, 1.5f);
						}
					}
					else
					{
						cha[i]._delay_move -= Time.deltaTime;
					}
					// Farther targets move slower: 10/(|x|+1) clamped to 1..4. For example |x| 1
					// gives 4, |x| 4 gives 2, and |x| 15 gives 1.
					moveSpeed = 10/(moveAbsX+1);
					moveSpeed = Mathf.Clamp(moveSpeed, 1, 4);
				}
				else
				{
					moveSpeed = 15;
					cha[i]._chaTargetPos.z = Mathf.MoveTowards(cha[i]._chaTargetPos.z, mainPosZ,Time.deltaTime*4);
					cha[i]._chaTargetPos.x = mainAllyPosX;
				}
				cha[i]._chaTargetPos.y = 0;
				myPos.z = startPos.z;
			}
			else
			{
				if (cha[i]._fixPos)
				{
					targetDir = Vector3.up;
					moveSpeed = 3;
				}
				else if (cha[i]._autoMove)
				{
					if (closestObj != null)
					{
						cha[i]._chaTargetPos.x = closestObj.position.x;
					}
					cha[i]._chaTargetPos.z = 0;
					moveSpeed = 10/(moveAbsX+1);
					moveSpeed = Mathf.Clamp(moveSpeed, 1, 4);
				}
				else if (autoOn)
				{
					// sideDir flips before use, so followers alternate sides starting with -1;
					// each picks 3.5 to 5 units from the main x and stands 0.4 × its x distance
					// minus 6 back.
					sideDir *= -1;

					if (cha[i]._delay_move < 0)
					{
						float chaSpreadSize = UnityEngine.Random.Range(3.5f, 5f);
						cha[i]._chaTargetPos.x = mainAllyPosX+(chaSpreadSize*sideDir);
						cha[i]._delay_move = UnityEngine.Random.Range(0.2f, 1.5f);
					}
					else
					{
						cha[i]._delay_move -= Time.deltaTime;
					}
					cha[i]._chaTargetPos.z = Mathf.Abs(mainAllyPosX-ch.position.x)*0.4f-6;
					moveSpeed = 10/(moveAbsX+1);
					moveSpeed = Mathf.Clamp(moveSpeed, 1, 4);
				}
				else
				{
					moveSpeed = 7;
					// Manual chain: each follower aims rowZ behind the previous slot's collider,
					// shifted against the rotation, and becomes the next link.
					cha[i]._chaTargetPos = cha[lastChaIndex]._childCollider.localPosition + Vector3.forward*rowZ + Vector3.right*-rotateY*0.4f;
					lastChaIndex = i;
				}
				cha[i]._chaTargetPos.y = 0;
			}
			
			// The collider eases toward the target at moveSpeed, and the body jumps to the
			// collider's world position, clamped to the lane.
			cha[i]._childCollider.localPosition = Vector3.Lerp(cha[i]._childCollider.localPosition, cha[i]._chaTargetPos, Time.deltaTime*moveSpeed);
			startPos = cha[i]._childCollider.position;
			startPos.x = Mathf.Clamp(startPos.x, -sideLimit, sideLimit);
			ch.position = startPos;
			lastChaPos = startPos;

			if (cha[i]._ultimateSkillOn)
			{
				RotationTarget(ch, Vector3.zero, 6);
			}
			else
			{
				if (cha[i]._exAttack)
				{
					RotationTarget(ch, Vector3.zero, 6);
				}
				else
				{
					RotationTargetUp(ch, chaTargetPos, targetDir, 12);

					Vector3 fixedLookTarget = targetColliderPos;
					fixedLookTarget.y = Mathf.Clamp(fixedLookTarget.y, 0, 10);

					LookTarget(i, fixedLookTarget);
				}
				SetShootMode(i, shootModeIndex);
			}

			// ani blend speed
			cha[i]._anim.SetFloat(hash_moveSpeed, (moveAbsX+Mathf.Abs(runSpeed))*0.1f);

			// burst eff pos
			cha[i]._pt_burst.position = ch.position+Vector3.up*3;
			cha[i]._ef_gather.position = ch.position+Vector3.up*2;
			
			// Only slots with burst skill count down, and only while ready and not in an extra
			// attack; each reset is 5 to 7 s minus skill_coolTime.
			if (cha[i]._skill[2] > 0)
			{
				if (!cha[i]._ready || cha[i]._exAttack)
				{
					continue;
				}
				if (cha[i]._delay_skill < 0)
				{
					cha[i]._delay_skill = UnityEngine.Random.Range(5f, 7f)-cha[i]._knightPlayer.GetAbilityValue(eAbilityType.skill_coolTime);
					StartCoroutine(AttackExtra(i, 0.3f));
				}
				else
				{
					cha[i]._delay_skill -= Time.deltaTime;
				}
				
			}
		}
	}

	/// <summary>
	/// Moves each living enemy for one frame. Its collider orbits the world centre toward z 28 at
	/// |28 - z| per second, capped at 10 until the first tag. The main enemy picks random x
	/// targets, dodging away from an ally ultimate, and followers keep ±4.5 from it. Enemies start
	/// shooting once closer than z 36, and look at this controller.
	/// </summary>
	private void MoveEnemy()
	{
		int max = allyChaCount+enemyChaCount;
		float sideDir = 4.5f;
		int lastChaIndex = mainEnemyIndex;
		// While an enemy ultimate is running, the caster takes the leader role.
		if (cha[enemyIndex_ultimateSkill]._ultimateSkillOn)
		{
			lastChaIndex = enemyIndex_ultimateSkill;
		}

		for (int i=allyChaCount; i<max; ++i)
		{
			if (cha[i]._life == false)
			{
				continue;
			}
			Transform ch = cha[i]._body;

			if (ch == null)
			{
				Debug.Log("index = "+i+cha[i]._knightPlayer.GetJobName());
				continue;
			}

			Vector3 startPos = ch.position;
			Vector3 chaTargetPos = cha[i]._chaTargetPos - ch.position;
			float moveAbsX = Mathf.Abs(chaTargetPos.x);

			float moveSpeedZ = 28f-ch.position.z;
			Vector3 rotAxis = Vector3.right;
			// Past z 28 the rotation axis flips, so enemies settle at that depth from either side.
			if (moveSpeedZ < 0)
			{
				rotAxis = -Vector3.right;
			}
			enemySpeed = Mathf.Abs(moveSpeedZ);
			if(tagOn == false)
			{
				enemySpeed = Mathf.Min(enemySpeed, 10f);
			}

			cha[i]._childCollider.RotateAround(Vector3.up*-MAX.WORLDRADIUS, rotAxis, Time.deltaTime*enemySpeed);

			cha[i]._anim.SetFloat(hash_moveSpeed, moveAbsX*0.1f+enemySpeed);

			if (cha[i]._childCollider.position.z < 36)
			{
				SetShootMode(i, 1);
			}
			
			cha[i]._chaTargetPos.y = cha[i]._childCollider.position.y;
			cha[i]._chaTargetPos.z = cha[i]._childCollider.position.z;

			int moveDelay = 3;
			if (lastChaIndex == i)	//is Main CHA
			{
				if (cha[i]._ultimateSkillOn)
				{

				}
				else if (cha[i]._delay_move < 0)
				{
					if (ultimateSkill_ing_ally)
					{
						if (mainAllyPosX > 0)
						{
							mainEnemyPosX = -7;
						}
						else
						{
							mainEnemyPosX = 7;
						}
					}
					else
					{
						// Random x within ±8, or ±7 on the far side from the ally main while an
						// ally ultimate runs.
						mainEnemyPosX = UnityEngine.Random.Range(-8f, 8f);
					}
					
					cha[i]._chaTargetPos.x = mainEnemyPosX;
					cha[i]._delay_move = UnityEngine.Random.Range(0.2f, 1.5f);
				}
				else
				{
					cha[i]._delay_move -= Time.deltaTime;
				}
			}
			else
			{
				if (cha[i]._delay_move < 0)
				{
					// Followers alternate +4.5 and -4.5 from the leader's collider x.
					cha[i]._chaTargetPos.x = cha[lastChaIndex]._childCollider.position.x+sideDir;
					cha[i]._delay_move = UnityEngine.Random.Range(0.2f, 1.5f);
				}
				else
				{
					cha[i]._delay_move -= Time.deltaTime;
				}

				sideDir *= -1;
				moveDelay = 3;
			}
			cha[i]._childCollider.position = Vector3.Lerp(cha[i]._childCollider.position, cha[i]._chaTargetPos, Time.deltaTime*moveDelay);

			// The body eases toward its collider at 10 per second, lagging behind it.
			startPos = Vector3.Lerp(startPos, cha[i]._childCollider.position, Time.deltaTime*10);

			startPos.x = Mathf.Clamp(startPos.x, -sideLimit, sideLimit);
			ch.position = startPos;

			// The shadow sits slightly above and behind the enemy and is tilted to the world
			// normal around the x axis only.
			if (cha[i]._shadow != null)
			{
				cha[i]._shadow.position = ch.position+new Vector3(0, 0.4f, -0.5f);
				Vector3 shadowRot = cha[i]._shadow.position+Vector3.up*MAX.WORLDRADIUS;
				shadowRot.x = 0;
				cha[i]._shadow.up = shadowRot;
			}

			if (cha[i]._ultimateSkillOn || cha[i]._exAttack)
			{

			}
			else
			{
				RotationTargetEnemy(ch, chaTargetPos, 5);
				// looktarget & targeting Anim
				LookTarget(i, myTransform.position+Vector3.up*5);
			}

			// burst eff pos
			cha[i]._pt_burst.position = ch.position+Vector3.up*3;
			cha[i]._ef_gather.position = ch.position+Vector3.up*2;

			if (cha[i]._skill[2] > 0)
			{
				if (cha[i]._ready == false || cha[i]._exAttack)
				{
					continue;
				}
				if (cha[i]._delay_skill < 0)
				{
					cha[i]._delay_skill = UnityEngine.Random.Range(5f, 7f);
					StartCoroutine(AttackExtra(i, 0.3f));
				}
				else
				{
					cha[i]._delay_skill -= Time.deltaTime;
				}

			}
		}
	}

	/// <summary>
	/// Local collider position of the main ally, or zero when its body is gone.
	/// </summary>
	public Vector3 GetMainChaPos()
	{
		if (cha[mainAllyIndex]._body != null)
		{
			return cha[mainAllyIndex]._childCollider.localPosition;
		}
		return Vector3.zero;
	}

	/// <summary>
	/// A key press switches to manual and its release back to auto; ignored before control starts
	/// or during an ally ultimate. Returns whether the input was taken.
	/// </summary>
	public bool SetInput_Explore(bool _keyDown)
	{
		if (controlEnable == false || ultimateSkill_ing_ally)
		{
			return false;
		}
		SetAutoOn(!_keyDown);
		return true;
	}


	/// <summary>
	/// Same as SetInput_Explore but still accepted during an ultimate.
	/// </summary>
	public bool SetInput_Transport(bool _keyDown)
	{
		if (controlEnable == false)
		{
			return false;
		}
		
		SetAutoOn(!_keyDown);
		return true;
	}

	public void SetInput_Riding(bool _keyDown)
	{
		if (controlEnable == false)
		{
			return;
		}
		
	}

	public void MarkOn(bool _on)
	{
		helper.gameObject.SetActive(_on);
	}

	/// <summary>
	/// Manual steering target; ignored until control is enabled.
	/// </summary>
	public void SetMainAllyPosX(float _value)
	{
		if (controlEnable)
		{
			mainAllyPosX = _value;
			myPos.x = mainAllyPosX;
		}
	}

	/// <summary>
	/// Like SetMainAllyPosX but also turns the world sideways by _rotate.
	/// </summary>
	public void SetMainAllyPosX_Round(float _value, float _rotate, bool _edge)
	{
		if (controlEnable)
		{
			mainAllyPosX = _value;
			myPos.x = mainAllyPosX;
			
			rotateY = _rotate;
			script_spawn.Rotation_RunY(rotateY);
		}	
	}

	public void SetAimPos(Vector3 _pos)
	{
		if (controlEnable == false)
		{
			return;
		}
		// Input position is scaled by 20 into the aim marker's local space.
		aim.localPosition = _pos*20;
	}

	/// <summary>
	/// In auto mode, a point 3 behind the main ally; in manual mode, the last ally moved.
	/// </summary>
	public Vector3 GetLastChaPos()
	{
		if (autoOn)
		{
			return cha[mainAllyIndex]._body.position+Vector3.forward*-3;
		}

		return lastChaPos;
	}

	/// <summary>
	/// Per frame until the stage ends: places the aim marker, moves allies and then enemies, and
	/// lets the camera follow 60% of this transform's x. This transform then moves to myPos, which
	/// MoveAlly and the input setters updated.
	/// </summary>
	void Update()
	{
		if (stageFinish)
		{
			return;
		}

		if (aim.gameObject.activeInHierarchy)
		{
			UIScreenPos(targetColliderPos, aim);
		}
		
		MoveAlly();
		if (existPvpCha)
		{
			MoveEnemy();
		}

		
		Vector3 camPosX = myTransform.position;
		camPosX.x = camPosX.x*0.6f;
		camPosX.y = 0;
		camPosX.z = 0;
		script_cam.SetPosX(camPosX);

		myTransform.position = myPos;
	}
	#endregion UPDATE END
}
