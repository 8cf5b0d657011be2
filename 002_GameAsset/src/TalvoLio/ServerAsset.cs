/*
 * Keeps a table of server parameters as string keys and values, and reloads the game's asset
 * tables from server responses. The constructor seeds the table from the AssetManager singleton's
 * ServerParam list, and Get, GetInt and GetLong read from it with a fallback default. Request 2017
 * returns key/value pairs that are merged into the table, with server values overwriting seeded
 * ones. Request 2019 returns whole asset tables as JSON strings keyed by table name; each
 * recognised name is deserialized and loaded into the matching AssetManager collection. Each Send
 * method passes its Recv method to GameAction.Send as the response handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using DordeRex;
using GameAsset;

namespace TalvoLio
{
    /// <summary>
    /// Parameter lookups only see what the constructor copied plus what later 2017 responses merged
    /// in, so reads made before a response arrives get the seeded or default values.
    /// </summary>
    public class ServerAsset : Singleton<ServerAsset>
    {
        /// <summary>
        /// Request id sent to GameAction.Send to fetch server parameter pairs; Recv_ServerAssetData
        /// handles the response.
        /// </summary>
        const int ReqServerAssetData = 2017;
        /// <summary>
        /// Request id sent to GameAction.Send to fetch full asset tables; Recv_LoadAssetData
        /// handles the response.
        /// </summary>
        const int ReqLoadAssetData = 2019;

        /// <summary>
        /// Parameter table keyed by name; keys are unique, so a duplicate key passed to Add throws
        /// ArgumentException.
        /// </summary>
        Dictionary<string, string> m_paramList;
        
        public ServerAsset()
        {
            m_paramList = new Dictionary<string, string>();
            
            // Copies whatever ServerParam holds when this constructor runs, and GetCount is
            // re-read on each pass. Two entries with the same _Key make the Add below throw, which
            // aborts construction.
            for(int i=0; i<DordeRex.Singleton<AssetManager>.Instance.ServerParam.GetCount(); i++)
            {
                AssetServerParam serverParam = DordeRex.Singleton<AssetManager>.Instance.ServerParam[i];
                m_paramList.Add(serverParam._Key, serverParam._Value);
            }      
        }
        
        /// <summary>
        /// Returns the stored string when the key exists; otherwise it converts the default, so
        /// Get("limit", 5) with no "limit" entry returns "5".
        /// </summary>
        public string Get(string _key, object _default)
        {
            if(m_paramList.ContainsKey(_key))
            {
                return m_paramList[_key];
            }
            
            // Convert.ToString turns a null default into an empty string rather than throwing.
            return Convert.ToString(_default);
        }
        
        /// <summary>
        /// Goes through Get, so the default is first turned into a string and then parsed like any
        /// stored value; for example, a stored "300" gives 300.
        /// </summary>
        public int GetInt(string _key, object _default)
        {
            string resultVal = Get(_key, _default);
            // Convert.ToInt32 on a string returns 0 for null, throws FormatException for text such
            // as "3.5" or "abc", and throws OverflowException outside the Int32 range.
            int value = Convert.ToInt32(resultVal);
            return value;
        }
        
        /// <summary>
        /// Same path as GetInt, but it parses to Int64 so values above the Int32 range such as
        /// "5000000000" succeed.
        /// </summary>
        public long GetLong(string _key, object _default)
        {
            string resultVal = Get(_key, _default);
            // Non-numeric text throws FormatException here as well, so callers that expect bad
            // data must catch it.
            long value = Convert.ToInt64(resultVal);
            return value;
        }
        
        public void Send_ReqServerAssetData()
        {
            // The request carries no parameters; the server decides which pairs to return.
            var actParam = new ActionParam();
            GameAction.Send(ReqServerAssetData, actParam, true, Recv_ServerAssetData);
        }
        
        /// <summary>
        /// The receive type argument is not checked, and every pair in "Children_1" is merged into
        /// the table.
        /// </summary>
        public void Recv_ServerAssetData(eNetReceiveType type, GameAction gameAction)
        {
            var actResult = gameAction.GetResponseData();
            // The cast throws InvalidCastException if "Children_1" is not an ActionResult array.
            ActionResult[] paramList = (ActionResult[]) actResult["Children_1"];
            foreach(ActionResult param in paramList)
            {
                string key = (string) param["Key"];
                string value = (string) param["Value"];
                
                // Overwrites existing keys and adds new ones, so values from the server replace
                // those seeded from ServerParam.
                if(m_paramList.ContainsKey(key))
                {
                    m_paramList[key] = value;
                }
                else
                {
                    m_paramList.Add(key, value);
                }
            }
        }
        // 전체 에셋 데이터 내려받기
        public void Send_ReqLoadAssetData(Action successCallback, Action failCallback)
        {
			var actParam = new ActionParam();
			// The success and fail callbacks are passed straight to GameAction.Send; this class
			// never calls them itself.
			GameAction.Send(ReqLoadAssetData, actParam, true, Recv_LoadAssetData, successCallback, failCallback);
        }
        
        /// <summary>
        /// Each child is one table, given as a table name and a JSON list. Unrecognised names match
        /// no branch and are silently skipped.
        /// </summary>
        public void Recv_LoadAssetData(eNetReceiveType type, GameAction gameAction)
        {
            var actResult = gameAction.GetResponseData();
            ActionResult[] paramList = (ActionResult[]) actResult["Children_1"];
			foreach(ActionResult param in paramList)
			{
				string key = (string) param["Key"];
				string value = (string) param["Value"];
                
                // An empty value skips the table before its collection is cleared, so the
                // previously loaded data stays in place.
                if(string.IsNullOrEmpty(value)){ continue; }
                
                // The table name must match exactly, including spelling. Every branch follows the
                // same pattern: clear the collection, deserialize the list, then Refresh each row
                // with its ID, _code, _index and the row itself.
                if(key.CompareTo("AssetKnightData") == 0)
                {
                    // Clearing first means rows missing from this payload do not survive from an
                    // earlier load.
                    DordeRex.Singleton<AssetManager>.Instance.KnightList.Clear();
                    List<AssetKnightData> dataList = JsonUtils.Deserialize<List<AssetKnightData>>(value);
                    foreach(AssetKnightData data2 in dataList)
                    {
                        // Rows whose _code is 0 are skipped and never reach the collection.
                        if(data2._code != 0)
                        {
                            DordeRex.Singleton<AssetManager>.Instance.KnightList.Refresh(data2.ID, data2._code, data2._index, data2);
                        }
                    }
                }
                else if(key.CompareTo("AssetAbilityData") == 0)
                {
                    DordeRex.Singleton<AssetManager>.Instance.AbilityList.Clear();
                    List<AssetAbilityData> dataList = JsonUtils.Deserialize<List<AssetAbilityData>>(value);
                    foreach(AssetAbilityData data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                            DordeRex.Singleton<AssetManager>.Instance.AbilityList.Refresh(data2.ID, data2._code, data2._index, data2);
                        }
                    }                           
                }
                else if(key.CompareTo("AssetEquipData") == 0)
                {
                    // This branch does not clear EquipList before loading, so entries missing from
                    // this payload stay from an earlier load.
                    List<AssetEquipData> dataList = JsonUtils.Deserialize<List<AssetEquipData>>(value);
					foreach(AssetEquipData data2 in dataList)
					{
                        if(data2._code != 0)
                        {
                            DordeRex.Singleton<AssetManager>.Instance.EquipList.Refresh(data2.ID, data2._code, data2._index, data2);
                        }
					}
                }
                else if(key.CompareTo("AssetBillingItem") == 0)
                {
                    // Billing items follow the same clear-then-refresh pattern, skipping rows
                    // whose _code is 0.
                    DordeRex.Singleton<AssetManager>.Instance.BillingItem.Clear();
                    List<AssetBillingItem> dataList = JsonUtils.Deserialize<List<AssetBillingItem>>(value);
                    foreach(AssetBillingItem data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                            DordeRex.Singleton<AssetManager>.Instance.BillingItem.Refresh(data2.ID, data2._code, data2._index, data2);
                        }
                    }
                }
                else if(key.CompareTo("AssetPackageItem") == 0)
                {
                    DordeRex.Singleton<AssetManager>.Instance.PackageItem.Clear();
                    List<AssetPackageItem> dataList = JsonUtils.Deserialize<List<AssetPackageItem>>(value);
                    foreach(AssetPackageItem data2 in dataList)
                    {
                        // Package rows need both a non-zero ID and a non-zero _code to be loaded;
                        // any other row is dropped.
                        if(data2.ID != 0 && data2._code != 0)
                        {
                            DordeRex.Singleton<AssetManager>.Instance.PackageItem.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }
                }
                else if(key.CompareTo("AssetLoginReward") == 0)
                {
                    // Login rewards are rebuilt from scratch on each load that includes this
                    // table.
                    DordeRex.Singleton<AssetManager>.Instance.LoginReward.Clear();
                    List<AssetLoginReward> dataList = JsonUtils.Deserialize<List<AssetLoginReward>>(value);
                    foreach(AssetLoginReward data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.LoginReward.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }
                }
                else if(key.CompareTo("AssetTodayReward") == 0)
                {
                    // Today rewards use the same clear-then-refresh pattern as login rewards.
                    DordeRex.Singleton<AssetManager>.Instance.TodayReward.Clear();
                    List<AssetTodayReward> dataList = JsonUtils.Deserialize<List<AssetTodayReward>>(value);
                    foreach(AssetTodayReward data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.TodayReward.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }
                }
                else if(key.CompareTo("AssetMonData") == 0)
                {
                    // Monster data replaces MonList completely whenever the table is present and
                    // not empty.
                    DordeRex.Singleton<AssetManager>.Instance.MonList.Clear();
                    List<AssetMonData> dataList = JsonUtils.Deserialize<List<AssetMonData>>(value);
                    foreach(AssetMonData data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.MonList.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }
                }
                else if(key.CompareTo("AssetStageData") == 0)
                {
                    // Stage data replaces StageList in the same way.
                    DordeRex.Singleton<AssetManager>.Instance.StageList.Clear();
                    List<AssetStageData> dataList = JsonUtils.Deserialize<List<AssetStageData>>(value);
                    foreach(AssetStageData data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.StageList.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }
                }
                else if(key.CompareTo("AssetGameReward") == 0)
                {
                    DordeRex.Singleton<AssetManager>.Instance.GameReward.Clear();
                    List<AssetGameReward> dataList = JsonUtils.Deserialize<List<AssetGameReward>>(value);
                    foreach(AssetGameReward data2 in dataList)
                    {
                        // Game rewards are filtered on ID instead of _code, and 0 is always passed
                        // as the code argument to Refresh.
                        if(data2.ID != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.GameReward.Refresh(data2.ID, 0, data2._index ,data2);
                        }
                    }
                }
                else if(key.CompareTo("AssetShopData") == 0)
                {
                    // Shop items are cleared and reloaded, skipping rows whose _code is 0.
                    DordeRex.Singleton<AssetManager>.Instance.ShopItem.Clear();
                    List<AssetShopData> dataList = JsonUtils.Deserialize<List<AssetShopData>>(value);
                    foreach(AssetShopData data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.ShopItem.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }                        
                }
                else if(key.CompareTo("AssetShopReward") == 0)
                {
                    // Shop rewards follow the same rule as shop items.
                    DordeRex.Singleton<AssetManager>.Instance.ShopReward.Clear();
                    List<AssetShopReward> dataList = JsonUtils.Deserialize<List<AssetShopReward>>(value);
                    foreach(AssetShopReward data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.ShopReward.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }                        
                }
                else if(key.CompareTo("AssetMeterialGoods") == 0)
                {
                    // The key spelled "AssetMeterialGoods" loads into the MaterialGoods
                    // collection, so the server must use that exact spelling.
                    DordeRex.Singleton<AssetManager>.Instance.MaterialGoods.Clear();
                    List<AssetMeterialGoods> dataList = JsonUtils.Deserialize<List<AssetMeterialGoods>>(value);
                    foreach(AssetMeterialGoods data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.MaterialGoods.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }                        
                }
                else if(key.CompareTo("AssetArenaGoods") == 0)
                {
                    // The "AssetArenaGoods" table is loaded into the RedCubeGoods collection, not
                    // a collection named after arena.
                    DordeRex.Singleton<AssetManager>.Instance.RedCubeGoods.Clear();
                    List<AssetArenaGoods> dataList = JsonUtils.Deserialize<List<AssetArenaGoods>>(value);
                    foreach(AssetArenaGoods data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.RedCubeGoods.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }                        
                }
                else if(key.CompareTo("AssetCasinoGoods") == 0)
                {
                    // Casino goods are cleared and reloaded with the same _code filter.
                    DordeRex.Singleton<AssetManager>.Instance.CasinoGoods.Clear();
                    List<AssetCasinoGoods> dataList = JsonUtils.Deserialize<List<AssetCasinoGoods>>(value);
                    foreach(AssetCasinoGoods data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.CasinoGoods.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }                        
                }
                else if(key.CompareTo("AssetClanBoxReward") == 0)
                {
                    // Clan box rewards are rebuilt in ClanBox whenever this table arrives with
                    // data.
                    DordeRex.Singleton<AssetManager>.Instance.ClanBox.Clear();
                    List<AssetClanBoxReward> dataList = JsonUtils.Deserialize<List<AssetClanBoxReward>>(value);
                    foreach(AssetClanBoxReward data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.ClanBox.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }                        
                }					
                else if(key.CompareTo("AssetRelayReward") == 0)
                {
                    // Relay rewards load into RelayItem, skipping rows whose _code is 0.
                    DordeRex.Singleton<AssetManager>.Instance.RelayItem.Clear();
                    List<AssetRelayReward> dataList = JsonUtils.Deserialize<List<AssetRelayReward>>(value);
                    foreach(AssetRelayReward data2 in dataList)
                    {
                        if(data2._code != 0)
                        {
                             DordeRex.Singleton<AssetManager>.Instance.RelayItem.Refresh(data2.ID, data2._code, data2._index ,data2);
                        }
                    }                        
                }
				else if(key.CompareTo("AssetLevelupPackage") == 0)
				{
					// Level-up packages fully replace LevelPack, dropping rows whose _code is 0.
					DordeRex.Singleton<AssetManager>.Instance.LevelPack.Clear();
					List<AssetLevelupPackage> dataList = JsonUtils.Deserialize<List<AssetLevelupPackage>>(value);
					foreach(AssetLevelupPackage data2 in dataList)
					{
						if(data2._code != 0)
						{
							 DordeRex.Singleton<AssetManager>.Instance.LevelPack.Refresh(data2.ID, data2._code, data2._index ,data2);
						}
					}                        
				}
				else if(key.CompareTo("AssetEquipExData") == 0)
				{
                    // Unlike AssetEquipData, this extended equipment table clears EquipExList
                    // first, so only rows from this payload remain.
                    DordeRex.Singleton<AssetManager>.Instance.EquipExList.Clear();
					List<AssetEquipExData> dataList = JsonUtils.Deserialize<List<AssetEquipExData>>(value);
					foreach(AssetEquipExData data2 in dataList)
					{
						if(data2._code != 0)
						{
							 DordeRex.Singleton<AssetManager>.Instance.EquipExList.Refresh(data2.ID, data2._code, data2._index ,data2);
						}
					}                        
				}
            }            
        }
	}
}
