using DordeRex;

namespace TalvoLio
{
	/// <summary>
	/// Plain serializable record of one red cube shop good: the same id, goods code, count and
	/// bought flag as a material good.
	/// </summary>
	public class RedCubeGoodsData : MaterialGoodsData
	{
		public RedCubeGoodsData()
		{
		}

		public RedCubeGoodsData(long _id, int _code, int _count, bool _buying) : base(_id, _code, _count, _buying)
		{
		}

		public RedCubeGoodsData(RedCubeGoodsData pGoodsData) : base(pGoodsData)
		{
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
