using System.Collections.Generic;
using UnityEngine;
using GameAsset;
using DordeRex;

namespace TalvoLio
{
	/// <summary>
	/// Saved record of one equipment item: serial id, table code, the knight wearing it (0 when
	/// none), upgrade step, lock flag (param1 1 = locked) and the new mark.
	/// </summary>
	public class EquipItemData
	{
		public long id;
		public int code;
		public int knightCode;
		public int upgrade;
		public int param1;
		public bool newMark;

		public EquipItemData()
		{
		}

		public EquipItemData(long _id, int _code, int _knightCode, int _upgrade)
		{
			id = _id;
			code = _code;
			knightCode = _knightCode;
			upgrade = _upgrade;
			param1 = 0;
			newMark = true;
		}

		public EquipItemData(EquipItemData copyData)
		{
			id = copyData.id;
			code = copyData.code;
			knightCode = copyData.knightCode;
			upgrade = copyData.upgrade;
			param1 = copyData.param1;
			newMark = copyData.newMark;
		}

		/// <summary> Upgrade steps stay within 0..MAX.EQUIP_UPGRADE. </summary>
		public void SetUpgrade(int _upgrade)
		{
			upgrade = Mathf.Clamp(_upgrade, 0, MAX.EQUIP_UPGRADE);
		}

		public void SetNewMark(bool _on)
		{
			newMark = _on;
		}
	}

	/// <summary>
	/// One equipment item with its table row; an empty slot holds no row (IsExist is false).
	/// </summary>
	public class HiEquipItemData
	{
		public EquipItemData Data { get; private set; }
		public AssetEquipData assetEquip { get; private set; }

		public HiEquipItemData()
		{
			Data = new EquipItemData();
			assetEquip = null;
		}

		public HiEquipItemData(EquipItemData _data)
		{
			Data = new EquipItemData(_data);
			UpdateLocalData();
		}

		public HiEquipItemData(long _id, int _code, int _knightCode)
		{
			Data = new EquipItemData(_id, _code, _knightCode, 0);
			UpdateLocalData();
		}

		public void UpdateLocalData()
		{
			assetEquip = Singleton<AssetManager>.Instance.EquipList.FindCode(Data.code);
		}

		public bool IsExist()
		{
			return assetEquip != null;
		}

		public long GetID()
		{
			return Data.id;
		}

		public int GetCode()
		{
			return Data.code;
		}

		/// <summary> Changes the item into another row of the table (a grade or rarity change). </summary>
		public void SetCode(int _code)
		{
			Data.code = _code;
			UpdateLocalData();
		}

		public bool IsEquiped()
		{
			return Data.knightCode != 0;
		}

		public int GetUpgrade()
		{
			return Data.upgrade;
		}

		public int GetParam1()
		{
			return Data.param1;
		}

		public int GetEquipSlotType()
		{
			return IsExist() ? assetEquip._type : 0;
		}

		public int GetGrade()
		{
			return IsExist() ? assetEquip._grade : 0;
		}

		public int GetRarity()
		{
			return IsExist() ? assetEquip._rarity : 0;
		}

		public int GetJobType()
		{
			return IsExist() ? assetEquip._jobType : 0;
		}

		public int GetSexType()
		{
			return IsExist() ? assetEquip._sexType : 0;
		}

		public int GetSellGold()
		{
			return IsExist() ? assetEquip._sellGold : 0;
		}

		/// <summary>
		/// Dissolving gives back the item's magic stones plus one per upgrade step.
		/// </summary>
		public int GetDissolveMagicStone()
		{
			if (!IsExist()) return 0;
			return assetEquip._magicStone + Data.upgrade;
		}

		public string GetSpriteName()
		{
			return IsExist() ? assetEquip._resName : string.Empty;
		}

		/// <summary> The localized name with the upgrade step, e.g. "Sword +3". </summary>
		public string GetItemTitleString()
		{
			if (!IsExist()) return string.Empty;
			string title = Localization.Get(Singleton<AssetManager>.Instance.EquipList.FindName(Data.code));
			if (Data.upgrade > 0)
			{
				title += " +" + Data.upgrade;
			}
			return title;
		}

		/// <summary> The ability rows of the item's ability codes that exist in the table. </summary>
		public List<AssetAbilityData> abilityList { get { return GetAbilityList(); } }

		public List<AssetAbilityData> GetAbilityList()
		{
			List<AssetAbilityData> list = new List<AssetAbilityData>();
			if (!IsExist()) return list;
			int[] codes = { assetEquip._abilCode1, assetEquip._abilCode2, assetEquip._abilCode3, assetEquip._abilCode4, assetEquip._abilCode5 };
			foreach (int abilCode in codes)
			{
				if (abilCode == 0) continue;
				AssetAbilityData ability = Singleton<AssetManager>.Instance.AbilityList.FindCode(abilCode);
				if (ability != null) list.Add(ability);
			}
			return list;
		}
	}

	/// <summary>
	/// The equipment a knight wears, one item per slot type. A knight of another user (friend,
	/// clan, pvp) keeps its own items here; the user's own knights read theirs from InvenManager.
	/// </summary>
	public class KnightEquip
	{
		Dictionary<int, HiEquipItemData> m_slotList = new Dictionary<int, HiEquipItemData>();

		public HiEquipItemData head { get { return GetSlotOrEmpty((int)eSLOT_TYPE.HAIR); } }
		public HiEquipItemData body { get { return GetSlotOrEmpty((int)eSLOT_TYPE.BODY); } }

		HiEquipItemData GetSlotOrEmpty(int _slotType)
		{
			HiEquipItemData item = GetItemSlot(_slotType);
			return item ?? new HiEquipItemData();
		}

		/// <summary>
		/// Puts a new item of the code into the slot, replacing what was there. Fails for a code
		/// the table does not hold.
		/// </summary>
		public bool NewEquipItem(long _id, int _slotType, int _code, bool _newMark = false)
		{
			HiEquipItemData item = new HiEquipItemData(_id, _code, 0);
			if (!item.IsExist()) return false;
			item.Data.SetNewMark(_newMark);
			m_slotList[_slotType] = item;
			return true;
		}

		public bool NewEquipItem(long _id, eTYPE.EQUIP _slotType, int _code)
		{
			return NewEquipItem(_id, (int)_slotType, _code);
		}

		public void SetItemSlot(int _slotType, HiEquipItemData _item)
		{
			if (_item == null)
				m_slotList.Remove(_slotType);
			else
				m_slotList[_slotType] = _item;
		}

		public HiEquipItemData GetItemSlot(int _slotType)
		{
			HiEquipItemData item;
			m_slotList.TryGetValue(_slotType, out item);
			return item;
		}

		public string GetSpriteName(int _slotType)
		{
			HiEquipItemData item = GetItemSlot(_slotType);
			return item != null ? item.GetSpriteName() : string.Empty;
		}

		public List<HiEquipItemData> GetAll()
		{
			return new List<HiEquipItemData>(m_slotList.Values);
		}

		public void Clear()
		{
			m_slotList.Clear();
		}
	}
}
