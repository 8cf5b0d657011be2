/// <summary>
/// How an account signs in on the account server; 3 and 4 are the member and guest account counts
/// that ReqAccountCount asks for.
/// </summary>
public enum eLoginType
{
	/// <summary>With the account id and password the user typed.</summary>
	DIRECT = 1,
}
