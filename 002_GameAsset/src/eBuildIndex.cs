/// <summary>
/// The clan buildings in build-index order (UI_ClanScene.SetBuildIcon: waiter, bird, hall, board,
/// treasure); ButtonCallBack_ActionButton casts a ButtonHelper index to it.
/// </summary>
public enum eBuildIndex
{
	DailyReward = 0,
	AutoRaid = 1,
	ClanRaid = 2,
	Clan = 3,
	ClanTreasure = 4,
}
