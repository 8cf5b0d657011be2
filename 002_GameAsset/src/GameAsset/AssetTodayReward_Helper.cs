/*
 * Seeds the daily reward table. RegistryDefaultData makes one RegistData call per day, and
 * RegistData builds an AssetTodayReward and passes it to the inherited Add with its ID, code and
 * _index. The 28 rows are registered in day order.
 */
namespace GameAsset
{
	public class AssetTodayReward_Helper : AssetHelper<AssetTodayReward>
	{
		public AssetTodayReward_Helper()
		{
			
		}
		
		public bool RegistData(int ID, int _code, short _index, int _dayCount, short _rewardType, int _rewardCode, int _rewardValue, int _vipValue)
		{
			// _dayCount, the reward fields and _vipValue live only in the instance; Add receives
			// just ID, _code and _index.
			AssetTodayReward _instance = new AssetTodayReward(ID, _code, _index, _dayCount, _rewardType, _rewardCode, _rewardValue, _vipValue);

			return base.Add(ID, _code, _index, _instance);
		}
		
		
		
		/// <summary>
		/// In every row _dayCount equals _index + 1, and the ID ends in the day number. For
		/// example, day 7 is 370000007 at index 6, with type 99, code 650001036, value 1 and VIP 3.
		/// A nonzero _rewardCode appears only with types 20 and 99; the other types carry 0 and put
		/// the amount in _rewardValue. The nonzero _vipValue entries never decrease from row to row
		/// and rise from 1 to 10.
		/// </summary>
		public override void RegistryDefaultData()
		{

			RegistData(370000001, 370000001, (short)0, 1, (short)1, 0, 10000, 0);

			RegistData(370000002, 370000002, (short)1, 2, (short)9, 0, 18, 1);

			RegistData(370000003, 370000003, (short)2, 3, (short)20, 10003102, 2, 0);

			RegistData(370000004, 370000004, (short)3, 4, (short)2, 0, 5, 2);

			RegistData(370000005, 370000005, (short)4, 5, (short)3, 0, 100, 0);

			RegistData(370000006, 370000006, (short)5, 6, (short)9, 0, 20, 0);

			RegistData(370000007, 370000007, (short)6, 7, (short)99, 650001036, 1, 3);

			RegistData(370000008, 370000008, (short)7, 8, (short)1, 0, 25000, 3);

			RegistData(370000009, 370000009, (short)8, 9, (short)9, 0, 20, 0);

			RegistData(370000010, 370000010, (short)9, 10, (short)20, 10003102, 4, 0);

			RegistData(370000011, 370000011, (short)10, 11, (short)2, 0, 6, 4);

			RegistData(370000012, 370000012, (short)11, 12, (short)3, 0, 150, 0);

			RegistData(370000013, 370000013, (short)12, 13, (short)9, 0, 22, 0);

			RegistData(370000014, 370000014, (short)13, 14, (short)99, 650001036, 1, 5);

			RegistData(370000015, 370000015, (short)14, 15, (short)20, 10003103, 2, 5);

			RegistData(370000016, 370000016, (short)15, 16, (short)9, 0, 22, 0);

			RegistData(370000017, 370000017, (short)16, 17, (short)20, 10003102, 6, 0);

			RegistData(370000018, 370000018, (short)17, 18, (short)2, 0, 7, 6);

			RegistData(370000019, 370000019, (short)18, 19, (short)3, 0, 200, 0);

			RegistData(370000020, 370000020, (short)19, 20, (short)9, 0, 24, 7);

			RegistData(370000021, 370000021, (short)20, 21, (short)99, 650001036, 1, 8);

			RegistData(370000022, 370000022, (short)21, 22, (short)20, 10003103, 3, 8);

			RegistData(370000023, 370000023, (short)22, 23, (short)9, 0, 24, 0);

			RegistData(370000024, 370000024, (short)23, 24, (short)20, 10003102, 8, 9);

			RegistData(370000025, 370000025, (short)24, 25, (short)2, 0, 8, 9);

			RegistData(370000026, 370000026, (short)25, 26, (short)3, 0, 250, 0);

			RegistData(370000027, 370000027, (short)26, 27, (short)9, 0, 26, 0);

			RegistData(370000028, 370000028, (short)27, 28, (short)99, 650001036, 2, 10);
			
		}

	}

}
