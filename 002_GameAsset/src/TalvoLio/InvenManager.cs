using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PrinoNia;

namespace TalvoLio
{
	/// <summary>
	/// The user's equipment inventory: one list per equipment type, each opened in pages of
	/// ITEMS_PER_PAGE (MAX.INVENTAB pages at most). Items worn by a knight carry its code. Saved to
	/// prefs through Crypto under "Data_Inven" (items) and "Data_InvenPage" (opened pages); in
	/// network play the same text goes to the server as game data entry 3, and a lock change
	/// goes through NetEquipItem.Send_UpdateEquipItem.
	/// </summary>
	public class InvenManager : Singleton<InvenManager>
	{
		const string PREFS_INVEN = "Data_Inven";
		const string PREFS_PAGE = "Data_InvenPage";
		const string PREFS_ID = "ID_EquipItem";
		public const int GAMEDATA_CODE = 3;
		public const int ITEMS_PER_PAGE = MAX.INVEN_EQUIP / MAX.INVENTAB;
		public const int START_PAGE = 2;

		Dictionary<int, BetterList<HiEquipItemData>> m_itemList = new Dictionary<int, BetterList<HiEquipItemData>>();
		Dictionary<int, int> m_pageCount = new Dictionary<int, int>();
		bool m_LoadData;

		public BetterList<HiEquipItemData> headList { get { return GetItemList((int)eSLOT_TYPE.HAIR); } }
		public BetterList<HiEquipItemData> bodyList { get { return GetItemList((int)eSLOT_TYPE.BODY); } }
		public BetterList<HiEquipItemData> accessoryList { get { return GetItemList((int)eSLOT_TYPE.ACCESSORY); } }
		public BetterList<HiEquipItemData> petList { get { return GetItemList((int)eSLOT_TYPE.PET); } }
		public BetterList<HiEquipItemData> wingList { get { return GetItemList((int)eSLOT_TYPE.WING); } }

		public InvenManager()
		{
			m_LoadData = false;
		}

		public bool IsLoadedData()
		{
			return m_LoadData;
		}

		public BetterList<HiEquipItemData> GetItemList(int _slotType)
		{
			BetterList<HiEquipItemData> list;
			if (!m_itemList.TryGetValue(_slotType, out list))
			{
				list = new BetterList<HiEquipItemData>();
				m_itemList[_slotType] = list;
			}
			return list;
		}

		IEnumerable<HiEquipItemData> AllItems()
		{
			foreach (BetterList<HiEquipItemData> list in m_itemList.Values)
				for (int i = 0; i < list.size; ++i)
					yield return list[i];
		}

		long GenerateItemId()
		{
			long id = Crypto.GetPrefsLong(PREFS_ID, 0) + 1;
			Crypto.SetPrefsLong(PREFS_ID, id);
			return id;
		}

		/// <summary>
		/// A new user holds the start items of the table (_startItem 1), worn by the main knight
		/// when they fit its job.
		/// </summary>
		public void SetDefaultData(bool _serverUpdate)
		{
			Crypto.SetPrefsLong(PREFS_ID, 0);
			m_itemList.Clear();
			m_pageCount.Clear();
			m_LoadData = true;
			AssetEquipData_Helper equipList = Singleton<AssetManager>.Instance.EquipList;
			KnightPlayer main = Singleton<KnightManager>.Instance.GetMainKnight();
			for (int i = 0; i < equipList.GetCount(); ++i)
			{
				AssetEquipData asset = equipList[i];
				if (asset._startItem != 1) continue;
				HiEquipItemData item = new HiEquipItemData(GenerateItemId(), asset._code, 0);
				GetItemList(asset._type).Add(item);
				if (main != null && (asset._jobType <= 0 || asset._jobType == main.GetJobIndex()) && main.myEquip.GetItemSlot(asset._type) == null)
				{
					item.Data.knightCode = main.code;
					main.myEquip.SetItemSlot(asset._type, item);
				}
			}
			SaveAllData(_serverUpdate);
		}

		public void ClearData()
		{
			m_itemList.Clear();
			m_pageCount.Clear();
			m_LoadData = false;
		}

		/// <summary> Reads prefs once and puts worn items on their knights. </summary>
		public void LoadAllData()
		{
			if (m_LoadData)
				return;
			string strInven = Crypto.GetPrefsString(PREFS_INVEN, string.Empty);
			if (strInven.Length == 0)
			{
				SetDefaultData(true);
				return;
			}
			m_itemList.Clear();
			List<EquipItemData> ltData = LitJson.JsonMapper.ToObject<List<EquipItemData>>(strInven);
			foreach (EquipItemData data in ltData)
			{
				HiEquipItemData item = new HiEquipItemData(data);
				if (!item.IsExist()) continue;
				GetItemList(item.GetEquipSlotType()).Add(item);
			}
			m_pageCount.Clear();
			string strPage = Crypto.GetPrefsString(PREFS_PAGE, string.Empty);
			if (strPage.Length > 0)
			{
				Dictionary<string, int> pages = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(strPage);
				foreach (KeyValuePair<string, int> page in pages)
					m_pageCount[Convert.ToInt32(page.Key)] = page.Value;
			}
			m_LoadData = true;
			RefreshKnightEquip();
		}

		/// <summary> Puts every worn item into its knight's slots. </summary>
		public void RefreshKnightEquip()
		{
			foreach (KnightPlayer player in Singleton<KnightManager>.Instance.ltKnightPlayer)
			{
				player.myEquip.Clear();
			}
			foreach (HiEquipItemData item in AllItems())
			{
				if (!item.IsEquiped()) continue;
				KnightPlayer player = Singleton<KnightManager>.Instance.FindCode(item.Data.knightCode);
				if (player == null) continue;
				player.myEquip.SetItemSlot(item.GetEquipSlotType(), item);
				player.UpdateStatus();
			}
		}

		public void SaveAllData(bool _serverUpdate)
		{
			List<EquipItemData> ltData = new List<EquipItemData>();
			foreach (HiEquipItemData item in AllItems())
				ltData.Add(item.Data);
			string strInven = Newtonsoft.Json.JsonConvert.SerializeObject(ltData);
			Crypto.SetPrefsString(PREFS_INVEN, strInven);
			Dictionary<string, int> pages = new Dictionary<string, int>();
			foreach (KeyValuePair<int, int> page in m_pageCount)
				pages[page.Key.ToString()] = page.Value;
			Crypto.SetPrefsString(PREFS_PAGE, Newtonsoft.Json.JsonConvert.SerializeObject(pages));
			if (_serverUpdate && Singleton<NetManager>.Instance.IsNetworkPlay())
			{
				NetUser.Send_SaveGameData(GAMEDATA_CODE, PREFS_INVEN, strInven);
			}
		}

		/// <summary> Saves after a change of one item; the type and id name what changed. </summary>
		public void SaveData(int _itemType, int _slotType, long _itemId)
		{
			SaveAllData(true);
		}

		/// <summary>
		/// The server's answer for items (EquipID and Param1, the lock; the items themselves are
		/// kept as game data entry 3): an update sets the locks it lists, a full load also
		/// unlocks every item it does not list.
		/// </summary>
		public void LoadNetData(ActionResult[] _childList, bool _fullLoad)
		{
			if (_childList == null)
				return;
			if (_fullLoad)
			{
				foreach (HiEquipItemData item in AllItems())
					item.Data.param1 = 0;
			}
			foreach (ActionResult child in _childList)
			{
				HiEquipItemData item = FindItem((long)child["EquipID"]);
				if (item != null && child.IsExist("Param1"))
					item.Data.param1 = (int)child["Param1"];
			}
			SaveAllData(false);
		}

		// 검색
		public HiEquipItemData FindItem(long _itemId)
		{
			foreach (HiEquipItemData item in AllItems())
			{
				if (item.GetID() == _itemId) return item;
			}
			return null;
		}

		public HiEquipItemData GetItem(int _slotType, long _itemId)
		{
			BetterList<HiEquipItemData> list = GetItemList(_slotType);
			for (int i = 0; i < list.size; ++i)
			{
				if (list[i].GetID() == _itemId) return list[i];
			}
			return null;
		}

		public long FindLastItemId(int _slotType)
		{
			BetterList<HiEquipItemData> list = GetItemList(_slotType);
			return list.size == 0 ? 0 : list[list.size - 1].GetID();
		}

		public bool ExistItemIndex(int _type, int _index)
		{
			BetterList<HiEquipItemData> list = GetItemList(_type);
			for (int i = 0; i < list.size; ++i)
			{
				if (list[i].assetEquip._index == _index) return true;
			}
			return false;
		}

		public string GetSpriteName(int _equipCode)
		{
			AssetEquipData asset = Singleton<AssetManager>.Instance.EquipList.FindCode(_equipCode);
			return asset == null ? string.Empty : asset._resName;
		}

		// 검사
		public bool IsValidData(int _equipCode)
		{
			return Singleton<AssetManager>.Instance.EquipList.FindCode(_equipCode) != null;
		}

		public int GetMaxItemCount(int _slotType)
		{
			return GetMaxItemPage(_slotType) * ITEMS_PER_PAGE;
		}

		/// <summary> True when the item's type has no free place. </summary>
		public bool IsMaxItem(int _equipCode)
		{
			AssetEquipData asset = Singleton<AssetManager>.Instance.EquipList.FindCode(_equipCode);
			if (asset == null) return true;
			return GetItemList(asset._type).size >= GetMaxItemCount(asset._type);
		}

		public int GetMaxItemPage(int _slotType)
		{
			int page;
			if (!m_pageCount.TryGetValue(_slotType, out page))
				page = START_PAGE;
			return page;
		}

		/// <summary>
		/// Opens one more page of the type (the screen has taken its cash,
		/// BALANCE.Cost_Cash_EquipSlotExtend, before); refused at MAX.INVENTAB pages.
		/// </summary>
		public bool SetExtendInven(int _slotType)
		{
			int page = GetMaxItemPage(_slotType);
			if (page >= MAX.INVENTAB) return false;
			m_pageCount[_slotType] = page + 1;
			SaveAllData(true);
			return true;
		}

		// 변경
		/// <summary>
		/// Adds a new item of the code (id 0 takes the next id); refused for an unknown code or a
		/// full type.
		/// </summary>
		public bool NewInvenItem(long _itemId, int _equipCode, int _knightCode, bool _showUI)
		{
			if (!IsValidData(_equipCode)) return false;
			if (IsMaxItem(_equipCode)) return false;
			long id = _itemId != 0 ? _itemId : GenerateItemId();
			if (_itemId != 0 && Crypto.GetPrefsLong(PREFS_ID, 0) < _itemId)
				Crypto.SetPrefsLong(PREFS_ID, _itemId);
			HiEquipItemData item = new HiEquipItemData(id, _equipCode, 0);
			GetItemList(item.GetEquipSlotType()).Add(item);
			if (_knightCode != 0)
				SetKnightEquip(_knightCode, item.GetEquipSlotType(), id);
			SaveAllData(true);
			return true;
		}

		/// <summary> Removes an item; a locked or unknown one is refused. A worn item is taken off first. </summary>
		public bool RemoveInvenItem(long _itemId, bool _showUI)
		{
			HiEquipItemData item = FindItem(_itemId);
			if (item == null || item.GetParam1() == 1) return false;
			if (item.IsEquiped())
				KnightEqiupCancel(item.Data.knightCode, item.GetEquipSlotType());
			GetItemList(item.GetEquipSlotType()).Remove(item);
			SaveAllData(true);
			return true;
		}

		public bool SetUpgradeItem(HiEquipItemData _item, int _upgrade, bool _save)
		{
			if (_item == null) return false;
			_item.Data.SetUpgrade(_upgrade);
			KnightPlayer player = Singleton<KnightManager>.Instance.FindCode(_item.Data.knightCode);
			if (player != null) player.UpdateStatus();
			SaveAllData(_save);
			return true;
		}

		/// <summary>
		/// The knight wears the item in its type's slot: what the knight wore there comes off, and
		/// the item leaves any other knight. Refused for an unknown knight or item, or an item of
		/// another type or another job.
		/// </summary>
		public bool SetKnightEquip(int _knightCode, int _slotType, long _itemId, bool bAutoLack = false)
		{
			KnightPlayer player = Singleton<KnightManager>.Instance.FindCode(_knightCode);
			HiEquipItemData item = GetItem(_slotType, _itemId);
			if (player == null || item == null) return false;
			if (item.GetJobType() > 0 && item.GetJobType() != player.GetJobIndex()) return false;
			if (item.IsEquiped() && item.Data.knightCode != _knightCode)
				KnightEqiupCancel(item.Data.knightCode, _slotType);
			HiEquipItemData old = player.myEquip.GetItemSlot(_slotType);
			if (old != null && old != item)
				old.Data.knightCode = 0;
			item.Data.knightCode = _knightCode;
			item.Data.SetNewMark(false);
			player.myEquip.SetItemSlot(_slotType, item);
			player.UpdateStatus();
			SaveAllData(true);
			return true;
		}

		/// <summary> Takes off what the knight wears in the slot. </summary>
		public bool KnightEqiupCancel(int _knightCode, int _slotType, bool bRefresh = false, bool bAutoLack = false)
		{
			KnightPlayer player = Singleton<KnightManager>.Instance.FindCode(_knightCode);
			HiEquipItemData item = null;
			BetterList<HiEquipItemData> list = GetItemList(_slotType);
			for (int i = 0; i < list.size; ++i)
			{
				if (list[i].Data.knightCode == _knightCode) { item = list[i]; break; }
			}
			if (item == null) return false;
			item.Data.knightCode = 0;
			if (player != null)
			{
				player.myEquip.SetItemSlot(_slotType, null);
				player.UpdateStatus();
			}
			SaveAllData(true);
			return true;
		}

		/// <summary> Worn items first, then by grade, rarity and upgrade, highest first. </summary>
		public void SortItemList(int _slotType)
		{
			GetItemList(_slotType).Sort((a, b) =>
			{
				int c = b.IsEquiped().CompareTo(a.IsEquiped());
				if (c != 0) return c;
				c = b.GetGrade().CompareTo(a.GetGrade());
				if (c != 0) return c;
				c = b.GetRarity().CompareTo(a.GetRarity());
				if (c != 0) return c;
				return b.GetUpgrade().CompareTo(a.GetUpgrade());
			});
		}
	}
}
