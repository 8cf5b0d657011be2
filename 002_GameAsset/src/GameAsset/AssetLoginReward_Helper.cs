namespace GameAsset
{
	/// <summary>
	/// Attendance table of the daily check screen: one row per day, _index is the day minus one
	/// and the screen shows seven rows per weekly tab.
	/// </summary>
	public class AssetLoginReward_Helper : AssetHelper<AssetLoginReward>
	{
		public AssetLoginReward_Helper()
		{
		}

		public bool RegistData(int ID, int _code, short _index, int _dayCount, short _rewardType, int _rewardCode, int _rewardValue, int _vipValue)
		{
			AssetLoginReward _instance = new AssetLoginReward(ID, _code, _index, _dayCount, _rewardType, _rewardCode, _rewardValue, _vipValue);

			return base.Add(ID, _code, _index, _instance);
		}

		/// <summary>
		/// One week. Order is ID, code, index, day, type, rewardCode, value, vip; types 1 (gold),
		/// 2 (gems), 3 (medals) and 9 (bread) carry no reward code, 20 names an item and 99 a gacha
		/// box. The seventh day is the big reward of the week.
		/// </summary>
		public override void RegistryDefaultData()
		{
			RegistData(370000101, 370000101, (short)0, 1, (short)1, 0, 10000, 0);
			RegistData(370000102, 370000102, (short)1, 2, (short)9, 0, 18, 0);
			RegistData(370000103, 370000103, (short)2, 3, (short)20, 10003102, 2, 0);
			RegistData(370000104, 370000104, (short)3, 4, (short)2, 0, 5, 0);
			RegistData(370000105, 370000105, (short)4, 5, (short)3, 0, 100, 0);
			RegistData(370000106, 370000106, (short)5, 6, (short)9, 0, 20, 0);
			RegistData(370000107, 370000107, (short)6, 7, (short)99, 650001036, 1, 0);
		}
	}
}
