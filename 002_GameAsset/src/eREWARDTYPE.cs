/// <summary>
/// Reward types of the shop's goods and packages (AssetPackageItem._rewardTypeN and the shop's own
/// reward packets), numbered as RewardManager reads reward types (eAssetType).
/// </summary>
public enum eREWARDTYPE
{
	GOLD = eAssetType.GOLD,
	CASH = eAssetType.CASH,
	ACORN = eAssetType.COIN,
	EQUIP = eAssetType.EQUIP_ITEM,
	SUPPLY = eAssetType.ETC_ITEM,
}
