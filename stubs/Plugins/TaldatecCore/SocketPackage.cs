// Stand-in for the network library's SocketPackage (TaldatecCore): a message the server pushes over
// its socket (a notice, a chat line). The stand-in server speaks HTTP only, so its pushes come with
// the replies to the user's requests; Net hands each to its push callback.
public class SocketPackage
{
	public int ActionId;
	/// <summary>The push's body, read by the DecodePackage of the action of that id.</summary>
	public NetReader Reader;
}
