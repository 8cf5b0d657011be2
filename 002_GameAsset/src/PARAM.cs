/// <summary>
/// Keys of the user search (FindUserInfo, action 2101): the request values and the reply fields.
/// </summary>
public static class PARAM
{
	public const string FRIEND_USER_ID = "friendUserId";
	public const string FRIEND_USER_NICK = "friendNickName";
	public const string REQUEST_TYPE = "RequestType";
	public const string KNIGHT_DATA_TYPE = "KnightDataType";

	public const string RESULT_CODE = "resultCode";
	public const string TO_ID_USER_ID = "UserId";
	public const string USER_NICK_NAME = "NickName";
	public const string GUILD_LEVEL = "GuildLevel";
	public const string CLAN_NAME = "ClanName";
	public const string PVP_POINT = "PvpPoint";
	/// <summary>Milliseconds since 1970 (NetTimeUtil).</summary>
	public const string LOGIN_TIME = "LoginDate";
	public const string KNIGHT_JOB_TYPE = "KnightJobType";
	public const string KNIGHT_LEVEL = "KnightLevel";
	public const string VIP_POINT = "VipPoint";
}
