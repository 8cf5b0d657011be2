/// <summary>
/// Reward types by which the item detail popup names a shared item (RewardManager.GetName):
/// an equipment piece (12).
/// </summary>
public enum eAssetParameter
{
	Equip = 12,
}
