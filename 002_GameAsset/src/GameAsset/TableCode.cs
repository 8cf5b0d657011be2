namespace GameAsset
{
	public static class TableCode
	{
		/// <summary>
		/// Reward types as the reward tables write them in their _rewardType columns (1 gold, 2
		/// gems, 3 medals, 9 bread, 20 items, 99 gacha boxes); cash is the gems.
		/// </summary>
		public static class eRewardEventTypes
		{
			public const int cash = 2;
		}
	}
}
