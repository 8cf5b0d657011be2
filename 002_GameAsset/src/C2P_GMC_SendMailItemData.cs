/// <summary>
/// The master (GM) screen's mail of a reward to a user (UserManager.GMC_SendMailItem).
/// </summary>
public class C2P_GMC_SendMailItemData
{
	/// <summary>
	/// Kinds of reward the mail carries, numbered as RewardManager reads reward types: a resource
	/// (1, gold; code 0), an equipment piece (12), a guild item (20) and a random equipment draw
	/// (99). Only the last three need an item code.
	/// </summary>
	public enum eRewardType
	{
		Resource = 1,
		Item = 12,
		Etc = 20,
		Titem = 99,
	}
}
