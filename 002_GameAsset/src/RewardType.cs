/// <summary>
/// Request types (reqType) of the reward packets the recommender screen sends, numbered past
/// the request types that RewardManager handles (TalvoLio.eREQ_TYPE).
/// </summary>
public enum RewardType
{
	recommend = 104,
}
