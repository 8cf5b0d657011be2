/// <summary>
/// RequestType of the user search (FindUserInfo) from the recommender screen: Invite looks the
/// recommender up by nickname.
/// </summary>
public enum GuildMemberRequestType
{
	Invite = 2,
}
