/// <summary>
/// RequestType of the user search (FindUserInfo): 1 looks the user up by id, 2 by nickname.
/// </summary>
public enum eSearchType
{
	ID = 1,
	NAME = 2,
}
