/*
 * Holds one material-goods record (ID, code, count, buying flag) and a wrapper that pairs a copy
 * of that record with its matching asset definition. The wrapper's data constructors copy the
 * record and then call UpdateLocalData, which looks the code up through the AssetManager
 * singleton, so that manager must be ready first. The parameterless constructor skips the lookup
 * and leaves the asset null.
 */
using System;
using UnityEngine;
using DordeRex;
using EvvafenUIUtil;
using Newtonsoft.Json;

namespace TalvoLio
{
    public class MaterialGoodsData
    {
        public long m_ID;
	    public int m_Code;
	    public int m_Count;
        public bool m_Buying;

        public MaterialGoodsData()
        {
            ClearData();
        }

        public MaterialGoodsData(long _id, int _code, int _count, bool _buying)
        {
            m_ID = _id;
            m_Code = _code;
            m_Count = _count;
            m_Buying = _buying;
        }

        /// <summary>
        /// Copies all four fields so the new object shares no state with the source.
        /// </summary>
        public MaterialGoodsData( MaterialGoodsData pGoodsData )
        {
            m_ID = pGoodsData.m_ID;
            m_Code = pGoodsData.m_Code;
            m_Count = pGoodsData.m_Count;
            m_Buying = pGoodsData.m_Buying;
        }

		public void ClearData()
		{
            m_ID = 0;
			m_Code = 0;
			m_Count = 0;
			m_Buying = false;
		}

        public String ToJson()
        {
            // Newtonsoft writes the public fields, so the JSON keys are m_ID, m_Code, m_Count and
            // m_Buying.
            String jsonData = JsonConvert.SerializeObject( this );
            return jsonData;
        }

        public override string ToString()
        {
            String desc = "id:" + m_ID + ",code:" + m_Code + ",count:" + m_Count + ",buying:" + m_Buying;
            return desc;
        }
    }

    public class HiMaterialGoodsData
    {
        public MaterialGoodsData m_Data;
        public GameAsset.AssetMeterialGoods m_Assset { get; private set; }

        //==============================================================================================
        public HiMaterialGoodsData()
        {
            m_Data = new MaterialGoodsData();
            m_Assset = null;
        }

        public HiMaterialGoodsData(MaterialGoodsData pGoodsData)
        {
            m_Data = new MaterialGoodsData(pGoodsData);
            UpdateLocalData();
        }

        public HiMaterialGoodsData( long _id, int _code, int _count, bool _buying )
        {
            m_Data = new MaterialGoodsData(_id, _code, _count, _buying);
            UpdateLocalData();
        }

        //==============================================================================================
        public void ClearData()
        {
            // Resets the code to 0 and drops the asset; after setting a new code, call
            // UpdateLocalData to resolve the asset again.
            m_Data.ClearData();
            m_Assset = null;
        }
        public void UpdateLocalData()
        {
            m_Assset = Singleton<GameAsset.AssetManager>.Instance.MaterialGoods.FindCode(m_Data.m_Code);
        }
    }
}
