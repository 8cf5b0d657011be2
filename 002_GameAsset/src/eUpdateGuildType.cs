/// <summary>
/// ReqType of the guild update (Send_UpdateGuild): the present screen asks with 3 for the relay
/// data, the level-up shop with 4 for the equipment level-up offers.
/// </summary>
public enum eUpdateGuildType
{
	ChangeAssetValue = 1,
	RelayData = 3,
	EquipLevelupData = 4,
}
