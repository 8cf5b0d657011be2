/*
 * Runs a six-slot shop whose goods are held in memory and saved as JSON through Crypto prefs, with
 * goods IDs drawn from a counter also kept in prefs. LoadShopData reads the saved list once until
 * ClearShopData lowers the loaded flag; with nothing saved, it rolls a new random shop and saves
 * it. RenewalShop fills the slots with grade-weighted random goods, and SetDefaultShop does the
 * same after resetting the ID counter. BuyGoods hands RewardManager a packet that debits the price
 * and grants the goods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DordeRex;
using PrinoNia;
using GameAsset;

namespace TalvoLio
{
	public class RedCubeShopMng : DordeRex.Singleton<RedCubeShopMng>
    {
		public RedCubeShopMng()
		{
			m_goodsId = 0;
			m_LoadData = false;
			m_ltGoodsData = new List<HiRedCubeGoodsData>();
		}
	
        public long m_goodsId { get; protected set; }
        public bool m_LoadData { get; protected set; }
        public List<HiRedCubeGoodsData> m_ltGoodsData { get; private set; }
        //----------------------------------------------------------------
        public long GenerateGoodsId()
        {
            // The prefs value is the source of the count, not m_goodsId, so IDs keep rising across
            // sessions; after a reset, the first ID is 1.
            m_goodsId = Crypto.GetPrefsLong("ID_RedCubeGoods", 0);
            m_goodsId++;
            Crypto.SetPrefsLong("ID_RedCubeGoods", m_goodsId);
            return m_goodsId;
        }
        public void SetDefaultShop(bool _serverUpdate)
        {
            m_goodsId = 0;
            Crypto.SetPrefsLong("ID_RedCubeGoods", m_goodsId);
            m_ltGoodsData.Clear();
			// Rebuilt without saving, so the single save below can honor _serverUpdate.
			RenewalShop( false );
            SaveShopData(_serverUpdate);
			m_LoadData = true;
		}
        public void ClearShopData()
        {
            // Only lowers the flag; the list stays until the next LoadShopData clears and reloads
            // it.
            m_LoadData = false;
        }
		public void LoadShopData()
		{
            if (IsLoadedData())
            {
                return;
            }
            m_ltGoodsData.Clear();
			string strMaterialGoodsList = Crypto.GetPrefsString("Data_RedCubeGoods", string.Empty);
			Debug.Log("-- strMaterialGoodsList : " + strMaterialGoodsList );
			List<RedCubeGoodsData> ltData = new List<RedCubeGoodsData>();
			// An empty saved string means no shop exists yet, so a new one is rolled and saved,
			// server copy included.
			if (strMaterialGoodsList.Length > 0)
			{
                ltData = LitJson.JsonMapper.ToObject<List<RedCubeGoodsData>>(strMaterialGoodsList);
				foreach(RedCubeGoodsData data in ltData)
				{
                    HiRedCubeGoodsData ptrData = new HiRedCubeGoodsData(data);
                    m_ltGoodsData.Add(ptrData);
				}
			}
			else
			{
				RenewalShop( true );
			}
			m_LoadData = true;
        }
		public void SaveShopData(bool _serverUpdate)
		{
			List<RedCubeGoodsData> ltData = new List<RedCubeGoodsData>();
			foreach (HiRedCubeGoodsData item in m_ltGoodsData)
			{
				ltData.Add(item.m_Data);
			}
			string prefsKey = "Data_RedCubeGoods";
			string strMaterialGoodsList = Newtonsoft.Json.JsonConvert.SerializeObject(ltData);
			Crypto.SetPrefsString(prefsKey, strMaterialGoodsList);
            // The local save always happens; the server copy is sent only when requested and when
            // network play is on.
            if (_serverUpdate && DordeRex.Singleton<PrinoNia.NetManager>.Instance.IsNetworkPlay())
            {
                NetUser.Send_SaveGameData(9, prefsKey, strMaterialGoodsList);
            }
		}

        public bool IsLoadedData()
        {
            return m_LoadData;
        }
        public void RenewalShop( bool _save )
        {
            m_ltGoodsData.Clear();

            for (int i = 0; i < 6; i++)
            {
                int code = GetRandomGoodsCode();
                int count = 1;
                AddGoods(code, count);
            }

            if (_save)
            {
                SaveShopData(true);
            }
        }
        //----------------------------------------------------------------
        private int GetRandomGoodsCode()
        {
            int grade = 1;
            // Range(0, 1001) yields 0 to 1000. Values 0-100 (101 values, about 10%) give grade 3,
            // 101-300 (200 values) give grade 2, and the other 700 give grade 1; for example, 250
            // gives grade 2.
            int ran = UnityEngine.Random.Range(0, 1001);
            if (ran <= 100)
            {
                grade = 3;
            }
            else if (ran <= 300)
            {
                grade = 2;
            }
            else
            {
                grade = 1;
            }

            List<AssetArenaGoods> list;
            Singleton<AssetManager>.Instance.RedCubeGoods.FindGradeList(grade, out list);
            // With no goods of that grade the code is 0, and AddGoods adds nothing if FindCode
            // finds no asset for it, leaving a slot empty.
            if( list.Count <= 0 ) return 0;

            int randomIndex = UnityEngine.Random.Range(0, list.Count);
            int code = list[randomIndex]._code;
            return code;
        }
        private bool AddGoods( int _code, int _count )
        {
            // These checks run before GenerateGoodsId, so a rejected add uses up no ID.
            if (m_ltGoodsData.Count >= 6)
            {
                return false;
            }

            AssetArenaGoods Asset = Singleton<AssetManager>.Instance.RedCubeGoods.FindCode(_code);
            if( Asset == null ) return false;
            if( _count <= 0 ) return false;
            
            long id = GenerateGoodsId();
            HiRedCubeGoodsData goods = new HiRedCubeGoodsData( id, _code, _count, false );
            m_ltGoodsData.Add(goods);

            return true;
        }
        public HiRedCubeGoodsData FindID(long _id)
        {
            // Returns null when no goods have that ID.
            return m_ltGoodsData.Find(item => item.m_Data.m_ID == _id);
        }

        public HiRedCubeGoodsData FindIndex(int _index)
        {
            if (_index < 0 || _index >= m_ltGoodsData.Count)
            {
                return null;
            }
            return m_ltGoodsData[_index];
        }

        public bool BuyGoods( HiRedCubeGoodsData pGoodsData, Action _successCB, Action _failCB )
        {
            // Returns false for missing goods, goods already bought, or a price the player cannot
            // pay. True only means the reward request was created.
            if (pGoodsData == null)
            {
                return false;
            }
            if (pGoodsData.m_Data.m_Buying == true)
            {
                return false;
            }

            int buyType = pGoodsData.m_Assset._buyType;
            int buyCost = pGoodsData.m_Assset._buyCost;

            // The cost is passed as a negative amount, so the check is made for a deduction.
            if( Singleton<GuildManager>.Instance.IsCheckMoney( buyType, -buyCost ) == false )
            {
                return false;
            }

			Singleton<RewardManager>.Instance.SetCallbackAction( _successCB );
			
			PacketModel.CUserRewardPacket reward = new PacketModel.CUserRewardPacket();
			reward.reqType = (int)UserReqCommand.BuyGoodsRedCube;
			reward.isSave = true;
			reward.showUI = true;
			reward.paramStr = pGoodsData.m_Assset._code.ToString();
			reward.resultStr1 = pGoodsData.m_Data.m_ID.ToString();
			// The first entry debits the price in its currency type, and the second grants the
			// goods' reward. The asset code and goods ID travel in paramStr and resultStr1.
			reward.AddReward( buyType, 0, -buyCost, 0, string.Empty );
			reward.AddReward( pGoodsData.m_Assset._rewardType, pGoodsData.m_Assset._rewardCode, pGoodsData.m_Assset._rewardCount, 0, string.Empty );
			Singleton<RewardManager>.Instance.Create( reward, _successCB, _failCB );
			
			return true;
		}
    }
}
