namespace GameAsset
{
	/// <summary>
	/// What the guild gets on reaching guild level _level: gems, gold, an optional reward
	/// (_rewardItemType, _rewardCode, _rewardCount) and the building _buildCode raised to
	/// _buildLevel. A building that no row names is there from the start.
	/// </summary>
	public class AssetGuildReward
	{
		public int ID;
		public int _code;
		public int _index;
		public int _level;
		public int _rewardCash;
		public int _rewardGold;
		public int _rewardItemType;
		public int _rewardCode;
		public int _rewardCount;
		public int _buildCode;
		public int _buildLevel;

		public AssetGuildReward()
		{
			ID = 0;
			_code = 0;
			_index = 0;
			_level = 0;
			_rewardCash = 0;
			_rewardGold = 0;
			_rewardItemType = 0;
			_rewardCode = 0;
			_rewardCount = 0;
			_buildCode = 0;
			_buildLevel = 0;
		}

		public AssetGuildReward(int ID, int _code, int _index, int _level, int _rewardCash, int _rewardGold, int _rewardItemType, int _rewardCode, int _rewardCount, int _buildCode, int _buildLevel)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._level = _level;
			this._rewardCash = _rewardCash;
			this._rewardGold = _rewardGold;
			this._rewardItemType = _rewardItemType;
			this._rewardCode = _rewardCode;
			this._rewardCount = _rewardCount;
			this._buildCode = _buildCode;
			this._buildLevel = _buildLevel;
		}

		~AssetGuildReward()
		{
		}
	}

	/// <summary>
	/// Guild level table, one row per level in level order, so the row of level L is at position
	/// L - 1.
	/// </summary>
	public class AssetGuildReward_Helper : AssetHelper<AssetGuildReward>
	{
		public AssetGuildReward_Helper()
		{
		}

		public bool RegistData(int ID, int _code, int _index, int _level, int _rewardCash, int _rewardGold, int _rewardItemType, int _rewardCode, int _rewardCount, int _buildCode, int _buildLevel)
		{
			AssetGuildReward data = new AssetGuildReward(ID, _code, _index, _level, _rewardCash, _rewardGold, _rewardItemType, _rewardCode, _rewardCount, _buildCode, _buildLevel);
			return base.Add(ID, _code, _index, data);
		}

		/// <summary>
		/// Levels 1 to 20. Order is ID, code, index, level, gems, gold, item type, item code,
		/// count, building, building level. Levels 2 to 17 each open the building of the same
		/// number (50000002 to 50000017); every fifth level adds 10 gems.
		/// </summary>
		public override void RegistryDefaultData()
		{
			RegistData(420000001, 420000001, 0, 1, 0, 1000, 0, 0, 0, 0, 0);
			RegistData(420000002, 420000002, 1, 2, 0, 2000, 0, 0, 0, 50000002, 1);
			RegistData(420000003, 420000003, 2, 3, 0, 3000, 0, 0, 0, 50000003, 1);
			RegistData(420000004, 420000004, 3, 4, 0, 4000, 0, 0, 0, 50000004, 1);
			RegistData(420000005, 420000005, 4, 5, 10, 5000, 0, 0, 0, 50000005, 1);
			RegistData(420000006, 420000006, 5, 6, 0, 6000, 0, 0, 0, 50000006, 1);
			RegistData(420000007, 420000007, 6, 7, 0, 7000, 0, 0, 0, 50000007, 1);
			RegistData(420000008, 420000008, 7, 8, 0, 8000, 0, 0, 0, 50000008, 1);
			RegistData(420000009, 420000009, 8, 9, 0, 9000, 0, 0, 0, 50000009, 1);
			RegistData(420000010, 420000010, 9, 10, 10, 10000, 0, 0, 0, 50000010, 1);
			RegistData(420000011, 420000011, 10, 11, 0, 11000, 0, 0, 0, 50000011, 1);
			RegistData(420000012, 420000012, 11, 12, 0, 12000, 0, 0, 0, 50000012, 1);
			RegistData(420000013, 420000013, 12, 13, 0, 13000, 0, 0, 0, 50000013, 1);
			RegistData(420000014, 420000014, 13, 14, 0, 14000, 0, 0, 0, 50000014, 1);
			RegistData(420000015, 420000015, 14, 15, 10, 15000, 0, 0, 0, 50000015, 1);
			RegistData(420000016, 420000016, 15, 16, 0, 16000, 0, 0, 0, 50000016, 1);
			RegistData(420000017, 420000017, 16, 17, 0, 17000, 0, 0, 0, 50000017, 1);
			RegistData(420000018, 420000018, 17, 18, 0, 18000, 0, 0, 0, 0, 0);
			RegistData(420000019, 420000019, 18, 19, 0, 19000, 0, 0, 0, 0, 0);
			RegistData(420000020, 420000020, 19, 20, 10, 20000, 0, 0, 0, 0, 0);
		}
	}
}
