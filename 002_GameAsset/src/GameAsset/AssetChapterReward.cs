namespace GameAsset
{
	/// <summary>
	/// One chapter reward row. _clearType says when it is paid: 1 each time the chapter has been
	/// cleared five more times, 2 once when every star of the chapter is gathered, 3 to a knight
	/// of level grade _chapterNum that finishes its mission (then _chapterNum holds the grade).
	/// </summary>
	public class AssetChapterReward
	{
		public int ID;
		public int _code;
		public short _index;
		public int _chapterNum;
		public int _clearType;
		public short _rewardType;
		public int _rewardCode;
		public int _rewardValue;

		public AssetChapterReward()
		{
			ID = 0;
			_code = 0;
			_index = 0;
			_chapterNum = 0;
			_clearType = 0;
			_rewardType = 0;
			_rewardCode = 0;
			_rewardValue = 0;
		}

		public AssetChapterReward(int ID, int _code, short _index, int _chapterNum, int _clearType, short _rewardType, int _rewardCode, int _rewardValue)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._chapterNum = _chapterNum;
			this._clearType = _clearType;
			this._rewardType = _rewardType;
			this._rewardCode = _rewardCode;
			this._rewardValue = _rewardValue;
		}

		~AssetChapterReward()
		{
		}
	}

	/// <summary>
	/// Chapter reward table; its readers walk it by position and pick rows by chapter and clear
	/// type.
	/// </summary>
	public class AssetChapterReward_Helper : AssetHelper<AssetChapterReward>
	{
		public AssetChapterReward_Helper()
		{
		}

		public bool RegistData(int ID, int _code, short _index, int _chapterNum, int _clearType, short _rewardType, int _rewardCode, int _rewardValue)
		{
			AssetChapterReward data = new AssetChapterReward(ID, _code, _index, _chapterNum, _clearType, _rewardType, _rewardCode, _rewardValue);
			return base.Add(ID, _code, _index, data);
		}

		/// <summary>
		/// Chapter 1, the chapter the stage table holds. Order is ID, code, index, chapter, clear
		/// type, reward type, reward code, value.
		/// </summary>
		public override void RegistryDefaultData()
		{
			// 반복 보상 (5회 클리어마다)
			RegistData(1, 1, 0, 1, 1, 1, 0, 5000);
			RegistData(2, 2, 1, 1, 1, 20, 10001101, 3);
			// 별 보상 (전체 별 획득)
			RegistData(3, 3, 2, 1, 2, 2, 0, 30);
			RegistData(4, 4, 3, 1, 2, 99, 650001035, 1);
			// 용사 임무 보상 (레벨 단계 1)
			RegistData(5, 5, 4, 1, 3, 1, 0, 1000);
		}
	}
}
