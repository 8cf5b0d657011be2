/// <summary>
/// Enums shared by the saved guild (user) data.
/// </summary>
public static class GameDefine
{
	/// <summary> User options, one bit each in GuildData.optionData (so at most 64). </summary>
	public enum UserOptionType
	{
		MAX_OPTION = 64,
	}

	/// <summary> Guild params read by index through GuildManager.GetParam. Index 17 is the
	/// retry count (RewardManager), so the PvP wait follows it. </summary>
	public enum EParam
	{
		PVP_WAIT = 18,
	}

	/// <summary> Clan treasure boxes; the number names the box's sprite ("clanbox" + type). </summary>
	public enum BoxType
	{
		BRONZE_BOX = 1,
		SILVER_BOX = 2,
		GOLD_BOX = 3,
	}
}
