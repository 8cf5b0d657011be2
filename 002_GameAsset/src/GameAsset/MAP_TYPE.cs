namespace GameAsset
{
	/// <summary>
	/// Map types of the stage table (AssetStageData._mapType) that the score keeping tells
	/// apart: the main stages and the weekly stages; and the defence stage, which the defence screen starts.
	/// </summary>
	public enum MAP_TYPE
	{
		NORMAL = 1,
		WEEKLY = 2,
		DEFENCE = 6,
	}
}
