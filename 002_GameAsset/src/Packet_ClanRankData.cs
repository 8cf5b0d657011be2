/// <summary>
/// One row of the clan ranking as the server sends it (Action2023) and the ranking screen shows it.
/// </summary>
public class Packet_ClanRankData
{
	public string ClanName;
	public int ClanPoint;
	public int UserCount;
	public int FlagIndex;
	public int PvpPoint;
}
