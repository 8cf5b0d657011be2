namespace GameAsset
{
	/// <summary>
	/// Sizes of the saved lists that follow the asset tables.
	/// </summary>
	public static class AssetConstDefine
	{
		/// <summary>
		/// Length of the guild's saved parameter list; it holds slot eGuildParamType.GOLD_ROULETTE
		/// (18) and the lower slots the code uses.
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
