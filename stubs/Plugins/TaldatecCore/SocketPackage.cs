// Stand-in for the network library's SocketPackage (TaldatecCore): a message the server pushes over
// the socket. The stand-in server only speaks HTTP, so no socket package ever arrives and the type
// only names what a push callback (NetPushCallback) would get.
public class SocketPackage
{
}
