using System;
using System.IO;
using DordeRex;
using GameServer;
using PacketModel;
using PrinoNia;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The client's own network calls go through the network library to the stand-in server, started
/// here on the port that the settings in Resources/Script point at.
/// </summary>
public class NetworkTests : IDisposable
{
	const int Port = 8765;

	readonly StandInServer server = new StandInServer(Port, "net_gm");

	// A new device: saved data of its own.
	public NetworkTests()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "network-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		server.Start();
		// The server the login screen picks; its URLs come from Resources/Script.
		GameManager.Instance.SetServer((int)Server.Global);
	}

	public void Dispose()
	{
		// The next tests play offline.
		NetManager.Instance.OfflineLogin();
		server.Dispose();
		EngineHost.Reset();
	}

	[Fact]
	public void LoginSignsInAtTheAccountServerThenTheGameServer()
	{
		NetLogin login = TestWorld.SignIn("net_login");

		Assert.True(login.accountLogined);
		Assert.True(login.gameLogined);
		Assert.True(NetWriter.UserID > 0);
		Assert.Equal(NetWriter.UserID, Singleton<UserManager>.Instance.UserId);
	}

	[Fact]
	public void OnlyAnAccountNamedAtTheServersStartSignsInAsGM()
	{
		TestWorld.SignIn("net_gm");
		Assert.True(UserManager.Instance.IsGMLevelMaster());
	}

	// A reward request as the house and the shop send it, with the reply handled (RewardManager.Recv_UserReward).
	static void Reward(CUserRewardPacket packet)
	{
		RewardManager.Instance.Create(packet);
		TestWorld.Pump(() => !RewardManager.Instance.IsSendPacket());
	}

	[Fact]
	public void ABuildingsWorkRewardBringsBackItsChargeCountNotTheKnight()
	{
		TestWorld.SignIn("net_build");
		BuildManager.Instance.SetDefaultBuild(false);
		HiBuildData build = BuildManager.Instance.m_ltBuildData[0];
		// A charge to the first count (Cha_Control_House.RechargeBuildPoint), then a work's reward with the knight's code (ValidActionComplete).
		Reward(new CUserRewardPacket { reqType = (int)eMailArriveType.BUILD_CHARGE, isSave = true, paramStr = "" + build.m_Data.m_code, resultStr1 = "1" });
		Reward(new CUserRewardPacket { reqType = (int)eMailArriveType.BUILD_ACTION, isSave = true, paramStr = "" + build.m_Data.m_code, resultStr1 = "30001001" });
		Assert.Equal(1L, build.m_Data.m_chargeCount);
	}

	[Fact]
	public void AKnightsWorkAtABuildingCostsWhatTheServerCounts()
	{
		TestWorld.SignedInHouse("network", "net_work");
		// The knight and the new guild's buildings, saved on the server; the house again, with the knight in it.
		TestWorld.NewKnights(1);
		KnightManager.Instance.SaveData(1);
		BuildManager.Instance.SetDefaultBuild(true);
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);
		KnightPlayer knight = KnightManager.Instance.ltKnightPlayer[0];
		HiBuildData build = BuildManager.Instance.FindID(1);
		int points = build.GetPoint();
		Cha_Control_House control = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();
		control.SelectMainKnight(knight, false);

		// The main knight works at house_1 (kind 1); online the server counts what the work costs.
		control.ButtonCharacterAction(1, false);
		EngineHost.Run(10f);
		control.ValidActionComplete();
		TestWorld.Pump(() => !RewardManager.Instance.IsSendPacket());

		Assert.Equal(100 - build.m_Assset._requireEnergy, knight.GetActionEnergy());
		Assert.Equal(points - 1, build.GetPoint());
	}

	[Fact]
	public void TheFifthAdOfTheDayHidesTheHousesAdButton()
	{
		Host.SceneTable.Register();
		TestWorld.SignIn("net_ads");
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();
		UI_House house = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		for (int i = 0; i < 5; i++)
		{
			UnityAdsManager.Instance.ShowRewardAds(1);
			TestWorld.Pump(() => !RewardManager.Instance.IsSendPacket());
		}
		Assert.False(house.shortCut_main_r.Find("bt_ads").gameObject.activeSelf);
	}

	[Fact]
	public void TheEquipmentHistoryHoldsWhatTheShopGave()
	{
		TestWorld.SignIn("net_history");
		int code = GameAsset.AssetManager.Instance.EquipList[0]._code;
		CUserRewardPacket draw = new CUserRewardPacket { reqType = 37, isSave = true, paramStr = "80000001" };
		draw.AddReward(eAssetType.EQUIP_ITEM, code, 1);
		Reward(draw);
		EquipHistoryManager.Instance.Send_LoadData(0);
		TestWorld.Pump(() => EquipHistoryManager.Instance.m_normalCount > 0);
		Assert.Equal(1, EquipHistoryManager.Instance.m_normalCount);
		Assert.Equal(code, EquipHistoryManager.Instance.m_equipCodeList[0]);
		// An empty history later keeps the codes held: the book's tests start with none.
		EquipHistoryManager.Instance.m_equipCodeList.Clear();
	}

	// The program started at its login screen.
	static UI_LogIn LogInScreen(float seconds)
	{
		Host.SceneTable.Register();
		EngineHost.LoadFirstScene("LogIn");
		EngineHost.Run(seconds);
		return GameObject.Find("LogIn").GetComponent<UI_LogIn>();
	}

	// The program starts again on the same device, past the notices question.
	static UI_LogIn StartAgain()
	{
		EngineHost.Reset();
		UI_LogIn screen = LogInScreen(3f);
		GameManager.Instance.PopupYes();
		EngineHost.Run(1f);
		return screen;
	}

	// A guest signed in on the login screen (yes to the guest notice), before its nickname.
	static UI_LogIn GuestOfTheLogInScreen()
	{
		UI_LogIn screen = LogInScreen(1f);
		screen.GuestBtnClick();
		GameManager.Instance.PopupYes();
		TestWorld.Pump(() => TNetPacket<NetLogin>.Instance.gameLogined);
		return screen;
	}

	[Fact]
	public void AGuestOfTheLogInScreenGetsTheNicknameTheServerRegistered()
	{
		UI_LogIn screen = GuestOfTheLogInScreen();
		screen.nickname.value = "net_guest";
		screen.SetNickName();
		EngineHost.Run(1f);

		Assert.True(NetManager.Instance.IsNetworkPlay());
		Assert.Equal("net_guest", Singleton<UserManager>.Instance.NickName);
		Assert.Equal("Intro", GameObject.FindWithTag("ui").name);
	}

	[Fact]
	public void TheServersChatNoticeAtTheGameLoginConnectsTheChatAndATypedLineComesBack()
	{
		UI_LogIn login = GuestOfTheLogInScreen();
		// A new user gets the notices once it has a nickname.
		Assert.False(TNetPacket<NetChat>.Instance.IsValid());
		login.nickname.value = "Chatter";
		login.SetNickName();
		TestWorld.Pump(() => TNetPacket<NetChat>.Instance.IsValid());
		Assert.True(TNetPacket<NetChat>.Instance.IsValid());

		TNetPacket<NetChat>.Instance.SendNormalMessage("net hello");
		TestWorld.Pump(() => GameManager.Instance.ConsoleTextList.size > 0);
		Assert.Contains("net hello", GameManager.Instance.ConsoleTextList[0]);
	}

	[Fact]
	public void AReturningGuestSignsInAgainWithAKeyOnTheLogInScreenAndGoesToTheHouse()
	{
		UI_LogIn screen = GuestOfTheLogInScreen();
		screen.nickname.value = "net_back";
		screen.SetNickName();
		EngineHost.Run(1f);

		// The program starts again on the same device: after the notices question the login screen signs
		// in with the saved token once the player touches the screen.
		StartAgain();
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Run(3f);

		Assert.Equal("net_back", Singleton<UserManager>.Instance.NickName);
		Assert.Single(GameObject.FindWithTag("ui").GetComponents<UI_House>());
	}

	[Fact]
	public void AnIdAndPasswordSignInKeepsThePasswordAndTokenUnreadableAndTheNextStartFillsThePasswordIn()
	{
		UI_LogIn screen = LogInScreen(1f);
		screen.id.value = "net_keeper";
		screen.pw.value = "hidden42";
		screen.LogInClick();
		TestWorld.Pump(() => TNetPacket<NetLogin>.Instance.gameLogined);

		string onDisk = File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		Assert.DoesNotContain("hidden42", onDisk);
		Assert.DoesNotContain(Singleton<UserManager>.Instance.LoginAuthToken, onDisk);

		// The program starts again on the same device: the login screen fills the password in again.
		Assert.Equal("hidden42", StartAgain().pw.value);
	}

	[Fact]
	public void SavedGameDataComesBackInTheLoadedList()
	{
		TestWorld.SignIn("net_gamedata");
		// The save is a packet request (CUserDataPacket), the load a list reply.
		NetUser.Send_SaveGameData(7, "net_test_entry", "saved value");
		EngineHost.Step();
		Crypto.SetPrefsString("net_test_entry", string.Empty);

		NetUser.Send_LoadUserGameData(7);
		TestWorld.Pump(() => Crypto.GetPrefsString("net_test_entry", string.Empty) == "saved value");

		Assert.Equal("saved value", Crypto.GetPrefsString("net_test_entry", string.Empty));
	}

	[Fact]
	public void ARequestWithoutLoginReachesItsHandlerAsAFailure()
	{
		NetWriter.SetUrl(TNetPacket<NetLogin>.Instance.GetGameServerUrl());
		eNetReceiveType? received = null;
		ActionResult[] clans = null;

		Singleton<ClanManager>.Instance.Send_SearchClanName("anyone", (type, action) =>
		{
			received = type;
			clans = (ActionResult[])action.GetResponseData()["Children_1"];
		});
		TestWorld.Pump(() => received != null);

		Assert.Equal(eNetReceiveType.Fail, received);
		Assert.Empty(clans);
	}

	// The login screen of this device, signed in with a direct account.
	static UI_LogIn SignIn(string accountId)
	{
		EngineHost.LoadFirstScene("LogIn");
		EngineHost.Step();
		NetLogin login = TNetPacket<NetLogin>.Instance;
		DateTime before = login.gameLoginTime;
		login.AccountRegistAuth((int)eLoginType.DIRECT, 0, accountId, "secret");
		TestWorld.Pump(() => login.gameLoginTime != before);
		EngineHost.Step();
		return GameObject.Find("LogIn").GetComponent<UI_LogIn>();
	}

	// A new user of this device: the nickname page, then the new user's data saved on the server.
	static void SignUp(string accountId)
	{
		UI_LogIn screen = SignIn(accountId);
		screen.nickname.value = accountId;
		screen.SetNickName();
		EngineHost.Run(1f);
	}

	// A user with a nickname signs in again and goes on to the house.
	static UI_House SignInAgain(string accountId)
	{
		SignIn(accountId);
		TestWorld.Pump(() => GameObject.FindWithTag("ui")?.GetComponent<UI_House>() != null);
		EngineHost.Step();
		return GameObject.FindWithTag("ui").GetComponent<UI_House>();
	}

	[Fact]
	public void AUserSigningInAfterAnotherOnTheDeviceGetsItsOwnGoldAndKnightsBack()
	{
		Host.SceneTable.Register();
		SignUp("net_mine");
		GuildManager.Instance.SetGold(4321, (int)GuildManager.SaveData.GUILD_DATA);
		KnightManager.Instance.ltKnightPlayer[0].SetLevel(5, false, true);
		EngineHost.Step();
		SignUp("net_other");

		SignInAgain("net_mine");

		Assert.Equal("net_mine", UserManager.Instance.NickName);
		Assert.Equal(4321, GuildManager.Instance.GetGold());
		KnightPlayer knight = Assert.Single(KnightManager.Instance.ltKnightPlayer);
		Assert.Equal(5, (int)knight.level);
		// The device keeps no team of this user: the knight makes it.
		Assert.Same(knight, KnightManager.Instance.GetGameTeamPlayer(0));
	}

	[Fact]
	public void AUsersMailComesFromTheServerAtSignIn()
	{
		Host.SceneTable.Register();
		SignUp("net_mail");
		MailManager.Instance.NewMail(1, "net_hello", 1, 0, 100, 0, true);
		EngineHost.Step();
		SignUp("net_nomail");

		SignIn("net_mail");

		Assert.Equal("net_hello", Assert.Single(MailManager.Instance.m_ltMail).strBody);
	}

	[Fact]
	public void AnotherUsersBestKnightVisitsTheHouseForTheFriendQuest()
	{
		Host.SceneTable.Register();
		SignUp("net_host");
		SignUp("net_visitor");
		int visitorKnight = (int)KnightManager.Instance.ltKnightPlayer[0].code;

		UI_House house = SignInAgain("net_host");

		Assert.Equal("net_visitor", FriendManager.Instance.GetSelectFriendData().strNickName);
		Assert.Equal(visitorKnight, (int)FriendManager.Instance.GetSelectFriendPlayer().code);
		Assert.True(house.icon_friendQuest.gameObject.activeSelf);
	}

	[Fact]
	public void TheLevelUpRewardScreenShowsTheServersGoalForTheGuildLevelAndStepsToTheNext()
	{
		Host.SceneTable.Register();
		SignUp("net_lvup");
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();
		GuildManager.Instance.SetLevel(25, (int)GuildManager.SaveData.NONE);

		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_LvUpReward();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.LevelUpReward);
		Transform item = set.GetChild(0).GetChild(0);
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.LevelUpReward));
		Assert.Equal(string.Format(Localization.Get("Next Goal"), 30), set.Find("txt_Title").GetComponent<UILabel>().text);
		Assert.Equal(Localization.Get("Cash"), item.Find("txt_subTitle").GetComponent<UILabel>().text);

		set.GetComponent<UI_LvUpReward>().MoveNext();
		EngineHost.Run(1f);
		Assert.Equal(string.Format(Localization.Get("Goal Info"), 40), item.Find("txt_title").GetComponent<UILabel>().text);
		Assert.Equal(GuildItemManager.Instance.GetItemName(10001301), item.Find("txt_subTitle").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheShopsEventTabShowsAnOfferOnTheServersSaleDates()
	{
		Host.SceneTable.Register();
		SignIn("net_shop");
		EngineHost.Step();
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();

		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_Shop_Event();
		EngineHost.Run(1f);

		// The offer shown gives the name of the goods the store is asked for.
		Assert.NotEmpty(UI_Control.Instance.GetUIObj(eGUISetID.Shop).GetComponent<UI_Shop>().GetGoodsName());
	}

	[Fact]
	public void TheHouseGetsTheWeeksChallengeOfTheJobsOfTheKnightsUsersHold()
	{
		Host.SceneTable.Register();
		SignUp("net_weekly");
		int job = KnightManager.Instance.ltKnightPlayer[0].GetJobIndex();

		EngineHost.LoadFirstScene("House");
		TestWorld.Pump(() => StageManager.Instance.GetTodayWeeklyData().knightCodeList.Count > 0);

		Assert.Equal(new[] { job }, StageManager.Instance.GetTodayWeeklyData().knightCodeList);
	}

	[Fact]
	public void TheRelayCountsFromItsStartAtTheServerAndPaysNothingBeforeItsTime()
	{
		UI_House house = TestWorld.SignedInHouse("network", "net_relay");
		house.UIOn_Present3();
		TestWorld.Pump(() => GuildManager.Instance.GetData().GetRelayRecvDate().Year > 2000);
		Assert.InRange(DateTime.Now - GuildManager.Instance.GetData().GetRelayRecvDate(), TimeSpan.Zero, TimeSpan.FromMinutes(1));

		// The first reward (10 minutes) claimed at once: the server grants nothing.
		int gold = GuildManager.Instance.GetGold();
		Reward(new CUserRewardPacket { reqType = eREQ_TYPE.REQ_RELAY_REWARD, isSave = true });
		Assert.Equal(gold, GuildManager.Instance.GetGold());
	}

	// A user signs in, the scene that its sign-in loads settles, and its new guild is saved on the server.
	static void SignInWithANewGuild(string accountId)
	{
		TestWorld.SignIn(accountId);
		EngineHost.Run(2f);
		GuildManager.Instance.SetDefaultData(true);
	}

	// A signed-in user whose new guild is saved on the server starts a stage, and the server answers (5000).
	static void StartStage(int mode, int stageId)
	{
		StageManager.Instance.GetPlayData().isStartGame = false;
		StageManager.Instance.SetStageMode(mode, GameAsset.AssetManager.Instance.StageList.FindID(stageId));
		TestWorld.Pump(() => StageManager.Instance.GetPlayData().isStartGame);
	}

	[Fact]
	public void AStageStartSpendsItsHeartsAtTheServerAndWithoutThemIsRefused()
	{
		Host.SceneTable.Register();
		SignInWithANewGuild("net_stage");
		GuildManager.Instance.SetHeartCount((int)eHeartType.StageHeart, 0);
		GuildManager.Instance.SaveGameData();
		StartStage(StageManager.MODE_NORMAL, 110010101);
		Assert.False(StageManager.Instance.GetPlayData().isStartGame);
		Assert.Equal("errorMsg_018", TestWorld.Toast());

		GuildManager.Instance.SetHeartAllMax(1);
		StartStage(StageManager.MODE_NORMAL, 110010101);
		EngineHost.Step();
		Assert.Equal(GuildManager.Instance.GetData().GetMaxHeart(0) - 1, GuildManager.Instance.GetHeartCount(0));
	}

	[Fact]
	public void AWeeklyStartSpendsATryAndTheLastTryIsTheLast()
	{
		Host.SceneTable.Register();
		SignInWithANewGuild("net_weekly_try");
		GuildManager.Instance.GetData().SetWeeklyCount(1);
		GuildManager.Instance.SaveGameData();
		StartStage(StageManager.MODE_WEEKLY, 110020101);
		Assert.Equal(0, (int)GuildManager.Instance.GetData().weeklyCount);

		// The server keeps the try spent: with the client's count put back, its next start is refused.
		GuildManager.Instance.GetData().SetWeeklyCount(1);
		StartStage(StageManager.MODE_WEEKLY, 110020101);
		Assert.False(StageManager.Instance.GetPlayData().isStartGame);
		Assert.Equal("errorMsg_018", TestWorld.Toast());
	}

	[Fact]
	public void AWonArenaStepMovesTheLadderAndPaysItsPointsAndTheCoinsCounted()
	{
		Host.SceneTable.Register();
		SignInWithANewGuild("net_arena_step");
		int gold = GuildManager.Instance.GetGold(), cubes = GuildManager.Instance.GetRedCube();
		StartStage(StageManager.MODE_ARENA, 110040102);
		StageManager.Instance.GetPlayData().AddGoldCount(25);
		StageManager.Instance.SetStageResult(true);
		TestWorld.Pump(() => GuildManager.Instance.GetData().arenaIndex == 2);

		Assert.Equal(2, (int)GuildManager.Instance.GetData().arenaIndex);
		Assert.Equal(cubes + BALANCE.RewardArenaCount(1), GuildManager.Instance.GetRedCube());
		// The coins counted and the stage's reward: the server's first draw is the reward table's gold row (100).
		Assert.Equal(gold + 25 + 100, GuildManager.Instance.GetGold());
	}
}
