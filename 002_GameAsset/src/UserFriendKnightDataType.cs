/// <summary>
/// KnightDataType of the user search (FindUserInfo): ProfilePreview asks for the base profile only.
/// </summary>
public enum UserFriendKnightDataType
{
	ProfilePreview = 0,
}
