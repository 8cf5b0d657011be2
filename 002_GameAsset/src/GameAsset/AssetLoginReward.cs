/*
 * Holds one login reward row as public fields. The parameterless constructor zeroes every field,
 * and the eight-argument one copies its arguments in declaration order.
 */
namespace GameAsset {
	public class AssetLoginReward {
		public int ID;
		public int _code;
		public short _index;
		public int _dayCount;
		/// <summary>
		/// Here _rewardType is a short, while AssetLevelupPackage stores its same-named column as
		/// an int.
		/// </summary>
		public short _rewardType;
		public int _rewardCode;
		public int _rewardValue;
		public int _vipValue;

		public AssetLoginReward() {
			ID = 0;
			_code = 0;
			_index = 0;
			_dayCount = 0;
			_rewardType = 0;
			_rewardCode = 0;
			_rewardValue = 0;
			_vipValue = 0;
		}

		public AssetLoginReward(
			int ID,
			int _code,
			short _index,
			int _dayCount,
			short _rewardType,
			int _rewardCode,
			int _rewardValue,
			int _vipValue
			) {
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._dayCount = _dayCount;
			this._rewardType = _rewardType;
			this._rewardCode = _rewardCode;
			this._rewardValue = _rewardValue;
			this._vipValue = _vipValue;
		}

		~AssetLoginReward(){}
	}
}
