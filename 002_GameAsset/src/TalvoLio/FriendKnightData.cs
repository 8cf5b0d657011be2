/*
 * Plain record of one friend's knight: id, code, level, weapon level, five equipment codes each
 * with an upgrade value, and four costume codes. FriendKnightList.AddKnight turns it into a
 * KnightPlayer, putting equipCode1 to equipCode5 into the hair, body, accessory, pet and weapon
 * slots.
 */
namespace TalvoLio
{
	using UnityEngine;
	
	public class FriendKnightData
	{
		public	long	knightId;
		public	int		knightCode;
		public	int		knightLevel;
		public	int		weaponLevel;
		public	int		equipCode1;
		public	int		equipCode2;
		public	int		equipCode3;
		public	int		equipCode4;
		public	int		equipUpgrade1;
		public	int		equipUpgrade2;
		public	int		equipUpgrade3;
		public	int		equipUpgrade4;
		public	int		equipCode5;
		public	int		equipUpgrade5;
		public	int		costumeCode1;
		public	int		costumeCode2;
		public	int		costumeCode3;
		public	int		costumeCode4;
		
		public	FriendKnightData()
		{
			ClearData();
		}
		/// <summary>
		/// Copies every field, including the upgrade values.
		/// </summary>
		public	FriendKnightData	(FriendKnightData pEnemyData)
		{
			knightId = pEnemyData.knightId;
			knightCode = pEnemyData.knightCode;
			knightLevel = pEnemyData.knightLevel;
			weaponLevel = pEnemyData.weaponLevel;
			
			equipCode1 = pEnemyData.equipCode1;
			equipCode2 = pEnemyData.equipCode2;
			equipCode3 = pEnemyData.equipCode3;
			equipCode4 = pEnemyData.equipCode4;
			equipUpgrade1 = pEnemyData.equipUpgrade1;
			equipUpgrade2 = pEnemyData.equipUpgrade2;
			equipUpgrade3 = pEnemyData.equipUpgrade3;
			equipUpgrade4 = pEnemyData.equipUpgrade4;
			equipCode5 = pEnemyData.equipCode5;
			equipUpgrade5 = pEnemyData.equipUpgrade5;
			
			costumeCode1 = pEnemyData.costumeCode1;
			costumeCode2 = pEnemyData.costumeCode2;
			costumeCode3 = pEnemyData.costumeCode3;
			costumeCode4 = pEnemyData.costumeCode4;
		}
		
		/// <summary>
		/// Sets the id, levels, equipment codes and costume codes but no upgrade values; call
		/// SetUpgrade as well to fill those.
		/// </summary>
		public	void	SetData(long _id, int _code, int _level, int _weaponLv, int _equip1, int _equip2, int _equip3, int _equip4, int _equip5,
			int _costume1, int _costume2, int _costume3, int _costume4)
		{
			knightId = _id;
			knightCode = _code;
			knightLevel = _level;
			weaponLevel = _weaponLv;
			equipCode1 = _equip1;
			equipCode2 = _equip2;
			equipCode3 = _equip3;
			equipCode4 = _equip4;
			equipCode5 = _equip5;
			
			costumeCode1 = _costume1;
			costumeCode2 = _costume2;
			costumeCode3 = _costume3;
			costumeCode4 = _costume4;
		}
		/// <summary>
		/// Each upgrade value pairs with the equip code of the same number. AddKnight applies an
		/// upgrade only when it is above 0 and its equip code is nonzero.
		/// </summary>
		public	void	SetUpgrade(int _upgrade1, int _upgrade2, int _upgrade3, int _upgrade4, int _upgrade5)
		{
			equipUpgrade1 = _upgrade1;
			equipUpgrade2 = _upgrade2;
			equipUpgrade3 = _upgrade3;
			equipUpgrade4 = _upgrade4;
			equipUpgrade5 = _upgrade5;
		}

		
		/// <summary>
		/// Every field returns to 0, and an equip code of 0 makes AddKnight leave that slot empty.
		/// </summary>
		public	void	ClearData()
		{
			knightId = 0;	
			knightCode = 0;
			knightLevel = 0;
			weaponLevel = 0;
			equipCode1 = 0;
			equipCode2 = 0;
			equipCode3 = 0;
			equipCode4 = 0;
			equipUpgrade1 = 0;
			equipUpgrade2 = 0;
			equipUpgrade3 = 0;
			equipUpgrade4 = 0;
			equipCode5 = 0;
			equipUpgrade5 = 0;
			costumeCode1 = 0;
			costumeCode2 = 0;
			costumeCode3 = 0;
			costumeCode4 = 0;
		}		
	}
}
