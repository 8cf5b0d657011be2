// Stand-in for the network library's PackageHead (TaldatecCore): the head that starts every reply.
public class PackageHead
{
	/// <summary>0 when the server carried out the action; anything else is a failure.</summary>
	public int StatusCode;
	public string Description;
	public int ActionId;
	public int MsgId;
	/// <summary>The user the server knows this session as; 0 when it knows none.</summary>
	public int UserId;
	public string SessionId;

	public bool Success
	{
		get { return StatusCode == 0; }
	}
}
