/// <summary>
/// Request codes that the screens pass to GameAction.Send as they are. Both look a user up by id
/// or nickname, which is the one FindUserInfo request.
/// </summary>
public static class Protocol
{
	public const int GUILD_MEMBER_REQ = defActionType.FindUserInfo;
	public const int KnightInfoRequest = defActionType.FindUserInfo;
}
