using System;
using System.IO;
using GameServer;
using PrinoNia;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The clan scene's screens as the clan scene opens them (UI_ClanScene.UIOn_...), answered by the
/// stand-in server, started here on the port that the settings in Resources/Script point at.
/// </summary>
public class ClanScreensTests : IDisposable
{
	const int Port = 8765;

	readonly StandInServer server = new StandInServer(Port);

	// A new device: saved data of its own, the host's table, the server the login screen picks.
	public ClanScreensTests()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "clanscreens-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		server.Start();
		GameManager.Instance.SetServer((int)Server.Global);
	}

	public void Dispose()
	{
		// The next tests play offline.
		NetManager.Instance.OfflineLogin();
		server.Dispose();
		EngineHost.Reset();
	}

	// A new player at the login screen: signs in with an account of its own, takes a nickname and
	// starts, which saves its new data to the server.
	static void NewPlayer(string account, string nickname)
	{
		EngineHost.LoadFirstScene("LogIn");
		EngineHost.Run(1f);
		UI_LogIn login = GameObject.Find("LogIn").GetComponent<UI_LogIn>();
		login.id.value = account;
		login.pw.value = "secret";
		login.LogInClick();
		EngineHost.Run(1f);
		login.nickname.value = nickname;
		login.SetNickName();
		EngineHost.Run(1f);
	}

	static UI_ClanScene ClanScene()
	{
		EngineHost.LoadFirstScene("Clan");
		EngineHost.Run(1f);
		return GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>();
	}

	[Fact]
	public void RankingShowsThePlayersOfTheOwnLeagueByTheirSavedPvpPoints()
	{
		// Leagues are 200 points wide: 450 and 520 share the third, 900 is in the fifth.
		NewPlayer("rank_first", "Aster");
		GuildManager.Instance.GetData().ChangePvpPoint(450, true);
		NewPlayer("rank_second", "Briar");
		GuildManager.Instance.GetData().ChangePvpPoint(900, true);
		NewPlayer("rank_third", "Cobalt");
		GuildManager.Instance.GetData().ChangePvpPoint(520, true);
		UI_ClanScene clan = ClanScene();

		clan.UIOn_Ranking();
		EngineHost.Step();

		// The ranking opens on the own league's tab (Action2022).
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.RankingRaid);
		// The list holds its row prefab and a row per player of the league, the best first.
		Transform rows = set.GetComponent<UI_Ranking>().populator.transform;
		Assert.Equal(3, rows.childCount);
		Assert.Equal("Cobalt", rows.Find("item0/txt_nick").GetComponent<UILabel>().text);
		Assert.Equal("520", rows.Find("item0/num_WinPoint").GetComponent<UILabel>().text);
		Assert.Equal("Aster", rows.Find("item1/txt_nick").GetComponent<UILabel>().text);
		Assert.Equal("450", rows.Find("item1/num_WinPoint").GetComponent<UILabel>().text);
		Assert.Equal("1", set.Find("myRank/num_rank").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ClanScreenShowsAPlayerWithoutAClanTheTabsToFindOne()
	{
		NewPlayer("clan_player", "Dahlia");
		UI_ClanScene clan = ClanScene();

		clan.UIOn_Clan();
		EngineHost.Step();

		// The server holds no clan of the player: the page without a clan, on the recommended
		// clans, beside the requests sent and the search; no member or applicant tabs.
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Clan);
		Assert.False(set.Find("ClanInfo").gameObject.activeSelf);
		Assert.True(set.Find("ClanInfo_empty").gameObject.activeSelf);
		Transform tabs = set.Find("tabs");
		Assert.False(tabs.GetChild(0).gameObject.activeSelf);
		Assert.Equal("bg_tab2", tabs.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName);
		Assert.True(tabs.GetChild(2).gameObject.activeSelf);
		Assert.False(tabs.GetChild(3).gameObject.activeSelf);
		Assert.True(tabs.GetChild(4).gameObject.activeSelf);
	}

	[Fact]
	public void ClanRaidScreenOffersToRaiseABossWhenNoneIsUp()
	{
		NewPlayer("raid_player", "Ember");
		UI_ClanScene clan = ClanScene();

		clan.UIOn_ClanRaid();
		EngineHost.Step();

		// The server holds no raid: the boss can be raised, nothing waits out a cooldown.
		Transform stage = UI_Control.Instance.GetUIObj(eGUISetID.ClanRaid).Find("set_stage");
		Assert.True(stage.Find("set_creat").gameObject.activeSelf);
		Assert.False(stage.Find("set_wait").gameObject.activeSelf);
	}
}
