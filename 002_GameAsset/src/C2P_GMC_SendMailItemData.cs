/// <summary>
/// The master (GM) screen's mail of a reward to a user (UserManager.GMC_SendMailItem).
/// </summary>
public class C2P_GMC_SendMailItemData
{
	/// <summary>
	/// Kinds of reward the mail carries, numbered as RewardManager reads reward types (eAssetType):
	/// a resource (gold; code 0), an equipment piece, a guild item and a random equipment draw.
	/// Only the last three need an item code.
	/// </summary>
	public enum eRewardType
	{
		Resource = eAssetType.GOLD,
		Item = eAssetType.EQUIP_ITEM,
		Etc = eAssetType.ETC_ITEM,
		Titem = eAssetType.GACHA_EQUIP,
	}
}
