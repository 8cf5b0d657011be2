using UnityEngine;
using System;
using System.Collections.Generic;

using DordeRex;
using PrinoNia;
using GameAsset;

namespace TalvoLio
{
	/// <summary> Tabs of the material shop screen, in tab order. </summary>
	public enum eMaterialShopType
	{
		MATERIAL = 0,
		INVENTORY = 1,
		REDCUBE = 2,
	}

	/// <summary> Goods kinds of the shop screens (the _goodsType of a shop row). </summary>
	public enum eShopType
	{
		NONE = 0,
		ENERGY = 1,
		DAILY = 2,
		CHANGENICK = 3,
	}

	/// <summary> Icon sprite of each money kind. </summary>
	public static class defMoneyType
	{
		public static string GetModeyIcon(int _moneyType)
		{
			switch (_moneyType)
			{
				case (int)eMoneyType.GOLD: return "icon_gold";
				case (int)eMoneyType.CASH: return "icon_cash";
				case (int)eMoneyType.COIN: return "icon_coin";
				case (int)eMoneyType.REDCUBE: return "icon_redcube";
				case (int)eMoneyType.DIAMOND: return "icon_diamond";
				case (int)eMoneyType.CLOVER: return "icon_clover";
				case (int)eMoneyType.CAFE: return "icon_cafe";
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Rotating material shop of MAX.MATERIAL_SHOP_GOODS slots, rolled by grade from the material
	/// goods table. The goods are stored through Crypto prefs under "Data_MaterialGoods" (game
	/// data entry 4 on the server), ids come from a counter under "ID_MaterialGoods".
	/// </summary>
	public class MaterialShopMng : DordeRex.Singleton<MaterialShopMng>
	{
		const string PREFS_GOODS = "Data_MaterialGoods";
		const string PREFS_ID = "ID_MaterialGoods";

		public MaterialShopMng()
		{
			m_goodsId = 0;
			m_LoadData = false;
			m_ltGoodsData = new List<HiMaterialGoodsData>();
		}

		public long m_goodsId { get; protected set; }
		public bool m_LoadData { get; protected set; }
		public List<HiMaterialGoodsData> m_ltGoodsData { get; private set; }

		public long GenerateGoodsId()
		{
			m_goodsId = Crypto.GetPrefsLong(PREFS_ID, 0);
			m_goodsId++;
			Crypto.SetPrefsLong(PREFS_ID, m_goodsId);
			return m_goodsId;
		}

		public void SetDefaultShop(bool _serverUpdate)
		{
			m_goodsId = 0;
			Crypto.SetPrefsLong(PREFS_ID, m_goodsId);
			RenewalShop(false);
			SaveShopData(_serverUpdate);
			m_LoadData = true;
		}

		public void ClearShopData()
		{
			m_LoadData = false;
		}

		public bool IsLoadedData()
		{
			return m_LoadData;
		}

		public void LoadShopData()
		{
			if (IsLoadedData())
				return;
			m_ltGoodsData.Clear();
			string strGoods = Crypto.GetPrefsString(PREFS_GOODS, string.Empty);
			if (strGoods.Length > 0)
			{
				foreach (MaterialGoodsData data in LitJson.JsonMapper.ToObject<List<MaterialGoodsData>>(strGoods))
				{
					m_ltGoodsData.Add(new HiMaterialGoodsData(data));
				}
			}
			else
			{
				RenewalShop(true);
			}
			m_LoadData = true;
		}

		public void SaveShopData(bool _serverUpdate)
		{
			List<MaterialGoodsData> ltData = new List<MaterialGoodsData>();
			foreach (HiMaterialGoodsData item in m_ltGoodsData)
			{
				ltData.Add(item.m_Data);
			}
			string strGoods = Newtonsoft.Json.JsonConvert.SerializeObject(ltData);
			Crypto.SetPrefsString(PREFS_GOODS, strGoods);
			if (_serverUpdate && DordeRex.Singleton<PrinoNia.NetManager>.Instance.IsNetworkPlay())
			{
				NetUser.Send_SaveGameData((int)GameData.eCode.MaterialShop, PREFS_GOODS, strGoods);
			}
		}

		/// <summary> Rolls every slot again; a roll that finds no good leaves its slot empty. </summary>
		public void RenewalShop(bool _save)
		{
			m_ltGoodsData.Clear();
			for (int i = 0; i < MAX.MATERIAL_SHOP_GOODS; i++)
			{
				AddGoods(GetRandomGoodsCode(), 1);
			}
			if (_save)
			{
				SaveShopData(true);
			}
		}

		/// <summary>
		/// Grade by the BALANCE chances: each grade from the top takes its share of the total
		/// first, the rest is grade 1.
		/// </summary>
		private int GetRandomGoodsCode()
		{
			int[] chance = { BALANCE.MaterialGoodsChance_Grade1, BALANCE.MaterialGoodsChance_Grade2, BALANCE.MaterialGoodsChance_Grade3, BALANCE.MaterialGoodsChance_Grade4 };
			int total = 0;
			foreach (int c in chance) total += c;
			int ran = UnityEngine.Random.Range(0, total);
			int grade = 1;
			for (int g = chance.Length; g >= 2; g--)
			{
				if (ran < chance[g - 1]) { grade = g; break; }
				ran -= chance[g - 1];
			}

			List<AssetMeterialGoods> list;
			Singleton<AssetManager>.Instance.MaterialGoods.FindGradeList(grade, out list);
			if (list == null || list.Count <= 0) return 0;
			return list[UnityEngine.Random.Range(0, list.Count)]._code;
		}

		private bool AddGoods(int _code, int _count)
		{
			if (m_ltGoodsData.Count >= MAX.MATERIAL_SHOP_GOODS) return false;
			if (Singleton<AssetManager>.Instance.MaterialGoods.FindCode(_code) == null) return false;
			if (_count <= 0) return false;
			m_ltGoodsData.Add(new HiMaterialGoodsData(GenerateGoodsId(), _code, _count, false));
			return true;
		}

		public HiMaterialGoodsData FindID(long _id)
		{
			return m_ltGoodsData.Find(item => item.m_Data.m_ID == _id);
		}

		/// <summary>
		/// Buys a good once: refused when it was bought or the money is lacking; the payment and
		/// the good go out as one reward packet (RewardManager), and the good is marked bought.
		/// </summary>
		public bool BuyGoods(HiMaterialGoodsData pGoodsData, Action _successCB, Action _failCB)
		{
			if (pGoodsData == null || pGoodsData.m_Assset == null)
			{
				return false;
			}
			if (pGoodsData.m_Data.m_Buying == true)
			{
				return false;
			}
			int buyType = pGoodsData.m_Assset._buyType;
			int buyCost = pGoodsData.m_Assset._buyCost;
			if (Singleton<GuildManager>.Instance.IsCheckMoney(buyType, -buyCost) == false)
			{
				return false;
			}

			Singleton<RewardManager>.Instance.SetCallbackAction(_successCB);
			PacketModel.CUserRewardPacket reward = new PacketModel.CUserRewardPacket();
			reward.reqType = eREQ_TYPE.REQ_ITEM_PURCASE;
			reward.isSave = true;
			reward.showUI = true;
			reward.paramStr = pGoodsData.m_Assset._code.ToString();
			reward.resultStr1 = pGoodsData.m_Data.m_ID.ToString();
			reward.AddReward(buyType, 0, -buyCost, 0, string.Empty);
			reward.AddReward(pGoodsData.m_Assset._rewardType, pGoodsData.m_Assset._rewardCode, pGoodsData.m_Assset._rewardCount * pGoodsData.m_Data.m_Count, 0, string.Empty);
			if (Singleton<RewardManager>.Instance.Create(reward, _successCB, _failCB) == false)
			{
				return false;
			}
			pGoodsData.m_Data.m_Buying = true;
			SaveShopData(true);
			return true;
		}
	}
}
