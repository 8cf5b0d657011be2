/*
 * Holds one level-up package row as public fields with no checks. The parameterless constructor
 * sets every field to zero, and the nine-argument one is the constructor
 * AssetLevelupPackage_Helper.RegistData calls.
 */
namespace GameAsset {
	public class AssetLevelupPackage {
		public int ID;
		public int _code;
		/// <summary>
		/// _index is a short, unlike the int columns around it, so a non-constant int argument
		/// needs an explicit cast.
		/// </summary>
		public short _index;
		public int _innateNumber;
		public int _goodsType;
		public int _level;
		public int _rewardType;
		public int _rewardCode;
		public int _rewardValue;

		public AssetLevelupPackage() {
			ID = 0;
			_code = 0;
			_index = 0;
			_innateNumber = 0;
			_goodsType = 0;
			_level = 0;
			_rewardType = 0;
			_rewardCode = 0;
			_rewardValue = 0;
		}

		public AssetLevelupPackage(
			int ID,
			int _code,
			short _index,
			int _innateNumber,
			int _goodsType,
			int _level,
			int _rewardType,
			int _rewardCode,
			int _rewardValue
			) {
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._innateNumber = _innateNumber;
			this._goodsType = _goodsType;
			this._level = _level;
			this._rewardType = _rewardType;
			this._rewardCode = _rewardCode;
			this._rewardValue = _rewardValue;
		}

		~AssetLevelupPackage(){}
	}
}
