/*
 * Registers level-up package rows. RegistData builds an AssetLevelupPackage from its nine
 * arguments and passes it to the inherited Add under ID, code and index. RegistryDefaultData
 * supplies twenty-eight built-in rows.
 */
namespace GameAsset {

	public class AssetLevelupPackage_Helper : AssetHelper<AssetLevelupPackage> {

		public AssetLevelupPackage_Helper() {
		}

		public bool RegistData(
			int ID,
			int _code,
			short _index,
			int _innateNumber,
			int _goodsType,
			int _level,
			int _rewardType,
			int _rewardCode,
			int _rewardValue
			) {
			AssetLevelupPackage data = new AssetLevelupPackage(
					ID,
					_code,
					_index,
					_innateNumber,
					_goodsType,
					_level,
					_rewardType,
					_rewardCode,
					_rewardValue
				) ;
			// Returns Add's result unchanged; the default table calls this without reading it.
			return Add( ID, _code, _index, data);
		}

		public override void RegistryDefaultData() {
			// Rows fall into three groups by _innateNumber and _goodsType: 3000002/1, 3000003/2
			// and 3000004/3. _index restarts at 0 in each group, so only ID and code are distinct
			// across the table. Group one covers levels 4 to 40 in steps of 4, group two 45 to 80
			// in steps of 5, and group three 82 to 100 in steps of 2.
			RegistData(1, 730000001, 0, 3000002, 1, 4, 2, 0, 150);
			RegistData(2, 730000002, 1, 3000002, 1, 8, 2, 0, 150);
			RegistData(3, 730000003, 2, 3000002, 1, 12, 2, 0, 150);
			RegistData(4, 730000004, 3, 3000002, 1, 16, 2, 0, 150);
			RegistData(5, 730000005, 4, 3000002, 1, 20, 2, 0, 150);
			RegistData(6, 730000006, 5, 3000002, 1, 24, 2, 0, 150);
			RegistData(7, 730000007, 6, 3000002, 1, 28, 2, 0, 150);
			RegistData(8, 730000008, 7, 3000002, 1, 32, 2, 0, 150);
			RegistData(9, 730000009, 8, 3000002, 1, 36, 2, 0, 150);
			// The last row of each group doubles that group's reward value: 150 to 300 here, 320
			// to 640 at ID 18, and 500 to 1000 at ID 28.
			RegistData(10, 730000010, 9, 3000002, 1, 40, 2, 0, 300);
			RegistData(11, 730000011, 0, 3000003, 2, 45, 2, 0, 320);
			RegistData(12, 730000012, 1, 3000003, 2, 50, 2, 0, 320);
			RegistData(13, 730000013, 2, 3000003, 2, 55, 2, 0, 320);
			RegistData(14, 730000014, 3, 3000003, 2, 60, 2, 0, 320);
			RegistData(15, 730000015, 4, 3000003, 2, 65, 2, 0, 320);
			RegistData(16, 730000016, 5, 3000003, 2, 70, 2, 0, 320);
			RegistData(17, 730000017, 6, 3000003, 2, 75, 2, 0, 320);
			RegistData(18, 730000018, 7, 3000003, 2, 80, 2, 0, 640);
			RegistData(19, 730000019, 0, 3000004, 3, 82, 2, 0, 500);
			RegistData(20, 730000020, 1, 3000004, 3, 84, 2, 0, 500);
			RegistData(21, 730000021, 2, 3000004, 3, 86, 2, 0, 500);
			RegistData(22, 730000022, 3, 3000004, 3, 88, 2, 0, 500);
			RegistData(23, 730000023, 4, 3000004, 3, 90, 2, 0, 500);
			RegistData(24, 730000024, 5, 3000004, 3, 92, 2, 0, 500);
			RegistData(25, 730000025, 6, 3000004, 3, 94, 2, 0, 500);
			RegistData(26, 730000026, 7, 3000004, 3, 96, 2, 0, 500);
			RegistData(27, 730000027, 8, 3000004, 3, 98, 2, 0, 500);
			RegistData(28, 730000028, 9, 3000004, 3, 100, 2, 0, 1000);
		}
	}
}
