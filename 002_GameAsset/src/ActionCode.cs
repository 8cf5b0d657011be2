/// <summary>
/// Request codes of the clan war screen; checking a member's user info is the FindUserInfo
/// request.
/// </summary>
public static class ActionCode
{
	public const int ClanWar_CheckUserInfo = defActionType.FindUserInfo;
}
