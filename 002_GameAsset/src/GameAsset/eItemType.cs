namespace GameAsset
{
	/// <summary>
	/// Item kinds as the item table's _type column and the shops' reward types use them:
	/// ITEM_TYPE_MATERIAL is the star (type 14) that the material roulette takes, QUEST and EVENT
	/// the loot kinds the material shop buys back (12 the items to sell, 13 the dungeon junk),
	/// CHAOS_GOODS the reward type of a gacha box (99), Equipment the equipment inventory.
	/// </summary>
	public enum eItemType
	{
		Equipment = 0,
		QUEST = 12,
		EVENT = 13,
		ITEM_TYPE_MATERIAL = 14,
		CHAOS_GOODS = 99,
	}
}
