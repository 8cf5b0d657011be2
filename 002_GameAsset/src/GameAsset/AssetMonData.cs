/*
 * Holds one monster's combat and presentation values as public fields with no behaviour of its
 * own. The parameterless constructor zeroes every number and sets _resName to an empty string,
 * while the other constructor copies its nineteen arguments one to one.
 */
namespace GameAsset
{
	//! @brief 몬스터 속성 아이템.
	public class AssetMonData
	{
		public int ID;
		public int _code;
		public short _index;
		public int _monType;	// 몬스터 분류 코드. 몬스터의 행동을 분류
		public short _atkRange;
		/// <summary>
		/// _hp is an int, while _atk and _def are short, so attack and defense values must stay
		/// within -32768 to 32767.
		/// </summary>
		public int _hp;
		public short _atk;
		public short _def;
		public short _size;					// 몬스터의 크기를 표현. (터치 영역, 시각적인 크기.)
		public short _attribute_melee;		// 근접 공격 속성.
		public short _attribute_gun;		// 물리 공격 속성.
		public short _attribute_range;		// 원거리 공격 속성.
		public short _attribute_magic;		// 마법 공격 속성.
		public short _bulletKind;
		public int _bulletLevel;
		public short _bulletIndex;
		public string _resName;
		/// <summary>
		/// The extra bullet fields are int, unlike the short _bulletIndex and _bulletKind.
		/// </summary>
		public int _bulletIndex_extra;
		public int _bulletKind_extra;

		public AssetMonData()
		{
			ID = 0;
			_code = 0;
			_index = 0;
			_monType = 0;
			_atkRange = 0;
			_hp = 0;
			_atk = 0;
			_def = 0;
			_size = 0;
			_attribute_melee = 0;
			_attribute_gun = 0;
			_attribute_range = 0;
			_attribute_magic = 0;
			_bulletKind = 0;
			_bulletLevel = 0;
			_bulletIndex = 0;
			_resName = string.Empty;
			_bulletIndex_extra = 0;
			_bulletKind_extra = 0;
		}

		/// <summary>
		/// The arguments are positional and many share a type, so their order matters. The main
		/// bullet values come as kind, level, index, but the extra pair comes as index then kind.
		/// Swapping two arguments of the same type compiles without error.
		/// </summary>
		public AssetMonData( int ID,
				int _code,
				short _index,
				int _monType,
				short _atkRange,
				int _hp,
				short _atk,
				short _def,
				short _size,
				short _attribute_melee,
				short _attribute_gun,
				short _attribute_range,
				short _attribute_magic,
				short _bulletKind,
				int _bulletLevel,
				short _bulletIndex,
				string _resName,
				int _bulletIndex_extra,
				int _bulletKind_extra )

		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._monType = _monType;
			this._atkRange = _atkRange;
			this._hp = _hp;
			this._atk = _atk;
			this._def = _def;
			this._size = _size;
			this._attribute_melee = _attribute_melee;
			this._attribute_gun = _attribute_gun;
			this._attribute_range = _attribute_range;
			this._attribute_magic = _attribute_magic;
			this._bulletKind = _bulletKind;
			this._bulletLevel = _bulletLevel;
			this._bulletIndex = _bulletIndex;
			this._resName = _resName;
			this._bulletIndex_extra = _bulletIndex_extra;
			this._bulletKind_extra = _bulletKind_extra;
		}

		~AssetMonData()
		{
		}
	}
}
