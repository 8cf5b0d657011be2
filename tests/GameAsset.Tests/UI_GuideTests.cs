/*
 * Loads the set_leagueGuide4 prefab and checks that UI_Guide.SetType shows one row per rank of the
 * chosen table and hides the rest. Type 1 shows ten rows, from rank 1 at 200 souls down to a last
 * "-" row at 3, and type 0 shows six.
 */
using UnityEngine;
using Xunit;

public class UI_GuideTests
{
	[Fact]
	public void ClanBossGuideListsEachRankWithItsSouls()
	{
		EngineHost.Reset();
		Host.SceneTable.Register();
		GameObject uiRoot = new GameObject("UI Root");
		Transform setUI = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_leagueGuide4");
		UI_Guide guide = setUI.GetComponent<UI_Guide>();

		guide.SetType(1);

		Transform content = setUI.GetChild(0);
		int shown = 0;
		// Rows are counted by activeSelf, since unused rows stay in the prefab, hidden.
		for (int i = 0; i < content.childCount; i++)
			if (content.GetChild(i).gameObject.activeSelf) shown++;
		Assert.Equal(10, shown);
		Transform first = content.GetChild(0);
		Assert.Equal("1", first.GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal("x 200", first.GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal("icon_soul", first.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName);
		Transform last = content.GetChild(9);
		Assert.Equal("-", last.GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal("x 3", last.GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal("clanRaid_reward_title1", setUI.Find("txt_title").GetComponent<UILabel>().text);

		// A shorter table hides the rows it does not use.
		guide.SetType(0);
		shown = 0;
		for (int i = 0; i < content.childCount; i++)
			if (content.GetChild(i).gameObject.activeSelf) shown++;
		Assert.Equal(6, shown);
		Assert.Equal("x 50", content.GetChild(0).GetChild(1).GetComponent<UILabel>().text);
	}
}
