/// <summary>
/// Keys of the user search (FindUserInfo, action 2101) as the shop screen names them.
/// </summary>
public static class eKeyParam
{
	public const string FriendUserId = "friendUserId";
	public const string FriendNickName = "friendNickName";
	public const string RequestType = "RequestType";
	public const string KnightDataType = "KnightDataType";
	public const string ResultCode = "resultCode";
}
