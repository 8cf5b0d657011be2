/// <summary>
/// Request codes of the knight and guild handlers (NetKnight, NetGuild), as defActionType numbers
/// them.
/// </summary>
public enum eNetActionType
{
	LoadKnight = defActionType.LoadKnight,
	GameLoginCheck = defActionType.GameLoginCheck,
	UserTaskRequest = defActionType.UserTask,
	GuildUpdate = defActionType.UpdateGuild,
	KnightUpdate = defActionType.UpdateKnight,
}
