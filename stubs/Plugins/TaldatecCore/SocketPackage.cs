// Stand-in for the network library's SocketPackage (TaldatecCore): a message the server pushes over
// the socket. The stand-in server only speaks HTTP, so no socket package ever arrives.
public class SocketPackage
{
	public PackageHead Head;
	public NetReader Reader;
}
