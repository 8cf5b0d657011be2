/*
 * Each test opens one house screen through the UI_House of TestWorld's house, either through Open
 * or through SignedIn, which also runs a StandInServer on port 8765. Assertions find a screen's
 * parts by name or by child position and read the guild's values and PlayerPrefs. Several tests
 * change shared singletons such as AchiveManager, GuildManager, GuildItemManager and
 * LifeItemManager, and the tests that follow see those changes.
 */
using System.Collections.Generic;
using System.IO;
using GameServer;
using PacketModel;
using PrinoNia;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens that only the house opens (UI_House.UIOn_...), as the house of the host's table opens
/// them: each does its own job once and closes again. Those that ask the server sign in at the
/// server stand-in first.
/// </summary>
public class HouseScreensTests
{
	/// <summary>
	/// Builds the house, runs the open call on it and steps one frame before looking the screen up
	/// in UI_Control by its id.
	/// </summary>
	static Transform Open(System.Action<UI_House> open, eGUISetID id)
	{
		open(TestWorld.House("housescreens"));
		EngineHost.Step();
		return UI_Control.Instance.GetUIObj(id);
	}

	[Fact]
	public void OptionShowsTheHousePartAndItsCouponField()
	{
		Transform set = Open(h => h.UIOn_Option(), eGUISetID.OptionInfo);
		Assert.True(set.Find("set_house").gameObject.activeSelf);
		Assert.False(set.Find("set_stage").gameObject.activeSelf);
		Assert.True(set.Find("set_house/bt_coupon").gameObject.activeSelf);

		set.GetComponent<UI_Option>().ShowCouponUI();
		Assert.True(set.Find("set_popup_coupon").gameObject.activeSelf);
		set.GetComponent<UI_Option>().CloseUI();
		Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.OptionInfo));
	}

	[Fact]
	public void LevelUpRewardShowsTheGoalOfTheGuildLevelAndTheNextOnes()
	{
		// Ten event goals of 10, 20 … 100 replace the shared list; the title must name the first
		// goal (10), and after MoveNext and a second the first row must name 20.
		AchiveManager.Instance.m_eventAchiveList.Clear();
		for (int i = 0; i < 10; i++)
			AchiveManager.Instance.m_eventAchiveList.Add(new CAchiveData { AchiveID = 201 + i, ConditionValue2 = 10 * (i + 1), RewardType = 1 });
		Transform set = Open(h => h.UIOn_LvUpReward(), eGUISetID.LevelUpReward);
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.LevelUpReward));
		Assert.Equal(string.Format(Localization.Get("Next Goal"), 10), set.Find("txt_Title").GetComponent<UILabel>().text);

		set.GetComponent<UI_LvUpReward>().MoveNext();
		EngineHost.Run(1f);
		Assert.Equal(string.Format(Localization.Get("Goal Info"), 20), set.GetChild(0).GetChild(0).Find("txt_title").GetComponent<UILabel>().text);
		AchiveManager.Instance.m_eventAchiveList.Clear();
	}

	[Fact]
	public void GuildItemsListTheItemsAndATappedOneShowsItsDetail()
	{
		// The clearing runs inside the open call, after TestWorld.House has built the house, so
		// the screen opens with only this one item, whose count of 3 the first slot shows.
		Transform set = Open(h =>
		{
			GuildItemManager.Instance.ClearData();
			GuildItemManager.Instance.NewItem(10012004, 3, false);
			h.UIOn_InvenGuildItem();
		}, eGUISetID.InvenGuildItem);
		HiGuildItem item = GuildItemManager.Instance.FindIndex(0);
		Transform slot = set.GetChild(0).GetChild(0);
		Assert.Equal("3", slot.GetChild(1).GetComponent<UILabel>().text);

		TestWorld.Click(slot);
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.Popup_Detail));
		Assert.Equal(item.GetItemNameString(), UI_Control.Instance.GetUIObj(eGUISetID.Popup_Detail).Find("txt_title").GetComponent<UILabel>().text);
	}

	[Fact]
	public void BannersCloseForTheDayOrForGood()
	{
		Transform set = Open(h => h.UIOn_Banner(), eGUISetID.Banner);
		set.GetComponent<UI_Banner>().Skip();
		// Skip must store popupEventShop as 1 and close the banner; StopToday likewise stores
		// eventBanner as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("popupEventShop"));
		Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.Banner));

		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_EventBanner();
		UI_Control.Instance.GetUIObj(eGUISetID.EventBanner).GetComponent<UI_EventBanner>().StopToday();
		Assert.Equal(1, PlayerPrefs.GetInt("eventBanner"));
		Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.EventBanner));
	}

	[Fact]
	public void MasterClosesItselfForAUserWithoutAGmLevel()
	{
		// One frame after it opens, the master screen must already be closed again for this user.
		Open(h => h.UIOn_Master(), eGUISetID.Master);
		Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.Master));
	}

	[Fact]
	public void DeliveryQuestDeliversTheLifeItemsOfATypeForGoldAndBuildingExperience()
	{
		Transform set = Open(h => h.UIOn_DeliveryQuest(), eGUISetID.DeliveryQuest);
		// The first tab (life type 0) is the first building, the mine.
		Assert.Equal("build1", set.Find("bg_delivery_info/build_icon").GetComponent<UISprite>().spriteName);
		// The first delivery row is used, so if its coin were 20, delivering three units would
		// have to raise gold by 60; building 0 must gain experience and the count shown must drop
		// to 0.
		GameAsset.AssetDeliveryItem ore = GameAsset.AssetManager.Instance.DeliveryItem[0];
		LifeItemManager.Instance.AddItem(ore._code, 3);
		int gold = GuildManager.Instance.GetGold();

		set.GetComponent<UI_DeliveryGuildItem>().OnBtnClick_BuildDelivery();
		Assert.Equal(gold + 3 * ore._coin, GuildManager.Instance.GetGold());
		Assert.True(BuildManager.Instance.GetBuildExp(0) > 0);
		Assert.Equal("0", set.Find("bg_delivery_info/supply_count/txt_count").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ScreenShotHidesTheTopBarAndSavesTheShot()
	{
		Transform set = Open(h => h.UIOn_ScreenShot(), eGUISetID.ScreenShot);
		UI_House house = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		// The top bar must be hidden while the screenshot screen is open and shown again once it
		// closes; the PNG must be written within half a second.
		Assert.False(house.topBar.gameObject.activeSelf);

		set.GetComponent<UI_ScreenShot>().ScreenShot();
		EngineHost.Run(0.5f);
		Assert.True(File.Exists(Application.persistentDataPath + "/ScreenShot/screenshot.png"));
		UI_Control.Instance.CloseUI(eGUISetID.ScreenShot);
		Assert.True(house.topBar.gameObject.activeSelf);
	}

	[Fact]
	public void RelayRewardsShowTheirGuideAndTheirCloseRefreshesTheHousesRelayMark()
	{
		Transform set = Open(h => h.UIOn_Present3(), eGUISetID.Present3);
		Assert.Equal(Localization.Get("relay reward guide"), set.Find("infobox/txt_title").GetComponent<UILabel>().text);
		// The screen must hold one child per RelayItem row, and its close must turn the relay
		// button's new mark off.
		Assert.Equal(GameAsset.AssetManager.Instance.RelayItem.GetCount(), set.GetChild(0).childCount);

		UI_Control.Instance.CloseUI(eGUISetID.Present3);
		UI_House house = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		Assert.False(house.shortCut_main_l.Find("bt_relay/icon_new").gameObject.activeSelf);
	}

	// A house screen that asks the server, with the player signed in at the server stand-in.
	static void SignedIn(string accountId, System.Action<UI_House> job)
	{
		using StandInServer server = new StandInServer(8765);
		// The using declaration disposes the server when SignedIn returns, after the finally block
		// has put NetManager back on offline login, whether or not the job threw.
		server.Start();
		try
		{
			job(TestWorld.SignedInHouse("housescreens", accountId));
		}
		finally
		{
			NetManager.Instance.OfflineLogin();
		}
	}

	[Fact]
	public void PresentTakesTodaysRewardAndItsCloseOpensTheShop()
	{
		SignedIn("house_present", house =>
		{
			// After two seconds the present must set param 15 to 1 and param 16 to one above the
			// value read here, and closing it must open the shop.
			int day = GuildManager.Instance.GetParam(16);
			house.UIOn_Present();
			EngineHost.Run(2f);
			Assert.Equal(1, GuildManager.Instance.GetParam(15));
			Assert.Equal(day + 1, GuildManager.Instance.GetParam(16));

			UI_Control.Instance.CloseUI(eGUISetID.Present);
			Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.Shop));
		});
	}

	[Fact]
	public void PresentOnTheLastDayOfTheTableStartsTheCalendarAgain()
	{
		SignedIn("house_present_last", house =>
		{
			// The guild's params outlive the test; they are put back for the other present test.
			int claimed = GuildManager.Instance.GetParam(15), day = GuildManager.Instance.GetParam(16);
			try
			{
				GuildManager.Instance.SetParam(15, 0);
				// Param 16 is set to the last LoginReward row (count − 1), so with 28 rows it is
				// 27, and taking the present must wrap it to 0.
				GuildManager.Instance.SetParam(16, GameAsset.AssetManager.Instance.LoginReward.GetCount() - 1);
				house.UIOn_Present();
				EngineHost.Run(2f);
				Assert.Equal(1, GuildManager.Instance.GetParam(15));
				Assert.Equal(0, GuildManager.Instance.GetParam(16));
			}
			finally
			{
				GuildManager.Instance.SetParam(15, claimed);
				GuildManager.Instance.SetParam(16, day);
			}
		});
	}

	[Fact]
	public void EventShareShowsItsFirstTabOnceTheServerHasAnswered()
	{
		SignedIn("house_share", house =>
		{
			house.UIOn_EventShare();
			Transform contents = UI_Control.Instance.GetUIObj(eGUISetID.EventShare).Find("contents");
			// The wait goes through TestWorld.Pump on the second content child being hidden,
			// rather than a fixed time.
			TestWorld.Pump(() => !contents.GetChild(1).gameObject.activeSelf);
			Assert.True(contents.GetChild(0).gameObject.activeSelf);
			Assert.False(contents.GetChild(1).gameObject.activeSelf);
		});
	}

	[Fact]
	public void RecommendRefusesANameNobodyHas()
	{
		SignedIn("house_recommend", house =>
		{
			house.UIOn_Recommend();
			UI_recommendSys screen = UI_Control.Instance.GetUIObj(eGUISetID.Supporter).GetComponent<UI_recommendSys>();
			UILabel input = screen.inputName.GetChild(0).GetComponent<UILabel>();
			// The name field must start with its localized placeholder; searching for an unknown
			// name must toast "search result2" and leave the screen open.
			Assert.Equal(Localization.Get("Recomm ID"), input.text);

			input.text = "Nobody";
			screen.StartSupport();
			EngineHost.Run(1f);
			Assert.Equal(Localization.Get("search result2"), TestWorld.Toast());
			Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.Supporter));
		});
	}

	[Fact]
	public void CheatAsksForTheUserCountAndANonGmIsRefused()
	{
		SignedIn("house_cheat", house =>
		{
			house.UIOn_Cheat();
			EngineHost.Run(1f);
			Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Cheat);
			// The first page must show, and the user count must stay empty for this non-GM user.
			Assert.True(set.Find("Panel/Page1").gameObject.activeSelf);
			Assert.True(string.IsNullOrEmpty(set.GetChild(0).Find("num_user").GetComponent<UILabel>().text));
			set.GetComponent<UI_cheat>().CloseUI();
			Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.Cheat));
		});
	}

	[Fact]
	public void BluePayShowsTheDiamondsAndAPaymentOfItsPackageEndsUnpaid()
	{
		SignedIn("house_bluepay", house =>
		{
			house.UIOn_Shop_Bluepay();
			Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Shop_Bluepay);
			int diamond = GuildManager.Instance.GetDiamond();
			// The diamond label must show the count read before; after a success-coded carrier
			// answer and a second, processing must have stopped with the diamonds unchanged.
			Assert.Equal(diamond.ToString(), set.Find("set_count").GetChild(0).GetComponent<UILabel>().text);

			// The carrier's answer to a payment (Pay3rd's native side): verified at the server, which
			// cannot see a payment.
			Pay3rd.Instance.PayResult("{\"code\":\"200\",\"publisher\":\"bluecoins\",\"cost\":\"2900\",\"transactionID\":\"t1\"}");
			EngineHost.Run(1f);
			Assert.False(Pay3rd.Instance.GetProcessing());
			Assert.Equal(diamond, GuildManager.Instance.GetDiamond());
		});
	}

	[Fact]
	public void ClanWarSearchesTheClanAndItsMembersBehindTheHousesTopBar()
	{
		SignedIn("house_clanwar", house =>
		{
			house.UIOn_ClanWar();
			// A row left in the list before the search: the server holds no clan, so the search (2020)
			// finds none and asks for no members (2021); the list stays as it was.
			InfiniteListPopulator list = UI_Control.Instance.GetUIObj(eGUISetID.ClanWar).GetComponent<UI_ClanWar>().populator;
			list.InitNew(new List<int> { 0 }, list.gameObject);
			Transform row = list.transform.Find("item0");
			EngineHost.Run(1f);
			Assert.False(row == null);
			// The top bar must stay hidden while ClanWar is open and come back when it closes.
			Assert.False(house.topBar.gameObject.activeSelf);
			UI_Control.Instance.CloseUI(eGUISetID.ClanWar);
			Assert.True(house.topBar.gameObject.activeSelf);
		});
	}

	[Fact]
	public void ClanButtonMovesToTheClanSceneOnTheClanMembersReply()
	{
		SignedIn("house_clan", house =>
		{
			house.UIOn_Clan();
			// Three seconds leave time for the clan members' reply, after which SceneManager must
			// report the Clan scene.
			EngineHost.Run(3f);
			Assert.Equal(eSceneType.Clan, SceneManager.Instance.GetScene());
		});
	}
}
