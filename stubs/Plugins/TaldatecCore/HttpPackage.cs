// Stand-in for the network library's HttpPackage (TaldatecCore): one HTTP exchange of an action,
// handed back to the frame loop when the reply (or the transport error) has arrived.
public class HttpPackage
{
	public GameAction Action;
	/// <summary>The reply body; null when the request never got an answer.</summary>
	public byte[] Bytes;
	/// <summary>The transport error; null when the server answered.</summary>
	public string Error;
	public NetWriter.ResponseContentType ContentType;
}
