/*
 * Declares a plain data record for one equipment row, with a field for each column listed below
 * plus _startItem, _rarity and _eventType. It has no logic of its own. The parameterless
 * constructor zeroes every field, and the full constructor copies each argument into the field of
 * the same name.
 */
using System;
using UnityEngine;

namespace GameAsset
{
    // 테이블명: MDL_EQUIP_CLOTH_IT
    public class AssetEquipData
    {
		//	_CODE	
		//	_INDEX	
		//	_SUBINDEX	
		//	_UNIQUEID	
		//	_TYPE	
		//	_GRADE	
		//	_SETTYPE	
		//	_SEXTYPE	
		//	_JOBTYPE	
		//	_JOBLEVL	
		//	_MAGICSTONE	
		//	_SELLGOLD	
		//	_BUYCASH	
		//	_ABIL_CODE1	
		//	_ABIL_CODE2	
		//	_ABIL_CODE3	
		//	_ABIL_CODE5	
		//	_ABIL_CODE4	
		//	_ABIL_EXCODE1	
		//	_ABIL_EXCODE2	
		//	_RESNAME	

		public int  ID;
		public int _code;
		public int _index;
		public int _subindex;
		/// <summary>
		/// _uniqueID, _type, _grade and _sexType are short while most of their neighbours are int,
		/// so int sources need a cast when a row is built.
		/// </summary>
		public short _uniqueID;
		public short _type;
		public short _grade;
		public int _setType;
		public short _sexType;
		public int _jobType;
		public int _jobLevel;
		public int _magicStone;
		public int _sellGold;
		public int _buyCash;
		public int _abilCode1;
		public int _abilCode2;
		public int _abilCode3;
		/// <summary>
		/// _abilCode5 is declared, and taken by the constructor, before _abilCode4, so positional
		/// callers must pass code 5 ahead of code 4.
		/// </summary>
		public int _abilCode5;
		public int _abilCode4;
		public int _abilExCode1;
		public int _abilExCode2;
		public String _resName;
		public int _startItem;
		public int _rarity;
		public int _eventType;

	    public AssetEquipData()
	    {
					ID=0;
					_code=0;
					_index=0;
					_subindex=0;
					_uniqueID=0;
					_type=0;
					_grade=0;
					_setType=0;
					_sexType=0;
					_jobType=0;
					_jobLevel=0;
					_magicStone=0;
					_sellGold=0;
					_buyCash=0;
					_abilCode1=0;
					_abilCode2=0;
					_abilCode3=0;
					_abilCode5=0;
					_abilCode4=0;
					_abilExCode1=0;
					_abilExCode2=0;
					// Starts _resName as an empty string rather than null.
					_resName=string.Empty;
					_startItem=0;
					_rarity=0;
					_eventType=0;
	    }

	    /// <summary>
	    /// Takes 25 arguments in the field order above. Most are adjacent ints, so a misordered
	    /// call still compiles and fills the wrong fields.
	    /// </summary>
	    public AssetEquipData( int ID,
				                int _code,
				                int _index,
				                int _subindex,
				                short _uniqueID,
				                short _type,
				                short _grade,
				                int _setType,
				                short _sexType,
				                int _jobType,
				                int _jobLevel,
				                int _magicStone,
				                int _sellGold,
				                int _buyCash,
				                int _abilCode1,
				                int _abilCode2,
				                int _abilCode3,
				                int _abilCode5,
				                int _abilCode4,
				                int _abilExCode1,
				                int _abilExCode2,
				                string _resName,
				                int _startItem,
				                int _rarity,
				                int _eventType)
	    {
        this.ID=ID;
					this._code=_code;
					this._index=_index;
					this._subindex=_subindex;
					this._uniqueID=_uniqueID;
					this._type=_type;
					this._grade=_grade;
					this._setType=_setType;
					this._sexType=_sexType;
					this._jobType=_jobType;
					this._jobLevel=_jobLevel;
					this._magicStone=_magicStone;
					this._sellGold=_sellGold;
					this._buyCash=_buyCash;
					this._abilCode1=_abilCode1;
					this._abilCode2=_abilCode2;
					this._abilCode3=_abilCode3;
					this._abilCode5=_abilCode5;
					this._abilCode4=_abilCode4;
					this._abilExCode1=_abilExCode1;
					this._abilExCode2=_abilExCode2;
					this._resName=_resName;
					this._startItem=_startItem;
					this._rarity=_rarity;
					this._eventType=_eventType;
	    }
        ~AssetEquipData()
        {

        }
	}
}
