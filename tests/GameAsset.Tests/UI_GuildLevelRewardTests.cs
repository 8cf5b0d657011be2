/*
 * Loads the set_guild prefab, opens it as UI_Control would by sending OnStartGuildUI, and checks
 * that the Level page shows one row per GuildReward entry.
 */
using UnityEngine;
using Xunit;

public class UI_GuildLevelRewardTests
{
	[Fact]
	public void OpensOnTheLevelPageListingEachGuildLevel()
	{
		EngineHost.Reset();
		Host.SceneTable.Register();
		GameObject uiRoot = new GameObject("UI Root");
		Transform setGuild = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_guild");

		// UI_Control opens it with its on-function.
		setGuild.SendMessage("OnStartGuildUI");

		Transform pages = setGuild.Find("pages");
		Transform grid = pages.Find("Level/grid");
		Assert.True(pages.Find("Level").gameObject.activeSelf);
		Assert.False(pages.Find("VIP").gameObject.activeSelf);
		Assert.Equal(GameAsset.AssetManager.Instance.GuildReward.GetCount(), grid.childCount);
		// The fifth row, index 4, must read level 5, 5000 gold and 10 gems.
		Assert.Equal("5", grid.GetChild(4).Find("num_level").GetComponent<UILabel>().text);
		Assert.Equal("5000", grid.GetChild(4).Find("num_gold").GetComponent<UILabel>().text);
		Assert.Equal("10", grid.GetChild(4).Find("num_gem").GetComponent<UILabel>().text);
	}
}
