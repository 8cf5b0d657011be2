/// <summary>
/// GameManager: request headers of rewards the server hands out (needs eREQ_TYPE).
/// </summary>
public partial class GameManager
{
	public enum eServerRecvHeader
	{
		// Refill of the clan raid's entry count, handled by RewardManager as its raid reset.
		RAID_BOSS_RECHARGE = TalvoLio.eREQ_TYPE.REQ_RAID_RESET_UPDATE,
	}
}
