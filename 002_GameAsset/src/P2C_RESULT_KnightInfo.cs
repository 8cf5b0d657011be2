/// <summary>
/// Request values of the user search (FindUserInfo) as the master screen names them.
/// </summary>
public class P2C_RESULT_KnightInfo
{
	public enum eREQUESTTYPE
	{
		NICKNAME = 2,
	}

	/// <summary>ONLY_BASE asks for the user's base profile without knight data.</summary>
	public enum eKNIGHTDATATYPE
	{
		ONLY_BASE = 0,
	}
}
