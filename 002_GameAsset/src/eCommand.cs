/// <summary>
/// Request codes of the login, search and item handlers (NetLogin, NetGameItem, NetEquipItem); each
/// is the defActionType code that the server reads for that request.
/// </summary>
public enum eCommand
{
	REQ_ACCOUNT_COUNT = defActionType.MyAccountCount,
	REQ_ACCOUNT_REGIST_AUTH = defActionType.RegistAuth,
	REQ_ACCOUNT_QUICK_AUTH = defActionType.QuickLoginAuth,
	REQ_GAME_LOGIN = defActionType.GameLoginAuth,
	REQ_ACCOUNT_LINK = defActionType.AccountLink,
	REQ_FRIEND_SEARCH = defActionType.FindUserInfo,
	UPDATE_GAME_ITEM = defActionType.UpdateGameItem,
	UPDATE_EQUIP_ITEM = defActionType.UpdateEquip,
}
