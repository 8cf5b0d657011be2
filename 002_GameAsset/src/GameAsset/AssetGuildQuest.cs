namespace GameAsset
{
	/// <summary>
	/// The quest that takes the guild from level _level to the next: send exactly _knightCount
	/// knights, each of grade _knightGrade, level _limitLevel and upgrade _upgrade or more, and of
	/// job _jobIndex when that is above 0.
	/// </summary>
	public class AssetGuildQuest
	{
		public int ID;
		public int _code;
		public int _index;
		public int _level;
		public int _knightCount;
		public int _knightGrade;
		public int _limitLevel;
		public int _jobIndex;
		public int _upgrade;

		public AssetGuildQuest()
		{
			ID = 0;
			_code = 0;
			_index = 0;
			_level = 0;
			_knightCount = 0;
			_knightGrade = 0;
			_limitLevel = 0;
			_jobIndex = 0;
			_upgrade = 0;
		}

		public AssetGuildQuest(int ID, int _code, int _index, int _level, int _knightCount, int _knightGrade, int _limitLevel, int _jobIndex, int _upgrade)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._level = _level;
			this._knightCount = _knightCount;
			this._knightGrade = _knightGrade;
			this._limitLevel = _limitLevel;
			this._jobIndex = _jobIndex;
			this._upgrade = _upgrade;
		}

		~AssetGuildQuest()
		{
		}
	}

	public class AssetGuildQuest_Helper : AssetHelper<AssetGuildQuest>
	{
		public AssetGuildQuest_Helper()
		{
		}

		public bool RegistData(int ID, int _code, int _index, int _level, int _knightCount, int _knightGrade, int _limitLevel, int _jobIndex, int _upgrade)
		{
			AssetGuildQuest data = new AssetGuildQuest(ID, _code, _index, _level, _knightCount, _knightGrade, _limitLevel, _jobIndex, _upgrade);
			return base.Add(ID, _code, _index, data);
		}

		/// <summary>
		/// Levels 1 to 19, one quest each, up to the last level of the guild level table. Order is
		/// ID, code, index, level, knights, grade, knight level, job, upgrade.
		/// </summary>
		public override void RegistryDefaultData()
		{
			RegistData(410000001, 410000001, 0, 1, 1, 1, 5, 0, 0);
			RegistData(410000002, 410000002, 1, 2, 1, 1, 10, 0, 0);
			RegistData(410000003, 410000003, 2, 3, 1, 1, 15, 0, 0);
			RegistData(410000004, 410000004, 3, 4, 1, 1, 20, 0, 0);
			RegistData(410000005, 410000005, 4, 5, 1, 2, 25, 0, 0);
			RegistData(410000006, 410000006, 5, 6, 2, 2, 30, 0, 0);
			RegistData(410000007, 410000007, 6, 7, 2, 2, 35, 0, 0);
			RegistData(410000008, 410000008, 7, 8, 2, 2, 40, 0, 0);
			RegistData(410000009, 410000009, 8, 9, 2, 3, 45, 0, 0);
			RegistData(410000010, 410000010, 9, 10, 2, 3, 50, 0, 0);
			RegistData(410000011, 410000011, 10, 11, 3, 3, 55, 0, 0);
			RegistData(410000012, 410000012, 11, 12, 3, 3, 60, 0, 0);
			RegistData(410000013, 410000013, 12, 13, 3, 4, 65, 0, 0);
			RegistData(410000014, 410000014, 13, 14, 3, 4, 70, 0, 0);
			RegistData(410000015, 410000015, 14, 15, 3, 4, 75, 0, 0);
			RegistData(410000016, 410000016, 15, 16, 4, 4, 80, 0, 0);
			RegistData(410000017, 410000017, 16, 17, 4, 5, 85, 0, 0);
			RegistData(410000018, 410000018, 17, 18, 4, 5, 90, 0, 0);
			RegistData(410000019, 410000019, 18, 19, 4, 5, 95, 0, 0);
		}

		/// <summary>
		/// The quest of this guild level, or null at a level that has none (the top level).
		/// </summary>
		public AssetGuildQuest FindLevel(int _level)
		{
			return m_assetDataList.Find(item => item._level == _level);
		}
	}
}
