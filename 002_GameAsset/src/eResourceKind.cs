/// <summary>
/// Kinds of what the gacha shop hands out, numbered as RewardManager's reward types (eAssetType):
/// a drawn equipment piece.
/// </summary>
public enum eResourceKind
{
	PART = eAssetType.EQUIP_ITEM,
}
