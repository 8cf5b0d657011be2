/*
 * Builds an equipment asset from individual field values and passes it to the generic AssetHelper
 * store, keyed by ID, code and index.
 */
namespace GameAsset
{
	public partial class AssetEquipData_Helper : AssetHelper<AssetEquipData>
	{
		public AssetEquipData_Helper()
		{
		}

		public bool RegistData(int ID, int _code, int _index, int _subindex, short _uniqueID, short _type, short _grade, int _setType, short _sexType, int _jobType, int _jobLevel, int _magicStone, int _sellGold, int _buyCash, int _abilCode1, int _abilCode2, int _abilCode3, int _abilCode5, int _abilCode4, int _abilExCode1, int _abilExCode2, string _resName, int _startItem, int _rarity, int _eventType)
		{
			// Each argument goes to the AssetEquipData constructor unchanged and in the order
			// received; nothing is validated here.
			AssetEquipData asset = new AssetEquipData(ID, _code, _index, _subindex, _uniqueID, _type, _grade, _setType, _sexType, _jobType, _jobLevel, _magicStone, _sellGold, _buyCash, _abilCode1, _abilCode2, _abilCode3, _abilCode5, _abilCode4, _abilExCode1, _abilExCode2, _resName, _startItem, _rarity, _eventType);
			// The returned flag is whatever the base Add reports for this key.
			return base.Add(ID, _code, _index, asset);
		}

	}
}
