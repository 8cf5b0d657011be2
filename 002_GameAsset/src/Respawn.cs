using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TalvoLio;
using GameAsset;

/// <summary>
/// The stage's ground and its enemies; sits on the object tagged "Respawn". The ground is a drum
/// turning about the x axis (axis at y = -78.5, radius 78.5): whatever hangs under this object
/// travels toward the knights while it turns (Rotation_Run). The stage's maps (its _mapCode1..3)
/// name the monsters: each map sends its waves of monCode1/monCode2 and its flying monster, then
/// its boss; once every map is sent (IsRegenFinish) and the last enemy is gone, the stage is
/// cleared. Enemies report hits and deaths back here, and this object keeps the list the knights
/// aim at.
/// </summary>
public class Respawn : MonoBehaviour
{
	const string MONSTER_PATH = "Monster/";
	/// <summary> Ground enemies per wave, and waves per map. </summary>
	const int WAVE_SIZE = 3;
	const int WAVE_COUNT = 2;
	/// <summary> Half the width of a knight's aiming line (FindLineObj). </summary>
	const float LINE_WIDTH = 3f;
	/// <summary> ScoreManager's save type for one cleared stage (0 keeps it local, 100 sends every stage). </summary>
	const int SAVE_TYPE_STAGE = 1;

	public Texture hitToonTex;
	public Texture freezeToonTex;
	public Texture poisonToonTex;
	public Texture originToonTex;
	public Transform shadow;
	public Transform item;
	public Light stageLight;

	private Transform myTransform;
	private Cha_Control script_cha;
	private UI_ingame script_ui;
	private BulletManager script_bullet;
	private EffectManager script_ef;

	private AssetStageData stageAsset;
	private int gameMode;
	private float runSpeed;
	private bool regenFinish;
	private bool finish;
	private bool extraAttack = true;
	private float boostGold = 1f;

	// Every enemy by its index (null once gone), the ones not to aim at, the other aimable objects
	// (the enemy team's knights) and the items on the ground.
	private List<Transform> enemies = new List<Transform>();
	private List<int> exceptIndex = new List<int>();
	private List<Transform> etcObj = new List<Transform>();
	private List<Transform> items = new List<Transform>();

	void Awake()
	{
		myTransform = transform;
		script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
		script_ui = GameObject.FindWithTag("ui").GetComponent<UI_ingame>();
		script_bullet = GameObject.FindWithTag("bulletManager").GetComponent<BulletManager>();
		script_ef = GameObject.FindWithTag("ef").GetComponent<EffectManager>();
	}

	void Start()
	{
		gameMode = StageManager.Instance.m_gameMode;
		stageAsset = StageManager.Instance.m_selectStageAsset;

		List<AssetMapData> maps = new List<AssetMapData>();
		if (stageAsset != null)
		{
			int[] mapCodes = new int[3] { stageAsset._mapCode1, stageAsset._mapCode2, stageAsset._mapCode3 };
			for (int i=0; i<mapCodes.Length; ++i)
			{
				AssetMapData map = AssetManager.Instance.MapList.FindCode(mapCodes[i]);
				if (map != null)
					maps.Add(map);
			}
			if (maps.Count > 0)
				script_ui.SetStageLV(stageAsset._chapterNum, stageAsset._stageNum, maps[0]._resName);
		}
		// With no maps (a PvP match, knights against knights) nothing comes and no clock runs: the fight
		// decides the end (Cha_Control counts the dead on both sides).
		if (maps.Count == 0)
			return;
		script_ui.SetStageTime(maps.Count, 1);

		StartCoroutine(Regen(maps));
	}

	#region REGEN
	IEnumerator Regen(List<AssetMapData> _maps)
	{
		for (int m=0; m<_maps.Count; ++m)
		{
			AssetMapData map = _maps[m];
			for (int w=0; w<WAVE_COUNT; ++w)
			{
				// A wave waits for the ground to run; nothing comes while the knights stand.
				while (runSpeed <= 0 && !finish)
					yield return null;
				if (finish)
					yield break;

				for (int i=0; i<WAVE_SIZE; ++i)
				{
					SummonEnemy(i % 2 == 0 ? map._monCode1 : map._monCode2, EnemyKind.normal, 0, m);
					yield return new WaitForSeconds(0.5f);
				}
				if (map._flycode != 0)
					SummonEnemy(map._flycode, EnemyKind.flying, 0, m);

				// The next wave comes when this one is gone.
				while (LiveCount() > 0 && !finish)
					yield return null;
			}

			Transform boss = SummonEnemy(map._bossCode, EnemyKind.boss_normal, BALANCE.BossPlusHp(stageAsset._chapterNum, m), m);
			while (boss != null && !finish)
				yield return null;
			// The tutorial ends with its boss (UI_ingame.ShowUltimateSkillMark kills it once every
			// skill is cast).
			if (gameMode == StageManager.MODE_TUTORIAL)
				break;
		}
		regenFinish = true;
		CheckClear();
	}

	/// <summary>
	/// Puts monster _monCode on the ground ahead of the knights, with the stage level's stats (hp
	/// raised by _plusHp percent). A code the table doesn't have summons nothing.
	/// </summary>
	Transform SummonEnemy(int _monCode, int _enemyKind, int _plusHp, int _mapOrder)
	{
		AssetMonData mon = AssetManager.Instance.MonList.FindCode(_monCode);
		if (mon == null)
			return null;
		GameObject res = Resources.Load(MONSTER_PATH + mon._resName) as GameObject;
		if (res == null)
			return null;

		Transform enemy = (Transform)Instantiate(res.transform, Vector3.zero, Quaternion.identity);
		Transform enemyShadow = (Transform)Instantiate(shadow);
		enemyShadow.gameObject.SetActive(false);
		enemyShadow.parent = myTransform;

		short level = stageAsset != null ? stageAsset._level : (short)1;
		int hp = (mon._hp + (level - 1) * BALANCE.LevelUpEnemyHp) * (100 + _plusHp) / 100;
		int atk = mon._atk + (level - 1) * BALANCE.LevelUpEnemyAtk;
		short[] attribute = new short[4] { mon._attribute_melee, mon._attribute_gun, mon._attribute_range, mon._attribute_magic };
		int index = enemies.Count;
		enemies.Add(enemy);

		enemy.GetComponent<Enemy_Control>().SetStat(this, level, hp, hp, atk, mon._def, _enemyKind, attribute, index, enemyShadow,
			mon._bulletIndex, mon._bulletIndex_extra, mon._bulletKind, mon._bulletKind_extra, mon._bulletLevel, gameMode, mon._monType);

		// SetStat puts a ground enemy among the knights; it is turned over the drum to the far
		// side, 80 degrees ahead, and rides the ground from there.
		if (_enemyKind != EnemyKind.flying)
			enemy.RotateAround(-Vector3.up * MAX.WORLDRADIUS, Vector3.right, 80f);
		enemy.parent = myTransform;
		return enemy;
	}

	int LiveCount()
	{
		int count = 0;
		for (int i=0; i<enemies.Count; ++i)
		{
			if (enemies[i] != null)
				count++;
		}
		return count;
	}

	/// <summary> The stage is cleared once every map is sent and no enemy is left. </summary>
	void CheckClear()
	{
		if (regenFinish && !finish && LiveCount() == 0)
			script_cha.StageClear();
	}

	public bool IsRegenFinish()
	{
		return regenFinish;
	}

	public void SummonExtraEnemyS(int _count)
	{
		if (!extraAttack || stageAsset == null)
			return;
		AssetMapData map = AssetManager.Instance.MapList.FindCode(stageAsset._mapCode1);
		if (map == null)
			return;
		for (int i=0; i<_count; ++i)
			SummonEnemy(map._monCode1, EnemyKind.summon, 0, 0);
	}

	/// <summary> A meteor falls on a random place near the knights with the stage level's power. </summary>
	public void StartMeteoDirect()
	{
		if (!extraAttack)
			return;
		int power = BALANCE.LevelUpEnemyAtk * (stageAsset != null ? stageAsset._level : 1);
		script_bullet.RegenMeteo(new Vector3(Random.Range(-9f, 9f), 30f, 10f), power, 0);
	}

	public void StopAllExtraAttack()
	{
		extraAttack = false;
	}
	#endregion

	#region GROUND
	public bool IsNightTime()
	{
		return GameManager.Instance.IsNightTime();
	}

	public int GetStageID()
	{
		return stageAsset != null ? stageAsset.ID : 0;
	}

	/// <summary> The ground turns _speed degrees a second toward the knights (below zero, back from them). </summary>
	public void Rotation_Run(float _speed)
	{
		runSpeed = _speed;
	}

	/// <summary> Turns the whole ground about the up axis (the raid's round arena). </summary>
	public void Rotation_RunY(float _rotY)
	{
		myTransform.rotation = Quaternion.Euler(myTransform.rotation.eulerAngles.x, _rotY, 0);
	}

	/// <summary> Tints the stage light while a burst skill is cast, and back to white after. </summary>
	public void StartSkillCast(bool _on, Vector3 _pos, Color _color)
	{
		stageLight.color = _on ? _color : Color.white;
	}

	void Update()
	{
		if (runSpeed != 0)
			myTransform.RotateAround(-Vector3.up * MAX.WORLDRADIUS, -Vector3.right, runSpeed * Time.deltaTime);
	}
	#endregion

	#region TARGET
	public void AddEtcObj(Transform _obj)
	{
		etcObj.Add(_obj);
	}

	public void RemoveEtcObj(Transform _obj)
	{
		etcObj.Remove(_obj);
	}

	public void ExceptFindNearObj(int _index)
	{
		exceptIndex.Add(_index);
	}

	/// <summary> Every object a knight may aim at: live enemies not excepted, and the etc objects. </summary>
	List<Transform> Targets()
	{
		List<Transform> targets = new List<Transform>();
		for (int i=0; i<enemies.Count; ++i)
		{
			if (enemies[i] != null && !exceptIndex.Contains(i))
				targets.Add(enemies[i]);
		}
		for (int i=0; i<etcObj.Count; ++i)
		{
			if (etcObj[i] != null)
				targets.Add(etcObj[i]);
		}
		return targets;
	}

	/// <summary> The target nearest to the knights (the world's origin). </summary>
	public Transform FindNearObj()
	{
		Transform near = null;
		float nearDist = float.MaxValue;
		foreach (Transform target in Targets())
		{
			float dist = target.position.sqrMagnitude;
			if (dist < nearDist)
			{
				nearDist = dist;
				near = target;
			}
		}
		return near;
	}

	/// <summary>
	/// The nearest target in the line of _posX (within LINE_WIDTH sideways), as a pair: [0] the
	/// object, [1] the transform whose collider is aimed at (the object itself here). Without one in
	/// the line, the nearest of all.
	/// </summary>
	public Transform[] FindLineObj(float _posX)
	{
		Transform[] both = FindLineObjSingle(_posX);
		if (both[0] == null)
		{
			both[0] = FindNearObj();
			both[1] = both[0];
		}
		return both;
	}

	/// <summary> As FindLineObj, but only in the line of _posX; both null when the line is empty. </summary>
	public Transform[] FindLineObjSingle(float _posX)
	{
		Transform[] both = new Transform[2];
		float nearDist = float.MaxValue;
		foreach (Transform target in Targets())
		{
			if (Mathf.Abs(target.position.x - _posX) > LINE_WIDTH)
				continue;
			float dist = target.position.sqrMagnitude;
			if (dist < nearDist)
			{
				nearDist = dist;
				both[0] = target;
				both[1] = target;
			}
		}
		return both;
	}
	#endregion

	#region ENEMY REPORTS
	public void DamageBoss(float _hpRatio, int _damage, int _hp)
	{
		script_ui.BossDamage(_hpRatio, _damage, _hp);
	}

	/// <summary> A normal enemy's hit; its hp shows only on the enemy itself, so nothing is kept here. </summary>
	public void DamageObj(int _index, float _hpRatio)
	{
	}

	public void EfOnPoison(Vector3 _pos)
	{
		script_ef.EffectOn((int)EffectKind.explode_1, _pos);
	}

	/// <summary>
	/// An enemy is gone: killed by knight _chaIndex (an item drops where it fell and the kill is
	/// counted), or left the ground (_chaIndex -1). Its shadow goes with it.
	/// </summary>
	public void DestroyObj(int _chaIndex, Transform _obj, int _enemyKind, int _index, Vector3 _shadowPos, Texture _tex)
	{
		if (_index >= 0 && _index < enemies.Count)
			enemies[_index] = null;

		if (_chaIndex >= 0)
		{
			script_ui.KillCount(_enemyKind);
			// A gold boost (SetBoostGoldValue) drops more items: 1.5 gives two.
			int drops = (int)(boostGold + 0.5f);
			for (int i=0; item != null && _enemyKind < EnemyKind.boss_normal && i<drops; ++i)
			{
				Transform drop = (Transform)Instantiate(item, _shadowPos, Quaternion.identity);
				drop.parent = myTransform;
				items.Add(drop);
			}
		}
		CheckClear();
	}

	/// <summary> Every item on the ground homes in on _target (the knights' root). </summary>
	public void AllItemAbsorb(Transform _target)
	{
		for (int i=0; i<items.Count; ++i)
		{
			if (items[i] != null)
				items[i].SendMessage("Homing", _target, SendMessageOptions.DontRequireReceiver);
		}
		items.Clear();
	}

	public void SetBoostGoldValue(float _value)
	{
		boostGold = _value;
	}
	#endregion

	#region FINISH
	public void EraseAllBullet()
	{
		script_bullet.EraseAllBullet();
	}

	/// <summary> The stage time ran out: the stage is lost. </summary>
	public void TimeOver()
	{
		script_cha.StageFail();
	}

	/// <summary>
	/// The stage ended with _status (EnumResult): no more enemies come, the ground stops, and the
	/// enemies left stop where they are. A won stage is recorded with the play's score and stars
	/// (ScoreManager keeps the best ones) and sent to the server.
	/// </summary>
	public void FinishStage(int _status)
	{
		if (_status == (int)EnumResult.Win && stageAsset != null)
		{
			StagePlayData playData = StageManager.Instance.GetPlayData();
			ScoreManager.Instance.ClearStage(stageAsset.ID, playData.GetScore(), playData.GetStarCount(), true);
			ScoreManager.Instance.Send_SaveData(SAVE_TYPE_STAGE, stageAsset.ID);
		}
		finish = true;
		extraAttack = false;
		runSpeed = 0;
		for (int i=0; i<enemies.Count; ++i)
		{
			if (enemies[i] != null)
				enemies[i].SendMessage("AnimationPause", SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion
}
