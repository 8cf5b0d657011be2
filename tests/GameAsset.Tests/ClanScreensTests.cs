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
		UI_LogIn login = LogIn(account);
		login.nickname.value = nickname;
		login.SetNickName();
		EngineHost.Run(1f);
	}

	// The login screen's sign-in with the account's id and password.
	static UI_LogIn LogIn(string account)
	{
		EngineHost.LoadFirstScene("LogIn");
		EngineHost.Run(1f);
		UI_LogIn login = GameObject.Find("LogIn").GetComponent<UI_LogIn>();
		login.id.value = account;
		login.pw.value = "secret";
		login.LogInClick();
		EngineHost.Run(1f);
		return login;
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

	static UI_Clan OpenClan()
	{
		ClanScene().UIOn_Clan();
		EngineHost.Step();
		return UI_Control.Instance.GetUIObj(eGUISetID.Clan).GetComponent<UI_Clan>();
	}

	// A new player founds a clan on the clan screen (a clan costs 1,000,000 gold).
	static void FoundClan(string account, string nickname, string clanName)
	{
		NewPlayer(account, nickname);
		GuildManager.Instance.SetGold(1000000, 0);
		UI_Clan set = OpenClan();
		set.OpenCreatClan();
		set.transform.Find("pop_Create/inputBox").GetComponent<UIInput>().value = clanName;
		set.CreatClan();
		TestWorld.Pump(() => ClanManager.Instance.GetName() == clanName);
	}

	[Fact]
	public void TypedNameFindsItsClanOnTheSearchTab()
	{
		FoundClan("clan_seeker", "Elm", "Otters");
		UI_Clan set = OpenClan();
		// The search tab, pressed as its prefab joins it; the name typed into the field of the find bar it shows.
		Transform tab = set.transform.Find("tabs").GetChild(4);
		EventDelegate.Add(tab.GetComponent<UIButton>().onClick, set.SetTabButton);
		TestWorld.Click(tab);
		set.transform.Find("set_find").GetComponentInChildren<UIInput>().value = "Otters";
		set.SearchClan();
		TestWorld.Pump(() => ClanManager.Instance.m_searchList.Exists(c => c.ClanName == "Otters"));
		Assert.Equal("Otters", Assert.Single(ClanManager.Instance.m_searchList).ClanName);
	}

	[Fact]
	public void ClanWarSearchListsTheMembersOfTheClanItFinds()
	{
		// The clan war's search asks for "SampleClan" (2020), then for its members (2021).
		FoundClan("clanwar_founder", "Ivy", "SampleClan");
		NewPlayer("clanwar_seeker", "Juniper");
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();
		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_ClanWar();
		Transform rows = UI_Control.Instance.GetUIObj(eGUISetID.ClanWar).GetComponent<UI_ClanWar>().populator.transform;
		TestWorld.Pump(() => rows.childCount > 1);
		Assert.Equal("Ivy", rows.Find("item0/name").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TwoPlayersFoundAClanJoinItAndMeetInTheClanScene()
	{
		FoundClan("clan_founder", "Alder", "Lions");
		Assert.True(ClanManager.Instance.IsMaster());

		// Birch finds it among the recommended clans and asks to join (the row's join button).
		NewPlayer("clan_joiner", "Birch");
		UI_Clan set = OpenClan();
		TestWorld.Pump(() => ClanManager.Instance.m_searchList.Count > 0);
		Assert.Equal("Lions", ClanManager.Instance.m_searchList[0].ClanName);
		set.SendMessage("ButtonClickObject_0", (object)0);
		TestWorld.Pump(() => ClanManager.Instance.m_searchList[0].RequestFlag == 1);
		Assert.Equal(1, ClanManager.Instance.m_searchList[0].RequestFlag);

		// Alder, signed in again, takes Birch in from the tab of the requests.
		LogIn("clan_founder");
		set = OpenClan();
		TestWorld.Pump(() => ClanManager.Instance.m_memberList.Count > 0);
		// The requests' tab, pressed as its prefab joins it (its number comes with the host's table).
		Transform tab = set.transform.Find("tabs").GetChild(3);
		EventDelegate.Add(tab.GetComponent<UIButton>().onClick, set.SetTabButton);
		TestWorld.Click(tab);
		TestWorld.Pump(() => ClanManager.Instance.m_requestList.Count > 0);
		Assert.Equal("Birch", ClanManager.Instance.m_requestList[0].NickName);
		set.SendMessage("ButtonClickObject_0", (object)0);
		TestWorld.Pump(() => ClanManager.Instance.m_clanData.UserCount == 2);
		Assert.Equal(2, ClanManager.Instance.m_clanData.UserCount);

		// Birch goes from the house to the clan scene (the reply to 2015 moves it) and meets Alder's knight.
		LogIn("clan_joiner");
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();
		ClanManager.Instance.Send_RequestClanMemberData();
		TestWorld.Pump(() => SceneManager.Instance.IsClan());
		EngineHost.Step();
		UI_ClanScene scene = GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>();
		Transform cards = scene.set_nameCard.transform;
		TestWorld.Pump(() => cards.childCount > 0);
		Assert.Equal("Alder", cards.GetChild(cards.childCount - 1).GetChild(0).GetChild(0).GetComponent<UILabel>().text);

		// The clan ranking (its tab, 3) lists Lions with its two members (the list holds its row prefab and a row per clan).
		PlayerPrefs.SetInt("rankingFactor", 3);
		scene.UIOn_Ranking();
		Transform rows = UI_Control.Instance.GetUIObj(eGUISetID.RankingRaid).GetComponent<UI_Ranking>().populator.transform;
		TestWorld.Pump(() => rows.childCount > 1);
		Assert.Equal("Lions", rows.Find("item0/txt_nick").GetComponent<UILabel>().text);
		Assert.Equal("2", rows.Find("item0/num_totalAtk").GetComponent<UILabel>().text);
		PlayerPrefs.SetInt("rankingFactor", 0);
	}

	[Fact]
	public void DefenceRankingListsThePlayersByTheirSavedDefenceScores()
	{
		NewPlayer("defence_first", "Fern");
		GuildManager.Instance.GetData().SetDefenseScore(300);
		GuildManager.Instance.SaveGameData();
		NewPlayer("defence_second", "Gorse");
		GuildManager.Instance.GetData().SetDefenseScore(700);
		GuildManager.Instance.SaveGameData();
		UI_ClanScene clan = ClanScene();

		// The defence tab (2) of the ranking (Action2013): its row prefab and a row per player, the best first.
		PlayerPrefs.SetInt("rankingFactor", 2);
		clan.UIOn_Ranking();
		PlayerPrefs.SetInt("rankingFactor", 0);
		Transform rows = UI_Control.Instance.GetUIObj(eGUISetID.RankingRaid).GetComponent<UI_Ranking>().populator.transform;
		TestWorld.Pump(() => rows.childCount > 2);
		Assert.Equal("Gorse", rows.Find("item0/txt_nick").GetComponent<UILabel>().text);
		Assert.Equal("700", rows.Find("item0/num_WinPoint").GetComponent<UILabel>().text);
		Assert.Equal("Fern", rows.Find("item1/txt_nick").GetComponent<UILabel>().text);
	}

	[Fact]
	public void AClanBuildingsRewardIsTakenOnceADay()
	{
		FoundClan("clan_builder", "Hazel", "Oaks");

		// The clan scene marks the daily reward building (2026); its button (index 0) takes the reward.
		UI_ClanScene scene = ClanScene();
		Transform icon = scene.set_buildIcon.transform.GetChild(0);
		Assert.True(icon.gameObject.activeSelf);
		UIButton.current = scene.buildShortCuts.GetComponent<UIButton>();
		scene.buildShortCuts.GetComponent<ButtonHelper>().index = 0;
		scene.ButtonCallBack_ActionButton();
		TestWorld.Pump(() => !icon.gameObject.activeSelf);
		Assert.False(icon.gameObject.activeSelf);

		// The next visit today finds it taken.
		scene = ClanScene();
		Assert.False(scene.set_buildIcon.transform.GetChild(0).gameObject.activeSelf);
	}
}
