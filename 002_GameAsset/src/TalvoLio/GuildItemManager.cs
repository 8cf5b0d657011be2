using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PrinoNia;

namespace TalvoLio
{
	/// <summary> Saved record of one stack of guild (material) items. </summary>
	public class GuildItemData
	{
		public int code;
		public int count;

		public GuildItemData()
		{
		}

		public GuildItemData(int _code, int _count)
		{
			code = _code;
			count = _count;
		}

		public void SetCount(int _count)
		{
			count = _count;
		}
	}

	/// <summary> One stack of guild items with its item table row. </summary>
	public class HiGuildItem
	{
		public GuildItemData Data { get; private set; }
		public AssetItemData assetData { get; private set; }

		public HiGuildItem(int _code, int _count)
		{
			Data = new GuildItemData(_code, _count);
			assetData = Singleton<AssetManager>.Instance.ItemList.FindCode(_code);
		}

		public int GetCode()
		{
			return Data.code;
		}

		public int GetCount()
		{
			return Data.count;
		}

		/// <summary> Most of one item a stack holds: the table's _max, or 9999 without one. </summary>
		public int GetMaxCount()
		{
			return (assetData != null && assetData._max > 0) ? assetData._max : 9999;
		}

		public string GetItemNameString()
		{
			return Localization.Get("item_name_" + Data.code);
		}

		public string GetItemInfoString()
		{
			return Localization.Get("item_info_" + Data.code);
		}
	}

	/// <summary> The guild item slots: one stack per item code, at most max_slot stacks. </summary>
	public class GuildItemInventory
	{
		public List<HiGuildItem> itemList { get; private set; }
		public int max_slot;

		public GuildItemInventory()
		{
			itemList = new List<HiGuildItem>();
			max_slot = MAX.INVEN_GUILD;
		}

		public int GetCount()
		{
			return itemList.Count;
		}
	}

	/// <summary>
	/// The user's guild items (materials, medicines, magic stones, keys). Saved to prefs through
	/// Crypto under "Data_GuildItem"; in network play each changed stack goes to the server
	/// (NetGameItem.Send_UpdateGameItem with the new count), which sends the list back on load.
	/// </summary>
	public class GuildItemManager : Singleton<GuildItemManager>
	{
		const string PREFS_ITEM = "Data_GuildItem";
		/// <summary> Reward type of guild items in a reward packet (RewardManager.IsValidData). </summary>
		public const int REWARD_TYPE_ITEM = 20;

		public GuildItemInventory itemInventory { get; private set; }
		bool m_LoadData;

		public GuildItemManager()
		{
			itemInventory = new GuildItemInventory();
			m_LoadData = false;
		}

		public bool IsLoadedData()
		{
			return m_LoadData;
		}

		/// <summary> A new user holds no guild items. </summary>
		public void SetDefaultData(bool _serverUpdate)
		{
			itemInventory.itemList.Clear();
			m_LoadData = true;
			SaveData(_serverUpdate ? 1 : 0, 0);
		}

		public void ClearData()
		{
			itemInventory.itemList.Clear();
			m_LoadData = false;
		}

		public void LoadData()
		{
			if (m_LoadData)
				return;
			string strItem = Crypto.GetPrefsString(PREFS_ITEM, string.Empty);
			if (strItem.Length == 0)
			{
				SetDefaultData(true);
				return;
			}
			itemInventory.itemList.Clear();
			List<GuildItemData> ltData = LitJson.JsonMapper.ToObject<List<GuildItemData>>(strItem);
			foreach (GuildItemData data in ltData)
			{
				itemInventory.itemList.Add(new HiGuildItem(data.code, data.count));
			}
			m_LoadData = true;
		}

		/// <summary>
		/// Writes the items to prefs. With a save type other than 0 in network play the stack of
		/// _itemCode (every stack when 0) goes to the server.
		/// </summary>
		public void SaveData(int _saveType, int _itemCode)
		{
			List<GuildItemData> ltData = new List<GuildItemData>();
			foreach (HiGuildItem item in itemInventory.itemList)
			{
				ltData.Add(item.Data);
			}
			Crypto.SetPrefsString(PREFS_ITEM, Newtonsoft.Json.JsonConvert.SerializeObject(ltData));

			if (_saveType != 0 && Singleton<NetManager>.Instance.IsNetworkPlay())
			{
				if (_itemCode != 0)
				{
					NetGameItem.Send_UpdateGameItem(_saveType, _itemCode, GetItemCodeCount(_itemCode), 0L, string.Empty);
				}
				else
				{
					foreach (HiGuildItem item in itemInventory.itemList)
						NetGameItem.Send_UpdateGameItem(_saveType, item.GetCode(), item.GetCount(), 0L, string.Empty);
				}
			}
		}

		/// <summary>
		/// The server's item list (ItemCode, ItemCount): a full load replaces the stacks, an update
		/// sets the counts it lists.
		/// </summary>
		public void LoadNetData(ActionResult[] _childList, bool _fullLoad)
		{
			if (_childList == null)
				return;
			if (_fullLoad)
				itemInventory.itemList.Clear();
			foreach (ActionResult child in _childList)
			{
				int itemCode = (int)child["ItemCode"];
				int itemCount = (int)child["ItemCount"];
				HiGuildItem item = GetItem(itemCode);
				if (itemCount <= 0)
				{
					if (item != null) itemInventory.itemList.Remove(item);
				}
				else if (item == null)
				{
					itemInventory.itemList.Add(new HiGuildItem(itemCode, itemCount));
				}
				else
				{
					item.Data.SetCount(itemCount);
				}
			}
			m_LoadData = true;
			SaveData(0, 0);
		}

		// 검색
		public HiGuildItem GetItem(int _itemCode)
		{
			return itemInventory.itemList.Find(item => item.GetCode() == _itemCode);
		}

		public HiGuildItem GetItemCode(int _itemCode)
		{
			return GetItem(_itemCode);
		}

		public HiGuildItem FindIndex(int _index)
		{
			if (_index < 0 || _index >= itemInventory.itemList.Count) return null;
			return itemInventory.itemList[_index];
		}

		public int GetItemCodeCount(long _itemCode)
		{
			HiGuildItem item = GetItem((int)_itemCode);
			return item == null ? 0 : item.GetCount();
		}

		public int GetItemCount(int _itemCode)
		{
			return GetItemCodeCount(_itemCode);
		}

		public string GetItemName(int _itemCode)
		{
			return Localization.Get("item_name_" + _itemCode);
		}

		// 검사
		/// <summary> A gain is valid for an item the table holds and a positive count. </summary>
		public bool IsValidData(int _itemCode, int _count)
		{
			if (_count <= 0) return false;
			return Singleton<AssetManager>.Instance.ItemList.FindCode(_itemCode) != null;
		}

		/// <summary>
		/// True when the gain does not fit: a new code needs a free slot, a held one room in its
		/// stack.
		/// </summary>
		public bool IsMaxSlot(int _itemCode, int _count)
		{
			HiGuildItem item = GetItem(_itemCode);
			if (item == null)
				return itemInventory.GetCount() >= itemInventory.max_slot;
			return item.GetCount() + _count > item.GetMaxCount();
		}

		// 변경
		/// <summary>
		/// Adds items; refused for an unknown code or when they do not fit (IsMaxSlot).
		/// </summary>
		public bool NewItem(int _itemCode, int _count, bool _save)
		{
			if (!IsValidData(_itemCode, _count)) return false;
			if (IsMaxSlot(_itemCode, _count)) return false;
			HiGuildItem item = GetItem(_itemCode);
			if (item == null)
				itemInventory.itemList.Add(new HiGuildItem(_itemCode, _count));
			else
				item.Data.SetCount(item.GetCount() + _count);
			SaveData(_save ? 1 : 0, _itemCode);
			return true;
		}

		/// <summary>
		/// Takes items (the count is negative, as reward entries carry it); refused when fewer are
		/// held. A stack that reaches 0 is removed.
		/// </summary>
		public bool DelItemCode(int _itemCode, int _count)
		{
			if (_itemCode == 0 || _count == 0) return true;
			int take = Math.Abs(_count);
			HiGuildItem item = GetItem(_itemCode);
			if (item == null || item.GetCount() < take) return false;
			item.Data.SetCount(item.GetCount() - take);
			if (item.GetCount() <= 0)
				itemInventory.itemList.Remove(item);
			SaveData(1, _itemCode);
			return true;
		}

		public bool RemoveItem(int _itemCode)
		{
			HiGuildItem item = GetItem(_itemCode);
			if (item == null) return false;
			itemInventory.itemList.Remove(item);
			SaveData(1, _itemCode);
			return true;
		}

		/// <summary>
		/// Combines BALANCE.ItemCombineCount items into one of the next grade (code + 100), _amount
		/// times, for BALANCE.CostCombine gold each: the gold, the items taken and the items made
		/// go out as one reward packet (RewardManager), which applies them. Refused (fail callback)
		/// when items or gold are lacking or there is no next grade.
		/// </summary>
		public bool CombineItem(HiGuildItem _item, int _amount, Action _successCB, Action _failCB = null)
		{
			if (_item == null || _amount <= 0 || _item.assetData == null)
			{
				if (_failCB != null) _failCB();
				return false;
			}
			int nextCode = _item.GetCode() + 100;
			int needCount = BALANCE.ItemCombineCount * _amount;
			int cost = BALANCE.CostCombine(_item.assetData._grade) * _amount;
			if (_item.GetCount() < needCount || !IsValidData(nextCode, _amount) || !Singleton<GuildManager>.Instance.ValidGold(-cost))
			{
				if (_failCB != null) _failCB();
				return false;
			}
			PacketModel.CUserRewardPacket reward = new PacketModel.CUserRewardPacket();
			reward.reqType = eREQ_TYPE.REQ_ITEM_COMPOUND;
			reward.isSave = true;
			reward.showUI = true;
			reward.paramStr = _item.GetCode().ToString();
			reward.AddReward((int)eMoneyType.GOLD, 0, -cost, 0, string.Empty);
			reward.AddReward(REWARD_TYPE_ITEM, _item.GetCode(), -needCount, 0, string.Empty);
			reward.AddReward(REWARD_TYPE_ITEM, nextCode, _amount, 0, string.Empty);
			return Singleton<RewardManager>.Instance.Create(reward, _successCB, _failCB);
		}

		// 마법석
		public int GetMagicStoneItemCode(int _equipType)
		{
			return BALANCE.GetItemCodeToMagicStone(_equipType);
		}

		public int GetMagicStoneCount(int _equipType)
		{
			return GetItemCodeCount(GetMagicStoneItemCode(_equipType));
		}
	}
}
