/// <summary>
/// Kinds of server message that Recv_ServerMessage shows.
/// </summary>
public enum eServerSendMessageType
{
	TOAST = 1,
	MOVE_STAGE = 2,
	TOAST_GM = 3,
	GET_EQUIP = 4,
	GET_ITEM = 5,
	BESTY_MESSAGE = 6,
}
