namespace GameAsset
{
	/// <summary>
	/// One step of the relay present: once _time minutes have passed since the last step was
	/// taken, the player may take _rewardValue (scaled by the server's relay rate) of the reward
	/// named by _rewardType and _rewardCode. Steps are taken in table order.
	/// </summary>
	public class AssetRelayReward
	{
		public int ID;
		public int _code;
		public short _index;
		public int _time;
		public short _rewardType;
		public int _rewardCode;
		public int _rewardValue;

		public AssetRelayReward()
		{
			ID = 0;
			_code = 0;
			_index = 0;
			_time = 0;
			_rewardType = 0;
			_rewardCode = 0;
			_rewardValue = 0;
		}

		public AssetRelayReward(int ID, int _code, short _index, int _time, short _rewardType, int _rewardCode, int _rewardValue)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._time = _time;
			this._rewardType = _rewardType;
			this._rewardCode = _rewardCode;
			this._rewardValue = _rewardValue;
		}

		~AssetRelayReward()
		{
		}
	}

	public class AssetRelayReward_Helper : AssetHelper<AssetRelayReward>
	{
		public AssetRelayReward_Helper()
		{
		}

		public bool RegistData(int ID, int _code, short _index, int _time, short _rewardType, int _rewardCode, int _rewardValue)
		{
			AssetRelayReward data = new AssetRelayReward(ID, _code, _index, _time, _rewardType, _rewardCode, _rewardValue);
			return base.Add(ID, _code, _index, data);
		}

		/// <summary>
		/// Order is ID, code, index, minutes, reward type, reward code, value.
		/// </summary>
		public override void RegistryDefaultData()
		{
			RegistData(720000001, 720000001, 0, 10, 1, 0, 5000);
			RegistData(720000002, 720000002, 1, 20, 9, 0, 20);
			RegistData(720000003, 720000003, 2, 30, 20, 10003102, 3);
			RegistData(720000004, 720000004, 3, 60, 2, 0, 10);
			RegistData(720000005, 720000005, 4, 120, 99, 650001035, 1);
		}
	}
}
