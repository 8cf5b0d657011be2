/*
 * Holds one ability record as public, freely writable fields. The parameterless constructor sets
 * every number to zero and the name to an empty string. The ten-argument constructor copies each
 * argument into the field of the same name, in declaration order.
 */
using UnityEngine;

namespace GameAsset
{
	public class AssetAbilityData
	{
		public int 					ID						;
			
		public int					_code					;
		public short				_index 					;
		public int					_type					;
		public int 					_grade					;
		public string				_name					;
		public int					_value					;
		public float 				_lvupValue				;
		public int					_point					;
		public float 				_max					;

		public AssetAbilityData()
		{
			ID						= 0;
			
			_code					= 0;
			_index					= 0;
			_type 					= 0;
			_grade 					= 0;
			// Name starts as an empty string instead of null, so reading it before assignment
			// still gives a non-null value.
			_name 					= string.Empty;
			_value					= 0;
			_lvupValue				= 0.0f;
			_point					= 0;
			_max					= 0f;
		}
		
		public AssetAbilityData(int ID,
								int _code,
								short _index, 
								int _type,
								int _grade,
								string _name,
								int _value,
								float _lvupValue,
								int _point,
								float _max)
		{
			// Parameters share the field names, so this. is needed to assign the fields rather
			// than the parameters.
			this.ID 				= ID;

			this._code 	= _code;
			this._index 			= _index;
			this._type 				= _type;
			this._grade 			= _grade;
			this._name 				= _name;
			this._value 			= _value;
			this._lvupValue 		= _lvupValue;
			this._point 			= _point;
			this._max 				= _max;
		}

		~AssetAbilityData()
		{

		}
	}

}
