namespace GameAsset
{
	/// <summary>
	/// Monster table. _index is the number of the monster's portrait ("enemy" + index) and
	/// _resName its model ("Enemy/" + name).
	/// </summary>
	public class AssetMonData_Helper : AssetHelper<AssetMonData>
	{
		public AssetMonData_Helper()
		{
		}

		public bool RegistData(int ID, int _code, short _index, int _monType, short _atkRange, int _hp, short _atk, short _def, short _size, short _attribute_melee, short _attribute_gun, short _attribute_range, short _attribute_magic, short _bulletKind, int _bulletLevel, short _bulletIndex, string _resName, int _bulletIndex_extra, int _bulletKind_extra)
		{
			AssetMonData data = new AssetMonData(ID, _code, _index, _monType, _atkRange, _hp, _atk, _def, _size, _attribute_melee, _attribute_gun, _attribute_range, _attribute_magic, _bulletKind, _bulletLevel, _bulletIndex, _resName, _bulletIndex_extra, _bulletKind_extra);
			return base.Add(ID, _code, _index, data);
		}

		/// <summary>
		/// A melee monster, a shooting monster and the boss, the monsters every map sends. Order
		/// is ID, code, index, type, attack range, hp, attack, defence, size, the four attack
		/// attributes (melee, gun, range, magic), bullet kind, bullet level, bullet index, model,
		/// extra bullet index and kind.
		/// </summary>
		public override void RegistryDefaultData()
		{
			RegistData(200000001, 200000001, 1, 1, 2, 100, 10, 0, 1, 100, 0, 0, 0, 0, 1, 0, "enemy1", 0, 0);
			RegistData(200000002, 200000002, 2, 2, 10, 80, 12, 0, 1, 0, 100, 0, 0, 1, 1, 1, "enemy2", 0, 0);
			RegistData(200000003, 200000003, 3, 3, 5, 2000, 30, 5, 3, 100, 0, 0, 100, 2, 1, 2, "boss1", 0, 0);
		}
	}
}
