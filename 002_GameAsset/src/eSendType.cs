/// <summary>
/// Request codes of the shop screen; finding a friend by nickname is the FindUserInfo request.
/// </summary>
public static class eSendType
{
	public const int FRIEND_DATA = defActionType.FindUserInfo;
}
