/// <summary>
/// Indexes of the guild's params (GuildManager.GetParam/SetParam) that are named by the user info
/// they hold. The other indexes in use: 3 PvP wins, 10 friend code, 12 user id, 15 and 16 the daily
/// present, 17 retry count, 18 PvP wait, 19 gold roulette.
/// </summary>
public static class eUserInfoType
{
	// The building's industry points that the house refills.
	public const int industry_point = 20;
}
