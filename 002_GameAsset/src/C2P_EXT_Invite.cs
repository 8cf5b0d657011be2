/// <summary>
/// Result codes of the user search (FindUserInfo) as the master screen reads them.
/// </summary>
public class C2P_EXT_Invite
{
	public enum eRESULT
	{
		P_OK = 0,
	}
}
