/// <summary>
/// One row of a player ranking (PvP, PvP league, defence) as the server sends it (Action2012,
/// Action2022, Action2013) and the ranking screen shows it.
/// </summary>
public class Packet_RankData
{
	public int UserId;
	public int PvpPoint;
	public int GuildLevel;
	public string Nickname;
	public int BestJobType;
	public int BestKnightLevel;
	public int KnightCount;
	public string ClanName;
}
