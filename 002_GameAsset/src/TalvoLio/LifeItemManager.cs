using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;
using PrinoNia;

namespace TalvoLio
{
	/// <summary> Saved record of one kind of life (delivery) item: code, count and its level. </summary>
	public class DeliveryItemData
	{
		public long m_Id;
		public int m_Code;
		public int m_Count;
		public short m_Level;

		public DeliveryItemData()
		{
		}

		public DeliveryItemData(long _id, int _code, int _count)
		{
			m_Id = _id;
			m_Code = _code;
			m_Count = _count;
			m_Level = 1;
		}
	}

	/// <summary> Life items of one code with their row of the delivery item table. </summary>
	public class HiDeliveryItem
	{
		public DeliveryItemData Data { get; private set; }
		public AssetDeliveryItem assetData { get; private set; }

		public HiDeliveryItem(DeliveryItemData _data)
		{
			Data = _data;
			assetData = Singleton<AssetManager>.Instance.DeliveryItem.FindCode(_data.m_Code);
		}

		public int GetCode() { return Data.m_Code; }
		public int GetItemCount() { return Data.m_Count; }

		/// <summary> A kind holds at most its level times 10 (999 at most). </summary>
		public int GetMaxCount()
		{
			return Mathf.Min(Data.m_Level * BALANCE.DeliveryQuestItem_LevelRate, BALANCE.DeliveryQuestItem_Max);
		}
	}

	/// <summary> The life items the user holds, one entry per code. </summary>
	public class HiDeliveryInventory
	{
		public List<HiDeliveryItem> itemList { get; private set; }

		public HiDeliveryInventory()
		{
			itemList = new List<HiDeliveryItem>();
		}

		public int GetCount() { return itemList.Count; }
		public void Clear() { itemList.Clear(); }

		public HiDeliveryItem FindCode(int _code)
		{
			return itemList.Find(item => item.GetCode() == _code);
		}
	}

	/// <summary>
	/// The life items that house buildings produce and delivery quests take. Saved to prefs
	/// through Crypto under "Data_LifeItem"; in network play the same text goes to the server as
	/// game data entry 8.
	/// </summary>
	public class LifeItemManager : Singleton<LifeItemManager>
	{
		const string PREFS_LIFE = "Data_LifeItem";
		const string PREFS_ID = "ID_LifeItem";
		public const int GAMEDATA_CODE = 8;
		/// <summary> Kinds of life (AssetDeliveryItem._lifeType 0..4). </summary>
		public const int LIFE_TYPE_COUNT = 5;

		public HiDeliveryInventory itemInven { get; private set; }
		bool m_LoadData;

		public LifeItemManager()
		{
			itemInven = new HiDeliveryInventory();
		}

		public long GenerateItemIndex()
		{
			long id = Crypto.GetPrefsLong(PREFS_ID, 0) + 1;
			Crypto.SetPrefsLong(PREFS_ID, id);
			return id;
		}

		public void SetDefaultData(bool _serverUpdate)
		{
			Crypto.SetPrefsLong(PREFS_ID, 0);
			itemInven.Clear();
			m_LoadData = true;
			SaveData(_serverUpdate);
		}

		public void ClearData()
		{
			itemInven.Clear();
			m_LoadData = false;
		}

		public void LoadData()
		{
			if (m_LoadData)
				return;
			itemInven.Clear();
			string strLife = Crypto.GetPrefsString(PREFS_LIFE, string.Empty);
			if (strLife.Length > 0)
			{
				foreach (DeliveryItemData data in LitJson.JsonMapper.ToObject<List<DeliveryItemData>>(strLife))
					itemInven.itemList.Add(new HiDeliveryItem(data));
			}
			m_LoadData = true;
		}

		public void SaveData(bool _serverUpdate)
		{
			List<DeliveryItemData> ltData = new List<DeliveryItemData>();
			foreach (HiDeliveryItem item in itemInven.itemList)
				ltData.Add(item.Data);
			string strLife = Newtonsoft.Json.JsonConvert.SerializeObject(ltData);
			Crypto.SetPrefsString(PREFS_LIFE, strLife);
			if (_serverUpdate && Singleton<NetManager>.Instance.IsNetworkPlay())
				NetUser.Send_SaveGameData(GAMEDATA_CODE, PREFS_LIFE, strLife);
		}

		public int GetItemCodeCount(int _code)
		{
			HiDeliveryItem item = itemInven.FindCode(_code);
			return item == null ? 0 : item.GetItemCount();
		}

		/// <summary> Adds life items up to the kind's maximum; gives how many were taken. </summary>
		public int AddItem(int _code, int _count)
		{
			if (_count <= 0 || Singleton<AssetManager>.Instance.DeliveryItem.FindCode(_code) == null) return 0;
			HiDeliveryItem item = itemInven.FindCode(_code);
			if (item == null)
			{
				item = new HiDeliveryItem(new DeliveryItemData(GenerateItemIndex(), _code, 0));
				itemInven.itemList.Add(item);
			}
			int added = Mathf.Min(_count, item.GetMaxCount() - item.Data.m_Count);
			if (added <= 0) return 0;
			item.Data.m_Count += added;
			SaveData(false);
			return added;
		}

		/// <summary> Takes life items; refused when fewer are held. </summary>
		public bool DelItem(int _code, int _count)
		{
			HiDeliveryItem item = itemInven.FindCode(_code);
			if (item == null || item.Data.m_Count < _count) return false;
			item.Data.m_Count -= _count;
			SaveData(false);
			return true;
		}

		/// <summary>
		/// What a house building gives for one work: a life item of the building's life type
		/// (its index over the five kinds), of a grade up to the building's level; the item is
		/// added and listed for the reward popup.
		/// </summary>
		public bool RewardItem_House(HiBuildData _build, out List<CRewardData> _rewardList, int _bonus)
		{
			_rewardList = new List<CRewardData>();
			if (_build == null || _build.m_Assset == null) return false;
			short lifeType = (short)(_build.m_Assset._index % LIFE_TYPE_COUNT);
			short grade = (short)UnityEngine.Random.Range(1, Mathf.Clamp(_build.m_Data.m_level, 1, MAX.BUILD_LEVEL) + 1);
			AssetDeliveryItem asset = Singleton<AssetManager>.Instance.DeliveryItem.FindGradeAndLifeType(grade, lifeType);
			if (asset == null) return false;
			int count = AddItem(asset._code, 1 + _bonus);
			if (count <= 0) return false;
			CRewardData reward = new CRewardData();
			reward.type = asset._type;
			reward.assetCode = asset._code;
			reward.count = count;
			_rewardList.Add(reward);
			return true;
		}
	}
}
