/*
 * Defines a plain record for one knight weapon entry. It holds identifying keys, equipment type,
 * level and grade values, four required item slots that each pair an item code with a count, and
 * an attack point. Its public parameterless constructor satisfies the class, new() constraint, so
 * it can serve as T in AssetHelper<T>.
 */
using UnityEngine;

namespace GameAsset
{
	#region KnightWeapon
	public class AssetKnightWeapon
	{
		public int		ID;
		public int		_code;
		public short	_index;
		public int		_equipType;
		public int		_level;
		public int		_equipGrade;
		public int		_levelIndex;
		public int		_needItemCode1;
		public int		_needItemCount1;
		public int		_needItemCode2;
		public int		_needItemCount2;
		public int		_needItemCode3;
		public int		_needItemCount3;
		public int		_needItemCode4;
		public int		_needItemCount4;
		public int		_attackPoint;
		
		/// <summary>
		/// Zeroes every field, so a default record has all four required item pairs at code 0 and
		/// count 0.
		/// </summary>
		public	AssetKnightWeapon()
		{
			ID					= 0;
			_code				= 0;
			_index				= 0;
			_equipType			= 0;
			_level				= 0;
			_equipGrade			= 0;
			_levelIndex			= 0;
			_needItemCode1		= 0;
			_needItemCount1		= 0;
			_needItemCode2		= 0;
			_needItemCount2		= 0;
			_needItemCode3		= 0;
			_needItemCount3		= 0;
			_needItemCode4		= 0;
			_needItemCount4		= 0;
			_attackPoint		= 0;
		}
		
		/// <summary>
		/// Copies the arguments into the fields in parameter order, with no checks. Each
		/// _needItemCodeN pairs with the _needItemCountN that follows it.
		/// </summary>
		public	AssetKnightWeapon( 
		                int ID, 
		                int _code,
		                short _index,
		                int _equipType,
		                int _level,
		                int _equipGrade,
		                int _levelIndex,
		                int _needItemCode1,
		                int _needItemCount1,
		                int _needItemCode2,
		                int _needItemCount2,
		                int _needItemCode3,
		                int _needItemCount3,
		                int _needItemCode4,
		                int _needItemCount4,
		                int _attackPoint
		                )
		{
			this.ID					= ID;
			this._code				= _code;
			this._index				= _index;
			this._equipType			= _equipType;
			this._level				= _level;
			this._equipGrade		= _equipGrade;
			this._levelIndex		= _levelIndex;
			this._needItemCode1		= _needItemCode1;
			this._needItemCount1	= _needItemCount1;
			this._needItemCode2		= _needItemCode2;
			this._needItemCount2	= _needItemCount2;
			this._needItemCode3		= _needItemCode3;
			this._needItemCount3	= _needItemCount3;
			this._needItemCode4		= _needItemCode4;
			this._needItemCount4	= _needItemCount4;
			this._attackPoint		= _attackPoint;
		}
		~AssetKnightWeapon()
		{
		}
	}
	#endregion
}

//End of File
