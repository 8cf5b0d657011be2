/// <summary>
/// Reward types of the shop's goods and packages (AssetPackageItem._rewardTypeN and the shop's own
/// reward packets), numbered as RewardManager reads reward types: 1 gold, 2 gems, 3 coins,
/// 12 equipment, 20 guild items (supplies).
/// </summary>
public enum eREWARDTYPE
{
	GOLD = 1,
	CASH = 2,
	ACORN = 3,
	EQUIP = 12,
	SUPPLY = 20,
}
