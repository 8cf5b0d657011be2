/// <summary>
/// The pages of the guild reward window (UI_GuildLevelReward.RefreshTabs): the guild level rewards
/// and the VIP page that UI_ClanScene.UIOn_Vip opens.
/// </summary>
public enum GuildRewardTabType
{
	Level = 0,
	VIP = 1,
}
