/// <summary>
/// What Cha_Control's revive asks of the reward request: a plain grant (no state of its own to
/// report back) whose one line takes cash away.
/// </summary>
public static class eItemKind
{
	public const int FREE_REWARD_REQ = TalvoLio.eREQ_TYPE.REQ_NONE;
	public const int Cash = (int)TalvoLio.eRewardType.CASH;
}
