/// <summary>
/// Numbers of the reward packets (CUserRewardPacket) that the roulette sends.
/// </summary>
public static class PacketEnum
{
	/// <summary>
	/// Request types (reqType) of the roulette's grants, numbered past the request types that
	/// RewardManager handles (TalvoLio.eREQ_TYPE), so it only saves and shows them.
	/// </summary>
	public enum RewardReqType
	{
		GOT_REWARD_RESOURCE = 102,
		GOLD_ROULETTE_REWARD = 103,
	}

	/// <summary> Reward types as RewardManager reads them (eAssetType): gems, guild items (materials). </summary>
	public enum RewardType
	{
		CASH = eAssetType.CASH,
		MATERIAL = eAssetType.ETC_ITEM,
	}
}
