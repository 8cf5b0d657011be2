/*
 * Holds one map row as public fields. The parameterless constructor fills them with defaults, and
 * the fifteen-argument one sets them in declaration order.
 */
namespace GameAsset {
	public class AssetMapData {
		public int ID;
		public int _code;
		public short _index;
		public int _mapType;
		public int _grade;
		/// <summary>
		/// _ambient, _sky and _skyEf are shorts. In-range constant literals convert to them
		/// implicitly, but int variables passed for them need an explicit cast.
		/// </summary>
		public short _ambient;
		public short _sky;
		public short _skyEf;
		public int _fogColor;
		public int _signPost;
		public string _resName;
		public int _monCode1;
		public int _monCode2;
		public int _bossCode;
		public int _flycode;

		public AssetMapData() {
			ID = 0;
			_code = 0;
			_index = 0;
			_mapType = 0;
			_grade = 0;
			_ambient = 0;
			_sky = 0;
			_skyEf = 0;
			_fogColor = 0;
			_signPost = 0;
			// _resName starts as an empty string rather than null here, but the full constructor
			// stores whatever string it is given, null included.
			_resName = string.Empty;
			_monCode1 = 0;
			_monCode2 = 0;
			_bossCode = 0;
			_flycode = 0;
		}

		public AssetMapData(
			int ID,
			int _code,
			short _index,
			int _mapType,
			int _grade,
			short _ambient,
			short _sky,
			short _skyEf,
			int _fogColor,
			int _signPost,
			string _resName,
			int _monCode1,
			int _monCode2,
			int _bossCode,
			int _flycode
			) {
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._mapType = _mapType;
			this._grade = _grade;
			this._ambient = _ambient;
			this._sky = _sky;
			this._skyEf = _skyEf;
			this._fogColor = _fogColor;
			this._signPost = _signPost;
			this._resName = _resName;
			this._monCode1 = _monCode1;
			this._monCode2 = _monCode2;
			this._bossCode = _bossCode;
			this._flycode = _flycode;
		}

		~AssetMapData(){}
	}
}
