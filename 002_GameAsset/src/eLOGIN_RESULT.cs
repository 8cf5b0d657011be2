/// <summary>
/// Result codes of the account server's sign-in replies.
/// </summary>
public enum eLOGIN_RESULT
{
	/// <summary>No account has the given id or token.</summary>
	FAIL_EMPTY_ID = 1,
}
