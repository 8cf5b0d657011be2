/// <summary>
/// Reward types by which the item detail popup names a shared item (RewardManager.GetName, eAssetType):
/// an equipment piece.
/// </summary>
public enum eAssetParameter
{
	Equip = eAssetType.EQUIP_ITEM,
}
