/// <summary>
/// Codes of the requests that carry a packet (see DataSerializer) instead of named values.
/// </summary>
public static class PACKET
{
	public static class ID
	{
		public const int USER_REWARD_REQ = defActionType.UserReward;
	}
}
