/*
 * Loads the set_leagueGuide prefab and runs a frame. It then checks the rank reward labels and the
 * ten league tier rows, with their score ranges, badge sprites and rewards.
 */
using UnityEngine;
using Xunit;

public class UI_LeagueGuideTests
{
	[Fact]
	public void ShowsTheRankRewardsAndTenLeagueTiers()
	{
		EngineHost.Reset();
		Host.SceneTable.Register();
		GameObject uiRoot = new GameObject("UI Root");
		Transform setUI = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_leagueGuide");
		EngineHost.Step();

		// The server has set no reward rate, so the rewards are the base ones.
		Transform top = setUI.GetChild(1);
		Assert.Equal("150", top.Find("img_rank1/txt_reward").GetComponent<UILabel>().text);
		Assert.Equal("30", top.Find("txt_Rank6/img_gem/txt_reward30").GetComponent<UILabel>().text);

		Transform tiers = setUI.GetChild(0);
		Assert.Equal(10, tiers.childCount);
		Transform fourth = tiers.GetChild(3);
		// A tier label is the lower bound, some spaces, a line break and " - " with the upper
		// bound. The last tier, index 9, has no upper bound and reads "1800 +".
		Assert.Equal("600      \n - 800", fourth.GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal("icon_badge2_4", fourth.GetChild(1).GetComponent<UISprite>().spriteName);
		Assert.Equal("20", fourth.GetChild(5).GetComponent<UILabel>().text);
		Assert.Equal("1800 +", tiers.GetChild(9).GetChild(0).GetComponent<UILabel>().text);
	}
}
