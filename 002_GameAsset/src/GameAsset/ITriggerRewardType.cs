namespace GameAsset
{
	/// <summary>
	/// What a delivery item pays when it is handed in (AssetDeliveryItem._rewardType).
	/// </summary>
	public enum ITriggerRewardType
	{
		ITRT_EXP = 1,
		ITRT_ITEM = 2,
	}
}
