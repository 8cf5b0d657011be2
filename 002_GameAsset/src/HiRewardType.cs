/// <summary>
/// Reward requests that UnityAdsManager sends (CUserRewardPacket.reqType): a watched ad's reward,
/// which RewardManager reads as TalvoLio.eREQ_TYPE.REQ_ADS_GEM (paramStr 1 gems, 2 bread).
/// </summary>
public enum HiRewardType
{
	AdsReward = TalvoLio.eREQ_TYPE.REQ_ADS_GEM,
}
