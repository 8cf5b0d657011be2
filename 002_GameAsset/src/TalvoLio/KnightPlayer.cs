using System.Collections.Generic;
using UnityEngine;
using GameAsset;
using CodeStage.AntiCheat.ObscuredTypes;
using DordeRex;

namespace TalvoLio
{
	/// <summary>
	/// A knight in play: the saved KnightData with its table row, its worn equipment, the stats
	/// those give, and the scene objects (body, face, weapons, pet) the house and stage put on it.
	/// </summary>
	public class KnightPlayer : KnightData
	{
		public int controlType;
		public ObscuredInt userID;
		public bool used;

		public AssetKnightData assetData { get; private set; }
		public AssetAbilityData myAbility { get; private set; }
		public KnightEquip myEquip { get; private set; }
		public ObscuredLong myPetItemId;

		public AssetEquipData assetCostume1 { get; private set; }
		public AssetEquipData assetCostume2 { get; private set; }
		public AssetEquipData assetCostume3 { get; private set; }
		public AssetEquipData assetCostume4 { get; private set; }

		// 능력치
		public ObscuredInt maxHp;
		public ObscuredInt attack;
		public ObscuredInt defence;
		public ObscuredInt attackUI;

		// 씬 오브젝트
		public Transform body;
		public Transform face;
		public Transform hair;
		public Transform glass;
		public Transform weapon_L;
		public Transform weapon_R;
		public Transform wing;
		public GameObject pet { get; private set; }
		public bool thumbnail { get; private set; }

		public KnightPlayer() : base()
		{
			InitPlayer(SceneControlType.Player);
		}

		public KnightPlayer(KnightData _data) : base(_data)
		{
			InitPlayer(SceneControlType.Player);
		}

		/// <summary>
		/// A knight of another user: _id is the knight's id there, the title its name.
		/// </summary>
		public KnightPlayer(int _controlType, long _id, int _code, string _title, short _level) : base(_id, _code, _level)
		{
			InitPlayer(_controlType);
			if (!string.IsNullOrEmpty(_title))
			{
				SetName(_title);
			}
		}

		void InitPlayer(int _controlType)
		{
			controlType = _controlType;
			userID = 0;
			used = false;
			myEquip = new KnightEquip();
			myPetItemId = 0;
			UpdateStatus();
		}

		public void SetName(string _name)
		{
			name = _name;
		}

		// 테이블 정보
		public short GetJobIndex()
		{
			return assetData != null ? assetData._job : (short)0;
		}

		public string GetJobName()
		{
			return assetData != null ? assetData._resName : string.Empty;
		}

		/// <summary> The knight's own name, or the localized job name when it has none. </summary>
		public string GetCharName()
		{
			if (!string.IsNullOrEmpty(name))
				return name;
			return Localization.Get("cha_name" + GetJobIndex());
		}

		public string GetCaptureImgName()
		{
			return "cha_portrait" + GetJobIndex();
		}

		/// <summary> The grade shown on the knight's card is its weapon grade. </summary>
		public int GetMyGrade()
		{
			return GetWeaponGrade();
		}

		/// <summary> Each level grade opens ten levels: grade 14 reaches MAX.KNIGHT_LEVEL. </summary>
		public int GetMaxLevel()
		{
			return Mathf.Min((int)levelGrade * 10, MAX.KNIGHT_LEVEL);
		}

		public int GetSkillLevel(int _index)
		{
			if (_index < 0 || _index >= MAX.KNIGHT_SKILL) return 0;
			// Skills open with the weapon: the third needs weapon level 3.
			int[] needWeapon = { BALANCE.SkillUpgradeWeaponLevel_1, BALANCE.SkillUpgradeWeaponLevel_2, BALANCE.SkillUpgradeWeaponLevel_3 };
			if ((int)weaponLevel < needWeapon[_index]) return 0;
			return 1 + ((int)weaponLevel - needWeapon[_index]) / 10;
		}

		// 레벨
		/// <summary> Sets the level; with _checkMax the grade's top level caps it, else MAX.KNIGHT_LEVEL. </summary>
		public void SetLevel(int _level, bool _checkMax, bool _save)
		{
			level = (short)Mathf.Clamp(_level, 1, _checkMax ? GetMaxLevel() : MAX.KNIGHT_LEVEL);
			UpdateStatus();
			if (_save) SaveKnight();
		}

		/// <summary> One level up, refused at the grade's top level. </summary>
		public bool SetLevelUp()
		{
			if ((int)level >= GetMaxLevel()) return false;
			level = (short)(level + 1);
			UpdateStatus();
			SaveKnight();
			return true;
		}

		public bool SetLevelGrade(int _grade, int _saveType = 1)
		{
			if (_grade < 1 || _grade > MAX.KNIGHT_LEVEL_GRADE) return false;
			levelGrade = _grade;
			UpdateStatus();
			if (_saveType != 0) SaveKnight();
			return true;
		}

		// 무기
		public void ChangeWeaponLevel(int _weaponLevel, int _saveType = 0)
		{
			weaponLevel = Mathf.Clamp(_weaponLevel, 0, MAX.WEAPON_LEVEL);
			UpdateStatus();
			if (_saveType != (int)eKNIGHT_WEAPON_CHANGE.NONE) SaveKnight();
		}

		/// <summary>
		/// Raises the weapon one level, taking the items the weapon table asks for; refused at
		/// MAX.WEAPON_LEVEL or when an item is lacking.
		/// </summary>
		public bool AddWeaponLevel()
		{
			if ((int)weaponLevel >= MAX.WEAPON_LEVEL) return false;
			if (!IsExistWeaponUpgradeItem()) return false;
			AssetKnightWeapon wpnAsset = FindWeaponAsset();
			GuildItemManager items = Singleton<GuildItemManager>.Instance;
			if (wpnAsset != null)
			{
				items.DelItemCode(wpnAsset._needItemCode1, -wpnAsset._needItemCount1);
				items.DelItemCode(wpnAsset._needItemCode2, -wpnAsset._needItemCount2);
				items.DelItemCode(wpnAsset._needItemCode3, -wpnAsset._needItemCount3);
				items.DelItemCode(wpnAsset._needItemCode4, -wpnAsset._needItemCount4);
			}
			ChangeWeaponLevel((int)weaponLevel + 1, (int)eKNIGHT_WEAPON_CHANGE.SAVE);
			return true;
		}

		public bool IsExistWeaponUpgradeItem()
		{
			AssetKnightWeapon wpnAsset = FindWeaponAsset();
			if (wpnAsset == null) return false;
			return HasItem(wpnAsset._needItemCode1, wpnAsset._needItemCount1)
				&& HasItem(wpnAsset._needItemCode2, wpnAsset._needItemCount2)
				&& HasItem(wpnAsset._needItemCode3, wpnAsset._needItemCount3)
				&& HasItem(wpnAsset._needItemCode4, wpnAsset._needItemCount4);
		}

		bool HasItem(int _code, int _count)
		{
			if (_code == 0 || _count <= 0) return true;
			return Singleton<GuildItemManager>.Instance.GetItemCodeCount(_code) >= _count;
		}

		/// <summary> A knight can be upgraded when its weapon items are at hand. </summary>
		public bool CheckUpgradeKnight()
		{
			return (int)weaponLevel < MAX.WEAPON_LEVEL && IsExistWeaponUpgradeItem();
		}

		// 행동력
		public int GetActionEnergy()
		{
			return actionEnergy;
		}

		public void SetActionEnergy(int _energy, int _saveType)
		{
			actionEnergy = Mathf.Clamp(_energy, 0, MAX.ACTION_ENERGY);
			if (_saveType != 0) SaveKnight();
		}

		/// <summary> Refused when the energy would go below zero; capped at MAX.ACTION_ENERGY. </summary>
		public bool ChangeActionEnergy(int _amount, int _saveType)
		{
			if ((int)actionEnergy + _amount < 0) return false;
			SetActionEnergy((int)actionEnergy + _amount, _saveType);
			return true;
		}

		public void SetActionChargeTime(long _time, bool _save)
		{
			actionChargeTime = _time;
			if (_save) SaveKnight();
		}

		public bool GetMissionReward()
		{
			return missionReward;
		}

		public void SetMissionReward(bool _on, bool _save)
		{
			missionReward = _on;
			if (_save) SaveKnight();
		}

		public void SetKnightAction(int _actionType)
		{
			actionType = _actionType;
		}

		/// <summary> Team slot of the knight in the game team, or -1 when it is not in it. </summary>
		public int IsGameTeam()
		{
			return Singleton<KnightManager>.Instance.GetGameTeamIndex((long)id);
		}

		/// <summary> The knight meets the guild quest's asks (AssetGuildQuest): grade, level and upgrade or more, and its job when one is asked. </summary>
		public bool IsDispatch(object _questAsset)
		{
			AssetGuildQuest quest = _questAsset as AssetGuildQuest;
			return quest != null && GetMyGrade() >= quest._knightGrade && level >= quest._limitLevel && GetWeaponLevel() >= quest._upgrade
				&& (quest._jobIndex <= 0 || GetJobIndex() == quest._jobIndex);
		}

		public void SetDefaultKnight(int _level, int _weaponLevel)
		{
			InitData((long)id, (int)code, (short)_level);
			weaponLevel = _weaponLevel;
			UpdateStatus();
		}

		// 장비
		public override void SetEquipCode1(int _equipCode) { base.SetEquipCode1(_equipCode); UpdateStatus(); }
		public override void SetEquipCode2(int _equipCode) { base.SetEquipCode2(_equipCode); UpdateStatus(); }
		public override void SetEquipCode3(int _equipCode) { base.SetEquipCode3(_equipCode); UpdateStatus(); }
		public override void SetEquipCode4(int _equipCode) { base.SetEquipCode4(_equipCode); UpdateStatus(); }

		public HiEquipItemData GetMyPet()
		{
			return myEquip.GetItemSlot((int)eSLOT_TYPE.PET);
		}

		public void SetPet(GameObject _pet)
		{
			pet = _pet;
		}

		public void SetThumbnail(bool _on)
		{
			thumbnail = _on;
		}

		/// <summary> The knight's own ability, the costumes' extra ones and its items' abilities. </summary>
		public List<AssetAbilityData> GetAbilityAssetList()
		{
			List<AssetAbilityData> list = new List<AssetAbilityData>();
			if (myAbility != null) list.Add(myAbility);
			foreach (AssetEquipData costume in new AssetEquipData[] { assetCostume1, assetCostume2, assetCostume3, assetCostume4 })
			{
				if (costume == null) continue;
				AddAbility(list, costume._abilExCode1);
				AddAbility(list, costume._abilExCode2);
			}
			foreach (HiEquipItemData item in myEquip.GetAll())
			{
				list.AddRange(item.GetAbilityList());
			}
			return list;
		}

		void AddAbility(List<AssetAbilityData> _list, int _abilCode)
		{
			if (_abilCode == 0) return;
			AssetAbilityData ability = Singleton<AssetManager>.Instance.AbilityList.FindCode(_abilCode);
			if (ability != null) _list.Add(ability);
		}

		/// <summary>
		/// Sum of the abilities of one kind: each gives its value plus its level-up value per level
		/// above 1, and the sum stops at the table's maximum for the kind.
		/// </summary>
		public float GetAbilityValue(eAbilityType _type)
		{
			float sum = 0f;
			foreach (AssetAbilityData ability in GetAbilityAssetList())
			{
				if (ability._type != (int)_type) continue;
				sum += ability._value + ability._lvupValue * ((int)level - 1);
			}
			float max = Singleton<AssetManager>.Instance.AbilityList.GetMaxValue((int)_type);
			if (max > 0f && sum > max) sum = max;
			return sum;
		}

		/// <summary>
		/// Recomputes the table rows and the stats: each level adds LevelUpAttack of the base
		/// attack and 10 max hp, the weapon table adds its attack points, worn items add their
		/// upgrade steps.
		/// </summary>
		public void UpdateStatus()
		{
			assetData = Singleton<AssetManager>.Instance.KnightList.FindCode(code);
			myAbility = assetData != null ? Singleton<AssetManager>.Instance.AbilityList.FindCode(assetData._abilCode) : null;
			assetCostume1 = FindEquip(equipCode1);
			assetCostume2 = FindEquip(equipCode2);
			assetCostume3 = FindEquip(equipCode3);
			assetCostume4 = FindEquip(equipCode4);
			if (assetData == null)
			{
				maxHp = 0;
				attack = 0;
				defence = 0;
				attackUI = 0;
				return;
			}
			int lv = Mathf.Max(1, (int)level);
			float baseAttack = assetData._attackPow * assetData._attackRate;
			int upgrade = 0;
			foreach (HiEquipItemData item in myEquip.GetAll())
			{
				upgrade += item.GetUpgrade();
			}
			maxHp = (int)(assetData._maxhp * BALANCE.KnightMaxHp) + (lv - 1) * 10;
			attack = (int)(assetData._attackPow * BALANCE.KnightAttack * (1f + (lv - 1) * BALANCE.LevelUpAttack));
			defence = (int)(assetData._defence * BALANCE.KnightDefence) + upgrade;
			AssetKnightWeapon wpnAsset = FindWeaponAsset();
			int weaponAttack = wpnAsset != null ? wpnAsset._attackPoint : 0;
			attackUI = (int)(baseAttack * (1f + (lv - 1) * BALANCE.LevelUpAttack)) + weaponAttack + upgrade;
		}

		AssetEquipData FindEquip(int _code)
		{
			if (_code == 0) return null;
			return Singleton<AssetManager>.Instance.EquipList.FindCode(_code);
		}

		/// <summary> Saves the knight when it is one of the user's (KnightManager's list). </summary>
		void SaveKnight()
		{
			if (!Singleton<KnightManager>.Instance.ltKnightPlayer.Contains(this)) return;
			Singleton<KnightManager>.Instance.Save_KnightData(0, (int)code);
		}
	}
}
