namespace GameAsset
{
	public static class EnumData
	{
		/// <summary>
		/// Map type of the daily dungeon stages in the stage table, beside MAP_TYPE's main (1) and
		/// weekly (2) stages.
		/// </summary>
		public enum MapType
		{
			DAILY_DUNGEON = 3,
		}
	}
}
