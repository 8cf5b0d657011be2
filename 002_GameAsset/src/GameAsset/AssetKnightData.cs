/*
 * Defines the knight record and a table of thirteen knights that is filled when the table is
 * built. RegistData packs its arguments into an AssetKnightData and stores it through the base
 * Add, keyed by ID, code and index. Here IDs run 1 to 13, codes 30001001 to 30001013 and indexes 1
 * to 13, so no key repeats. The helper replaces the base index lookup with a search over the
 * records themselves. It also adds first-match lookups by job, one of which returns only the
 * resource name.
 */
using UnityEngine;

namespace GameAsset
{
	#region KnightData
	public class AssetKnightData
	{
		public int		ID;
		public int		_code;
		public short	_index;
		public string	_resName;
		public short	_job;
		public short	_sex;
		public int		_bulletKind;
		public int		_swingIndex;
		public string	_weaponName_R;
		public string	_weaponName_L;
		public float	_fireCenter;
		public float	_firePos_Z;
		public short	_maxhp;
		public short	_attackPow;
		public short	_defence;
		public float	_exSkillPow;
		public float	_ultimateSkillPow;
		public float	_attackRate;
		public float	_exSkillUpgrade;
		public int		_abilCode;
		public int		_buyCashCost;
		public int		_buyGoldCost;
		public int		_unLockType;
		public int		_unLockValue;
		public int		_attribute;
		public int		_status;
		
		
		/// <summary>
		/// AssetHelper&lt;T&gt; requires a parameterless constructor through its new() constraint.
		/// This one zeroes the numbers and starts the strings empty rather than null.
		/// </summary>
		public	AssetKnightData()
		{
			ID					= 0;
			_code				= 0;
			_index				= 0;
			_resName			= string.Empty;
			_job				= 0;
			_sex				= 0;
			_bulletKind			= 0;
			_swingIndex			= 0;
			_weaponName_R		= string.Empty;
			_weaponName_L		= string.Empty;
			_fireCenter			= 0.0f;
			_firePos_Z			= 0.0f;
			_maxhp				= 0;
			_attackPow			= 0;
			_defence			= 0;
			_exSkillPow			= 0.0f;
			_ultimateSkillPow	= 0.0f;
			_attackRate			= 0.0f;
			_exSkillUpgrade		= 0.0f;
			_abilCode			= 0;
			_buyCashCost		= 0;
			_buyGoldCost		= 0;
			_unLockType			= 0;
			_unLockValue		= 0;
			_attribute			= 0;
			_status				= 0;
		}
		
		/// <summary>
		/// Copies each argument into the same-named field, in order and without range checks.
		/// </summary>
		public	AssetKnightData( 
		                int ID, 
		                int _code,
		                short _index,
		                string _resName,
		                short _job,
		                short _sex,
		                int _bulletKind,
		                int _swingIndex,
		                string _weaponName_R,
		                string _weaponName_L,
		                float _fireCenter,
		                float _firePos_Z,
		                short _maxhp,
		                short _attackPow,
		                short _defence,
		                float _exSkillPow,
		                float _ultimateSkillPow,
		                float _attackRate,
		                float _exSkillUpgrade,
		                int _abilCode,
		                int _buyCashCost,
		                int _buyGoldCost,
		                int _unLockType,
		                int _unLockValue,
		                int _attribute,
		                int _status
		                )
		{
			this.ID					= ID;
			this._code				= _code;
			this._index				= _index;
			this._resName			= _resName;
			this._job				= _job;
			this._sex				= _sex;
			this._bulletKind		= _bulletKind;
			this._swingIndex		= _swingIndex;
			this._weaponName_R		= _weaponName_R;
			this._weaponName_L		= _weaponName_L;
			this._fireCenter		= _fireCenter;
			this._firePos_Z			= _firePos_Z;
			this._maxhp				= _maxhp;
			this._attackPow			= _attackPow;
			this._defence			= _defence;
			this._exSkillPow		= _exSkillPow;
			this._ultimateSkillPow	= _ultimateSkillPow;
			this._attackRate		= _attackRate;
			this._exSkillUpgrade	= _exSkillUpgrade;
			this._abilCode			= _abilCode;
			this._buyCashCost		= _buyCashCost;
			this._buyGoldCost		= _buyGoldCost;
			this._unLockType		= _unLockType;
			this._unLockValue		= _unLockValue;
			this._attribute			= _attribute;
			this._status			= _status;
		}
		~AssetKnightData()
		{
		}
	}//end of class AssetKnightData
	
	public class AssetKnightData_Helper : AssetHelper<AssetKnightData>
	{
		public	AssetKnightData_Helper() : base()
		{
		}

		/// <summary>
		/// Returns Add's result, which is false with a logged error only when _code is non-zero and
		/// already present.
		/// </summary>
		public bool RegistData( 
			int ID, 
			int _code,
			short _index,
			string _resName,
			short _job,
			short _sex,
			int _bulletKind,
			int _swingIndex,
			string _weaponName_R,
			string _weaponName_L,
			float _fireCenter,
			float _firePos_Z,
			short _maxhp,
			short _attackPow,
			short _defence,
			float _exSkillPow,
			float _ultimateSkillPow,
			float _attackRate,
			float _exSkillUpgrade,
			int _abilCode,
			int _buyCashCost,
			int _buyGoldCost,
			int _unLockType,
			int _unLockValue,
			int _attribute,
			int _status
			)
		{
			AssetKnightData knightData = new AssetKnightData (
				ID, _code, _index, _resName, _job, _sex, _bulletKind, _swingIndex, 
				_weaponName_R, _weaponName_L, _fireCenter, _firePos_Z, _maxhp,
                _attackPow, _defence, _exSkillPow, _ultimateSkillPow, _attackRate, _exSkillUpgrade,
				_abilCode, _buyCashCost, _buyGoldCost, _unLockType, 
				_unLockValue, _attribute, _status
				);
			
			return Add( ID, _code, _index, knightData ); 
		}

		public override void RegistryDefaultData()
		{
			//                      asset_id   asset_code     asset_index   _resName /asset_job /asset_sex /asset_bullet /swing _weaponName_R      _weaponName_L _fireCenter _firePos_Z _maxhp   _attackPow     _defence     _exSkillPow   _ultimateSkillPow    _attackRate   _exSkillUpgrade    _abilCode      _buyCashCost    _buyGoldCost   _unLockType     _unLockValue       _attribute       _status       

			RegistData(	       1,         30001001,             1,       "Knight",       1,          0,            0,      1,      "sword",           "shield",          1f,          3f,        1100,       48,           8,            2f,                    2f,           1.248f,            1f,             93000101,       0,              0,              0,              0,              1,                 0 );
			RegistData(	       2,         30001002,             2,    "Berserker",       2,          0,            1,      0,      "axe",             "axe",             0f,          3f,        1000,       67,           7,            2f,                    25f,          0.9f,              1f,             93001001,       0,              100,            0,              0,              2,                 0 );
            // From here the rows drop the column alignment but keep the same argument order. An
            // empty string for _weaponName_L is stored unchanged.
            RegistData(    3, 30001003, 3, "LanceKnight", 3, 0, 7, 0, "spear", "", 0f, 5f, 1100, 44, 8, 2.5f, 3.0f, 1.3710f, 1f, 93000601, 100, 70000, 2, 16, 1, 0);
            RegistData(4, 30001004, 4, "Wizard", 4, 0, 4, 0, "book", "", 1f, 5f, 900, 45, 5, 3.0f, 0.5f, 1.3440f, 1f, 93001201, 100, 70000, 1, 35, 4, 0);
            RegistData(5, 30001005, 5, "Gunner", 5, 0, 3, 0, "rifle", "", 0f, 4f, 800, 58, 5, 3.0f, 10.0f, 1.2000f, 0.5f, 93000501, 100, 70000, -1, 30, 3, 0);
            RegistData(6, 30001006, 6, "Samurai", 6, 0, 0, 2, "blade", "blade", 1f, 3f, 1100, 39, 8, 3.5f, 8.0f, 1.5360f, 0f, 93000901, 150, 100000, 2, 24, 1, 0);
            RegistData(7, 30001007, 7, "Sorceress", 7, 1, 8, 0, "staff", "", 1f, 4f, 900, 58, 5, 2f, 8.0f, 1.0290f, 0f, 93000201, 0, 100, 0, 0, 4, 0);
            // Some float columns receive int literals here, such as 1 for _ultimateSkillPow, which
            // C# converts implicitly to 1f.
            RegistData(8, 30001008, 8, "Archer", 8, 0, 2, 0, "bow", "", 1f, 4f, 800, 50, 6, 2.0f, 1, 1.2000f, 0f, 93001301, 100, 70000, 4, 25, 3, 0);
            RegistData(9, 30001009, 9, "Pirates", 9, 0, 3, 0, "handgun", "handgun", 0f, 6f, 800, 50, 7, 1f, 6, 1.2000f, 0.2f, 93000301, 150, 100000, 4, 70, 3, 0);
            RegistData(10, 30001010, 10, "Ninja", 10, 1, 5, 3, "knife", "", 1f, 2f, 1000, 42, 6, 1.0f, 1, 1.4400f, 0.2f, 93000401, 100, 70000, 3, 150, 2, 0);
            RegistData(11, 30001011, 11, "Rogue", 11, 1, 1, 0, "dagger", "dagger", 0f, 3f, 1000, 67, 5, 1.0f, 8, 0.9000f, 0.5f, 91001305, 150, 100000, 3, 550, 2, 5);
            RegistData(12, 30001012, 12, "Bard", 12, 1, 7, 0, "instrument", "", 1f, 3f, 900, 47, 5, 0.2f, 8, 1.2800f, 0.2f, 93001101, 150, 100000, 1, 65, 4, 0);
            // This row repeats the first row's hp, attack, defence, skill, rate and ability
            // values, including _abilCode 93000101. Only the code is checked for uniqueness, so
            // repeated non-key values are accepted.
            RegistData(13, 30001013, 13, "Wukong", 13, 0, 0, 1, "stick", "", 1f, 3f, 1100, 48, 8, 2f, 2f, 1.248f, 1f, 93000101, 100, 100000, 0, 30, 5, 0);
		}
		
		/// <summary>
		/// Searches the records' own _index instead of the key list, and returns null when nothing
		/// matches. RegistData passes the same _index as the key, so for rows added through it this
		/// gives the same record as the base lookup.
		/// </summary>
		public override AssetKnightData	FindIndex(int assetIndex)
		{
			return m_assetDataList.Find(delegate(AssetKnightData item){
				return (item._index == assetIndex);
			});
		}

		/// <summary>
		/// Returns the first record whose _job equals jobIndex, or null. Each registered row has a
		/// distinct job from 1 to 13.
		/// </summary>
		public	AssetKnightData	FindJob(short jobIndex)
		{
			return m_assetDataList.Find(delegate(AssetKnightData item){
				return (item._job == jobIndex);
			});
		}

		/// <summary>
		/// Does the same job search but yields an empty string instead of null when no record
		/// matches. Example: 4 gives "Wizard", and 0 gives "".
		/// </summary>
		public string	FindResName(short jobIndex)
		{
			AssetKnightData tempKnightData = m_assetDataList.Find(delegate(AssetKnightData item){
				return (item._job == jobIndex);
			});

			if( tempKnightData == null )
				return "";

			return tempKnightData._resName;
		}
	}
	#endregion
}

//End of File
