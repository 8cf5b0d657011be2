/// <summary>
/// RequestType of the user search (FindUserInfo) from the shop screen: REQ_NAME looks the user up
/// by nickname.
/// </summary>
public enum eFRIENDREQUEST
{
	REQ_NAME = 2,
}
