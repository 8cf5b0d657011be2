/*
 * Data holder for one character on a stage, with no behaviour of its own. It holds the character's
 * KnightPlayer, animator and body transforms, combat stats, effect references, timers and state
 * flags. Most numeric stats and flags use the Obscured types from CodeStage AntiCheat, which keep
 * values encoded in memory and convert implicitly to and from the plain types.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class stageCharacter {
	public TalvoLio.KnightPlayer _knightPlayer;
	public ObscuredBool _life;
	public ObscuredBool _isEnemy;
	public ObscuredInt _weaponLevel;
	/// <summary>
	/// Arrays are created at fixed sizes but hold null or zero entries until filled: two fire
	/// points here, six bullet transforms and three skill slots below.
	/// </summary>
	public Transform[] _d_fire = new Transform[2];
	public Animator _anim;

	public Transform _body, _d_hand_R, _d_hand_L, _d_spine;
	public Transform _face;

	public short _job;
	public int _index;

	public ObscuredInt _atkPower;				// 공격력
	public ObscuredBool _additionalAtk;			// 피격시 에너지 상승치 추가
	public ObscuredInt _criticalRate;			// 크리티컬 확률
	public ObscuredInt _criticalPower;			// 크리티컬 배율
	public ObscuredInt _shootCount;				// 연사 갯수
	public ObscuredFloat _exPower;
	public ObscuredFloat _ultimatePower;
	public bool _attackStop;
	public ObscuredShort _shootMode;

	public Transform _weaponR, _weaponL;
	
	public ObscuredInt _bulletKind;

	public float _delay_yell;
	
	public Transform _bulletEx;

	public Transform[] _bulletTrans = new Transform[6];
	public Transform _childCollider;

	public Transform _extraEf, _shootEf;

	public bool _centerFire;
	public float _firePosZ;

	public Transform _ef_gather, _pt_burst;

	public short[] _skill = new short[3];
	public short _drawWeapon;

	public short _sideRange;


	public bool _onTimeSkillUse;
	
	public float _lookWeight;
	public float _curLookWeight;
	
	public float _delay_move;
	public float _delay_skill;
	
	public Vector3 _chaTargetPos;

	public ObscuredBool _behit;
	public ObscuredBool _exAttack;
	public ObscuredBool _ultimateSkillReady;
	public ObscuredBool _ultimateSkillOn;
	public ObscuredBool _superArmor;
	public ObscuredBool _dodgeAttack;
	public ObscuredBool _rideOn;

	public ObscuredFloat _weaponMasterPower = 0f;
	
	/// <summary>
	/// These three start at 1.0 and _weaponMasterPower at 0; the other fields take their type
	/// defaults.
	/// </summary>
	public ObscuredFloat _powerBoost_rage = 1.0f;
	public ObscuredFloat _powerBoost_normal = 1.0f;
	public ObscuredFloat _powerBoost_freeStyle = 1.0f;
	
	public Transform _shadow;

	public ObscuredBool _afterDamage = false;
	public ObscuredInt _curBulletIndex;
	public ObscuredInt _shieldCount;
	
	public bool _fixPos;
	public AudioSource _audio;
	public ObscuredBool _evadeCool;
	public ObscuredBool _autoMove;
	public ObscuredBool _ready;
	
	public bulletStat _extraBulletStat;
}
