/// <summary>
/// Request types (CUserRewardPacket.reqType) of the equipment requests InvenEquip sends through
/// RewardManager; numbered apart from TalvoLio.eREQ_TYPE and the request numbers the screens write
/// as literals.
/// </summary>
public enum ePacketType
{
	REQ_TRANSCEND_EQUIP = 80,
	REQ_COMPOSE_EQUIP = 81,
	REQ_UPGRADE_EQUIP = 82,
	REQ_DISSOLVE_EQUIP = 83,
	REQ_EXTRACT_EQUIP = 84,
	REQ_UPDATE_GUILD = 85,
	REQ_SELL_EQUIP = 86,
	REQ_SELL_ALL_EQUIP = 87,
	REQ_DISSOLVE_ALL_EQUIP = 88,
}
