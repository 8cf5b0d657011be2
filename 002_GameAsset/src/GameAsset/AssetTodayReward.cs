namespace GameAsset
{
	/// <summary>
	/// One day's login reward: _dayCount is the day, and the reward type, code and value say what
	/// is granted. _vipValue is the VIP condition.
	/// </summary>
	public class AssetTodayReward
	{
		
		public int ID;			//unique id
		public int _code;			//ID_SERVER_XML
		/// <summary>
		/// _index is short. In the default data it is always _dayCount minus one.
		/// </summary>
		public short _index;		//리스트 인덱스 
		public int _dayCount;		//날짜 카운트 
		
		public short _rewardType;	//보상 타입 키 값
		public int _rewardCode;	//보상 타입 키 값
		public int _rewardValue;	//보상 갯수 밸류
		public int _vipValue;		//VIP 조건치
	
		
		/// <summary>
		/// Every field starts at zero, so a default row has a VIP condition of 0.
		/// </summary>
		public AssetTodayReward()
		{
			ID=0;
			_code=0;
			_index=0;
			_dayCount=0;
			_rewardType=0;
			_rewardCode=0;
			_rewardValue=0;
			_vipValue=0;
		}
		
		public AssetTodayReward(int ID, int _code, short _index, int _dayCount, short _rewardType, int _rewardCode, int _rewardValue, int _vipValue)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._dayCount = _dayCount;
			this._rewardType = _rewardType;
			this._rewardCode = _rewardCode;
			this._rewardValue = _rewardValue;
			this._vipValue = _vipValue;
		}
		
		/// <summary>
		/// The finalizer has an empty body.
		/// </summary>
		~AssetTodayReward()
		{
			
		}
	}
}
