namespace TalvoLio
{
	/// <summary>
	/// Filter for a random equipment roll (RewardManager.GetRandomEquipCode): 0 in a field leaves
	/// it free.
	/// </summary>
	public class EquipOptionData
	{
		public int rarity;
		public int minGrade;
		public int maxGrade;
		public int equipType;
		public int jobType;
		public int sexType;
	}
}

/// <summary>
/// One reward that is already decided (type, item code, count), as a reward list entry.
/// </summary>
public class ConfirmedRewardData
{
	public int rewardType;
	public int itemCode;
	public int count;

	public ConfirmedRewardData()
	{
	}

	public ConfirmedRewardData(int _rewardType, int _itemCode, int _count)
	{
		rewardType = _rewardType;
		itemCode = _itemCode;
		count = _count;
	}
}
