using System.Collections.Generic;

namespace GameAsset
{
	/// <summary>
	/// One slot of a roulette wheel. _type 0 is the material wheel; types 1 to 5 are the five
	/// rounds of the gem wheel. A slot can be hit when its _chance is above the roll (0 to 999 on
	/// the material wheel, 0 to 249 on the gem wheel), so every wheel needs one slot at the top of
	/// its roll. _buyCost is the gem price of one spin of the gem wheel.
	/// </summary>
	public class AssetCasinoGoods
	{
		public int ID;
		public int _code;
		public int _index;
		public int _type;
		public int _chance;
		public int _buyCost;
		public int _rewardType;
		public int _rewardCode;
		public int _rewardCount;

		public AssetCasinoGoods()
		{
			ID = 0;
			_code = 0;
			_index = 0;
			_type = 0;
			_chance = 0;
			_buyCost = 0;
			_rewardType = 0;
			_rewardCode = 0;
			_rewardCount = 0;
		}

		public AssetCasinoGoods(int ID, int _code, int _index, int _type, int _chance, int _buyCost, int _rewardType, int _rewardCode, int _rewardCount)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._type = _type;
			this._chance = _chance;
			this._buyCost = _buyCost;
			this._rewardType = _rewardType;
			this._rewardCode = _rewardCode;
			this._rewardCount = _rewardCount;
		}

		~AssetCasinoGoods()
		{
		}
	}

	public class AssetCasinoGoods_Helper : AssetHelper<AssetCasinoGoods>
	{
		public AssetCasinoGoods_Helper()
		{
		}

		public bool RegistData(int ID, int _code, int _index, int _type, int _chance, int _buyCost, int _rewardType, int _rewardCode, int _rewardCount)
		{
			AssetCasinoGoods data = new AssetCasinoGoods(ID, _code, _index, _type, _chance, _buyCost, _rewardType, _rewardCode, _rewardCount);
			return base.Add(ID, _code, _index, data);
		}

		/// <summary>
		/// Order is ID, code, index, type, chance, cost, reward type, reward code,
		/// count.
		/// </summary>
		public override void RegistryDefaultData()
		{
			// 재료 룰렛: one star (10003102) a spin; the slots give materials of the item table.
			RegistData(360000001, 360000001, 0, 0, 1000, 0, 20, 10001101, 3);
			RegistData(360000002, 360000002, 1, 0, 500, 0, 20, 10001201, 2);
			RegistData(360000003, 360000003, 2, 0, 200, 0, 20, 10001301, 1);
			RegistData(360000004, 360000004, 3, 0, 50, 0, 20, 10004101, 1);

			// 젬 룰렛: five rounds, each a spin for gems that pays more gems back.
			RegistData(360000101, 360000101, 4, 1, 250, 20, 2, 0, 10);
			RegistData(360000102, 360000102, 5, 1, 100, 20, 2, 0, 40);
			RegistData(360000201, 360000201, 6, 2, 250, 40, 2, 0, 20);
			RegistData(360000202, 360000202, 7, 2, 100, 40, 2, 0, 80);
			RegistData(360000301, 360000301, 8, 3, 250, 60, 2, 0, 30);
			RegistData(360000302, 360000302, 9, 3, 100, 60, 2, 0, 120);
			RegistData(360000401, 360000401, 10, 4, 250, 80, 2, 0, 40);
			RegistData(360000402, 360000402, 11, 4, 100, 80, 2, 0, 160);
			RegistData(360000501, 360000501, 12, 5, 250, 100, 2, 0, 50);
			RegistData(360000502, 360000502, 13, 5, 100, 100, 2, 0, 200);
		}

		/// <summary>
		/// Every slot of one wheel, in table order; a new list, empty for an unknown type.
		/// </summary>
		public List<AssetCasinoGoods> FindType(int _type)
		{
			return m_assetDataList.FindAll(item => item._type == _type);
		}
	}
}
