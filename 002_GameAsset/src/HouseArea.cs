/// <summary>
/// The areas of the house (clan) scene the camera can be in; UI_ClanScene.SetArea gets one from
/// Camera_Main_Clan.GetTargetAreaIndex.
/// </summary>
public enum HouseArea
{
	Hall = 0,
	Common,
	Exterior,
}
