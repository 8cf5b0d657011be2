using System;
using DordeRex;
using Newtonsoft.Json;

namespace TalvoLio
{
	/// <summary>
	/// Plain serializable record of one red cube shop good: id, goods code, count and whether it
	/// was bought.
	/// </summary>
	public class RedCubeGoodsData
	{
		public long m_ID;
		public int m_Code;
		public int m_Count;
		public bool m_Buying;

		public RedCubeGoodsData()
		{
			ClearData();
		}

		public RedCubeGoodsData(long _id, int _code, int _count, bool _buying)
		{
			m_ID = _id;
			m_Code = _code;
			m_Count = _count;
			m_Buying = _buying;
		}

		public RedCubeGoodsData(RedCubeGoodsData pGoodsData)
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
			return JsonConvert.SerializeObject(this);
		}
	}

	/// <summary>
	/// Pairs the stored red cube good with its row of the red cube goods table.
	/// </summary>
	public class HiRedCubeGoodsData
	{
		public RedCubeGoodsData m_Data;
		public GameAsset.AssetArenaGoods m_Assset { get; private set; }

		public HiRedCubeGoodsData()
		{
			m_Data = new RedCubeGoodsData();
			m_Assset = null;
		}

		public HiRedCubeGoodsData(RedCubeGoodsData pGoodsData)
		{
			m_Data = new RedCubeGoodsData(pGoodsData);
			UpdateLocalData();
		}

		public HiRedCubeGoodsData(long _id, int _code, int _count, bool _buying)
		{
			m_Data = new RedCubeGoodsData(_id, _code, _count, _buying);
			UpdateLocalData();
		}

		public void UpdateLocalData()
		{
			m_Assset = Singleton<GameAsset.AssetManager>.Instance.RedCubeGoods.FindCode(m_Data.m_Code);
		}
	}
}
