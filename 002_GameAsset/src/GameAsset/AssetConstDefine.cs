namespace GameAsset
{
	/// <summary>
	/// Limits of the saved user data that go with the asset tables.
	/// </summary>
	public static class AssetConstDefine
	{
		/// <summary>
		/// Length of the guild's saved parameter list; the highest slot the code uses is
		/// eGuildParamType.GOLD_ROULETTE (19).
		/// </summary>
		public enum SaveGuildParamIndex
		{
			MAX = 20,
		}

		/// <summary>
		/// Highest chapter number of the main stages, the same as MAX.CHAPTER_MAX.
		/// </summary>
		public enum MainStageConst
		{
			MAX_CHAPTER_COUNT = 52,
		}
	}
}
