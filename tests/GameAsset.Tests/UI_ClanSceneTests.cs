/*
 * Opens the Clan scene for a player with fresh data and checks that its VIP button opens the guild
 * reward window on its VIP page, with the Level page hidden.
 */
using TalvoLio;
using UnityEngine;
using Xunit;

public class UI_ClanSceneTests
{
	[Fact]
	public void TheClanSceneOpensTheGuildRewardWindowOnItsVipPage()
	{
		// A player on a new device, with saved data of its own.
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens2-" + System.Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		EngineHost.LoadFirstScene("Clan");
		// A second of running comes before the ui-tagged object is looked up, so the scene is in
		// place by then.
		EngineHost.Run(1f);
		UI_ClanScene clan = GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>();

		clan.UIOn_Vip();

		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.GuildlReward));
		Transform pages = UI_Control.Instance.GetUIObj(eGUISetID.GuildlReward).Find("pages");
		Assert.True(pages.Find("VIP").gameObject.activeSelf);
		Assert.False(pages.Find("Level").gameObject.activeSelf);
	}
}
