/// <summary>
/// Kinds of server notice that Recv_ServerNotify dispatches.
/// </summary>
public enum eServerNotifyType
{
	Login = 1,
	Chat = 2,
	BadUser = 3,
	IpBlock = 4,
	Duplication = 5,
}
