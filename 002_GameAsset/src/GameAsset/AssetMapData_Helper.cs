namespace GameAsset
{
	/// <summary>
	/// Map table. Each map's _index is also the number of its scene resource ("Map/map" + index)
	/// and _sky the number of its sky texture ("Map/sky" + sky).
	/// </summary>
	public class AssetMapData_Helper : AssetHelper<AssetMapData>
	{
		public AssetMapData_Helper()
		{
		}

		public bool RegistData(int ID, int _code, short _index, int _mapType, int _grade, short _ambient, short _sky, short _skyEf, int _fogColor, int _signPost, string _resName, int _monCode1, int _monCode2, int _bossCode, int _flycode)
		{
			AssetMapData data = new AssetMapData(ID, _code, _index, _mapType, _grade, _ambient, _sky, _skyEf, _fogColor, _signPost, _resName, _monCode1, _monCode2, _bossCode, _flycode);
			return base.Add(ID, _code, _index, data);
		}

		/// <summary>
		/// The 25 maps (MAX.MAPITEM); the log-in screen shows two of index 0 to 24 at random.
		/// Order is ID, code, index, map type, grade, ambient, sky, sky effect, fog colour, sign
		/// post, name, the two monsters, the boss and the flying unit (0: none).
		/// </summary>
		public override void RegistryDefaultData()
		{
			RegistData(100000001, 100000001, 0, 1, 1, 0, 1, 0, 0, 0, "map0", 200000001, 200000002, 200000003, 0);
			RegistData(100000002, 100000002, 1, 1, 1, 0, 2, 0, 0, 0, "map1", 200000001, 200000002, 200000003, 0);
			RegistData(100000003, 100000003, 2, 1, 1, 0, 3, 0, 0, 0, "map2", 200000001, 200000002, 200000003, 0);
			RegistData(100000004, 100000004, 3, 1, 1, 0, 4, 0, 0, 0, "map3", 200000001, 200000002, 200000003, 0);
			RegistData(100000005, 100000005, 4, 1, 1, 0, 5, 0, 0, 0, "map4", 200000001, 200000002, 200000003, 0);
			RegistData(100000006, 100000006, 5, 1, 1, 0, 1, 0, 0, 0, "map5", 200000001, 200000002, 200000003, 0);
			RegistData(100000007, 100000007, 6, 1, 1, 0, 2, 0, 0, 0, "map6", 200000001, 200000002, 200000003, 0);
			RegistData(100000008, 100000008, 7, 1, 1, 0, 3, 0, 0, 0, "map7", 200000001, 200000002, 200000003, 0);
			RegistData(100000009, 100000009, 8, 1, 1, 0, 4, 0, 0, 0, "map8", 200000001, 200000002, 200000003, 0);
			RegistData(100000010, 100000010, 9, 1, 1, 0, 5, 0, 0, 0, "map9", 200000001, 200000002, 200000003, 0);
			RegistData(100000011, 100000011, 10, 1, 1, 0, 1, 0, 0, 0, "map10", 200000001, 200000002, 200000003, 0);
			RegistData(100000012, 100000012, 11, 1, 1, 0, 2, 0, 0, 0, "map11", 200000001, 200000002, 200000003, 0);
			RegistData(100000013, 100000013, 12, 1, 1, 0, 3, 0, 0, 0, "map12", 200000001, 200000002, 200000003, 0);
			RegistData(100000014, 100000014, 13, 1, 1, 0, 4, 0, 0, 0, "map13", 200000001, 200000002, 200000003, 0);
			RegistData(100000015, 100000015, 14, 1, 1, 0, 5, 0, 0, 0, "map14", 200000001, 200000002, 200000003, 0);
			RegistData(100000016, 100000016, 15, 1, 1, 0, 1, 0, 0, 0, "map15", 200000001, 200000002, 200000003, 0);
			RegistData(100000017, 100000017, 16, 1, 1, 0, 2, 0, 0, 0, "map16", 200000001, 200000002, 200000003, 0);
			RegistData(100000018, 100000018, 17, 1, 1, 0, 3, 0, 0, 0, "map17", 200000001, 200000002, 200000003, 0);
			RegistData(100000019, 100000019, 18, 1, 1, 0, 4, 0, 0, 0, "map18", 200000001, 200000002, 200000003, 0);
			RegistData(100000020, 100000020, 19, 1, 1, 0, 5, 0, 0, 0, "map19", 200000001, 200000002, 200000003, 0);
			RegistData(100000021, 100000021, 20, 1, 1, 0, 1, 0, 0, 0, "map20", 200000001, 200000002, 200000003, 0);
			RegistData(100000022, 100000022, 21, 1, 1, 0, 2, 0, 0, 0, "map21", 200000001, 200000002, 200000003, 0);
			RegistData(100000023, 100000023, 22, 1, 1, 0, 3, 0, 0, 0, "map22", 200000001, 200000002, 200000003, 0);
			RegistData(100000024, 100000024, 23, 1, 1, 0, 4, 0, 0, 0, "map23", 200000001, 200000002, 200000003, 0);
			RegistData(100000025, 100000025, 24, 1, 1, 0, 5, 0, 0, 0, "map24", 200000001, 200000002, 200000003, 0);
		}
	}
}
