using System.Collections.Generic;
using GameAsset;
using GameServer;
using PrinoNia;
using TalvoLio;
using PacketModel;
using UnityEngine;
using Xunit;

public class ManagerTests
{
	// A new user, played offline: every manager holds its defaults and saves to prefs only.
	static void NewUser()
	{
		Crypto.SetDefaultKey();
		SceneManager.Instance.InitDefaultData(false);
	}

	[Fact]
	public void SavedUserDataComesBackAfterClearAndLoad()
	{
		NewUser();
		KnightPlayer first = KnightManager.Instance.GetMainKnight();
		// Builds a second knight from the second entry of the knight asset list. CreateKnight must
		// succeed before the knight counts toward the reloaded total of 2.
		KnightPlayer second = KnightManager.Instance.GetCreatePlayer(0, AssetManager.Instance.KnightList[1]._code);
		Assert.True(KnightManager.Instance.CreateKnight(second));
		second.SetLevel(7, true, true);
		GuildManager.Instance.SetGold(12345, 1);
		GuildManager.Instance.SetLevel(4, 1);
		Assert.True(InvenManager.Instance.NewInvenItem(0, AssetManager.Instance.EquipList[0]._code, 0, false));
		// The new item's id is read back by its equip type, so that after the reload the test can
		// find the same item by its id.
		long itemId = InvenManager.Instance.FindLastItemId(AssetManager.Instance.EquipList[0]._type);

		SceneManager.Instance.SaveUserData();
		SceneManager.Instance.ClearData();
		// A count of 0 after ClearData shows that the later values can only have come from
		// LoadUserData, not from memory the managers still held.
		Assert.Equal(0, KnightManager.Instance.GetCount());
		SceneManager.Instance.LoadUserData();

		Assert.Equal(2, KnightManager.Instance.GetCount());
		Assert.Equal((int)first.code, (int)KnightManager.Instance.GetMainKnight().code);
		Assert.Equal(7, (int)KnightManager.Instance.FindCode((int)second.code).level);
		Assert.Equal(12345, GuildManager.Instance.GetGold());
		Assert.Equal(4, GuildManager.Instance.GetLevel());
		Assert.Equal(AssetManager.Instance.EquipList[0]._code, InvenManager.Instance.FindItem(itemId).GetCode());
	}

	[Fact]
	public void PurchaseNeedsTheGoldAndTakesIt()
	{
		NewUser();
		// A goods entry is built from a freshly generated goods id; its price and reward are taken
		// from its asset, so the test holds no fixed prices.
		HiMaterialGoodsData goods = new HiMaterialGoodsData(MaterialShopMng.Instance.GenerateGoodsId(), 350000100, 1, false);
		int cost = goods.m_Assset._buyCost;
		GuildManager.Instance.SetGold(cost - 1, 0);

		// With one gold short, the purchase fails and leaves the gold untouched rather than
		// charging part of the price.
		Assert.False(MaterialShopMng.Instance.BuyGoods(goods, null, null));
		Assert.Equal(cost - 1, GuildManager.Instance.GetGold());

		GuildManager.Instance.SetGold(cost + 100, 0);
		Assert.True(MaterialShopMng.Instance.BuyGoods(goods, null, null));
		// Starting from cost + 100, exactly the cost is taken, so 100 remains, and the reward
		// code's item count rises by the asset's reward count.
		Assert.Equal(100, GuildManager.Instance.GetGold());
		Assert.Equal(goods.m_Assset._rewardCount, GuildItemManager.Instance.GetItemCodeCount(goods.m_Assset._rewardCode));
	}

	[Fact]
	public void KnightLevelStopsAtTheTopOfItsGrade()
	{
		NewUser();
		KnightPlayer knight = KnightManager.Instance.GetMainKnight();
		// Setting the level one below the grade's maximum means the first SetLevelUp reaches the
		// cap and the second is refused.
		knight.SetLevel(knight.GetMaxLevel() - 1, true, false);

		Assert.True(knight.SetLevelUp());
		Assert.False(knight.SetLevelUp());
		Assert.Equal(knight.GetMaxLevel(), (int)knight.level);
	}

	[Fact]
	public void VipPointsRaiseTheStageHeartMaximum()
	{
		NewUser();
		HiGuildData guild = GuildManager.Instance.GetData();
		int baseMax = guild.GetMaxHeart((int)eHeartType.StageHeart);

		// Setting the points to exactly the cost of VIP level 2 should move the guild to level 2.
		// Its stage-heart maximum then comes from the balance table for that level.
		guild.SetVipPoint(HiGuildData.GetVIPCost(2));

		Assert.Equal(2, GuildManager.Instance.GetVIPLevel());
		Assert.Equal(BALANCE.GetStageHeartMaxToVipLevel(2), guild.GetMaxHeart((int)eHeartType.StageHeart));
		Assert.True(guild.GetMaxHeart((int)eHeartType.StageHeart) > baseMax);
	}

	[Fact]
	public void AFullEquipmentTypeTakesNoMoreUntilAPageIsOpened()
	{
		NewUser();
		AssetEquipData equip = AssetManager.Instance.EquipList[0];
		// Adds items until NewInvenItem refuses. The count that remains equals the open pages
		// times ITEMS_PER_PAGE.
		while (InvenManager.Instance.NewInvenItem(0, equip._code, 0, false)) { }
		Assert.Equal(InvenManager.Instance.GetMaxItemPage(equip._type) * InvenManager.ITEMS_PER_PAGE, InvenManager.Instance.GetItemList(equip._type).size);

		// Opening one more page for the type frees room, so the next add succeeds.
		Assert.True(InvenManager.Instance.SetExtendInven(equip._type));

		Assert.True(InvenManager.Instance.NewInvenItem(0, equip._code, 0, false));
	}

	[Fact]
	public void AcceptingARequestMakesAFriend()
	{
		NewUser();
		BaseFriendData received = new BaseFriendData();
		received.userId = 777;
		received.friendType = (int)eFriendType.RECEIVE;
		// A pending received request from user 777 is planted directly in the friend list, with
		// NONE as its save flag.
		Assert.True(FriendManager.Instance.m_friendList.NewFriend(received, (int)eFriendSave.NONE));

		// Accepting moves that entry out of the RECEIVE group and into MYFRIEND; this is a move,
		// not a copy.
		Assert.True(FriendManager.Instance.Send_RequestFriend((int)FriendManager.RequestType.ACCEPT, 777, 0));

		Assert.Equal(0, FriendManager.Instance.GetCount((int)eFriendType.RECEIVE));
		Assert.Equal(1, FriendManager.Instance.GetCount((int)eFriendType.MYFRIEND));
	}

	[Fact]
	public void AFullMailboxDropsItsOldestMail()
	{
		NewUser();
		long first = MailManager.Instance.NewMail(eMailType.getItem, "first", 1, 0, 100, 0, false);
		// Fills the mailbox up to MAX.MAXPRESENT, with "first" as the oldest mail.
		for (int i = 1; i < MAX.MAXPRESENT; i++)
			MailManager.Instance.NewMail(eMailType.getItem, "gift", 1, 0, 100, 0, false);
		Assert.NotNull(MailManager.Instance.FindMail(first));

		MailManager.Instance.NewMail(eMailType.getItem, "one more", 1, 0, 100, 0, false);

		// The extra mail pushes out the oldest, and the total stays at MAX.MAXPRESENT instead of
		// growing.
		Assert.Null(MailManager.Instance.FindMail(first));
		Assert.Equal(MAX.MAXPRESENT, MailManager.Instance.GetNewMailCount());
	}

	[Fact]
	public void ARewardWithOneInvalidEntryGrantsNothing()
	{
		NewUser();
		GuildManager.Instance.SetGold(1000, 0);
		CUserRewardPacket packet = new CUserRewardPacket();
		packet.reqType = eREQ_TYPE.REQ_ITEM_PURCASE;
		packet.isSave = true;
		packet.AddReward((int)eMoneyType.GOLD, 0, 500, 0, string.Empty);
		// A cash change of minus (current cash + 1) would take cash below zero, so this entry is
		// invalid.
		packet.AddReward((int)eMoneyType.CASH, 0, -(GuildManager.Instance.GetCash() + 1), 0, string.Empty);

		Assert.False(RewardManager.Instance.Create(packet, null, null));
		// Gold still reads 1000, so the valid +500 gold entry listed first was not applied either:
		// the packet is checked as a whole before anything is granted.
		Assert.Equal(1000, GuildManager.Instance.GetGold());
	}

	[Fact]
	public void KnightsSavedOnTheServerComeBackFromIt()
	{
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using (StandInServer server = new StandInServer(port))
		{
			server.Start();
			EngineHost.Reset();
			string url = "http://127.0.0.1:" + port;
			NetWriter.SetUrl(url + "/account", NetWriter.ResponseContentType.Json, true);
			ActionParam account = new ActionParam();
			account["accountID"] = "managers_knights";
			account["AccountPwd"] = "secret";
			GameAction signIn = null;
			GameAction.Send((int)eCommand.REQ_ACCOUNT_REGIST_AUTH, account, true, (eNetReceiveType type, GameAction action) => signIn = action);
			// Frames are pumped until the callback fires, but at most 10 times so a silent server
			// cannot hang the test.
			for (int i = 0; i < 10 && signIn == null; i++) EngineHost.Step();
			NetWriter.SetUrl(url + "/game");
			GameAction login = null;
			GameAction.Send((int)eCommand.REQ_GAME_LOGIN, new ActionParam(), false, (eNetReceiveType type, GameAction action) => login = action);
			for (int i = 0; i < 10 && login == null; i++) EngineHost.Step();

			NewUser();
			// From here on the managers send their changes to the server. The finally block turns
			// this off and resets the engine so later tests run offline again.
			NetManager.Instance.SetNetStart(true);
			try
			{
				KnightPlayer knight = KnightManager.Instance.GetMainKnight();
				knight.SetLevel(9, true, true);
				// The frames give the level-9 save time to reach the server before the local data
				// is cleared.
				for (int i = 0; i < 10; i++) EngineHost.Step();

				KnightManager.Instance.ClearData();
				NetKnight.ReqLoadKnight();
				// The only source of the knight after ClearData is the server's answer to
				// ReqLoadKnight.
				for (int i = 0; i < 10 && KnightManager.Instance.GetCount() == 0; i++) EngineHost.Step();

				Assert.Equal(1, KnightManager.Instance.GetCount());
				Assert.Equal((int)knight.code, (int)KnightManager.Instance.ltKnightPlayer[0].code);
				Assert.Equal(9, (int)KnightManager.Instance.ltKnightPlayer[0].level);
			}
			finally
			{
				NetManager.Instance.SetNetStart(false);
				EngineHost.Reset();
			}
		}
	}

	[Fact]
	public void AStagesResultKeepsWhatTheClientAloneKeeps()
	{
		NewUser();
		StageManager stages = StageManager.Instance;
		HiGuildData guild = GuildManager.Instance.GetData();
		// A won undead village past the highest open one opens the next.
		stages.m_gameMode = StageManager.MODE_UNDEAD;
		// The selected stage comes from FindStage(8, 1, 1). The later weekly and pvp results reuse
		// this same selection, with only the mode changed.
		stages.m_selectStageAsset = AssetManager.Instance.StageList.FindStage(8, 1, 1);
		stages.SetStageResult(true);
		Assert.Equal(110080101, (int)guild.undeadStageID);
		// A won weekly stage counts a clear; a pvp match gives the balance's points for its result.
		stages.m_gameMode = StageManager.MODE_WEEKLY;
		stages.SetStageResult(true);
		Assert.Equal(1, (int)guild.weeklyClearCount);
		stages.m_gameMode = StageManager.MODE_PVP;
		stages.SetStageResult(true);
		Assert.Equal(BALANCE.PvpWinRewardPoint, guild.GetPvpPoint());
		stages.SetStageResult(false);
		// PvP points add up across results: a win and then a loss leave the sum of both balance
		// values.
		Assert.Equal(BALANCE.PvpWinRewardPoint + BALANCE.PvpLoseRewardPoint, guild.GetPvpPoint());
	}

	[Fact]
	public void ADeletedStageRecordTakesItsStarsOffTheTotals()
	{
		NewUser();
		ScoreManager scores = ScoreManager.Instance;
		Assert.True(scores.ClearStage(110010101, 100, 3, false));
		Assert.True(scores.ClearStage(110010102, 100, 2, false));
		// Stars are summed across stage records: 3 + 2 = 5.
		Assert.Equal(5, scores.GetTotalStarCount());

		// As SetHighChapter does for the stages past the chapter it goes back to.
		Assert.True(scores.DelStageData(110010102));
		// Deleting the 2-star record leaves 3, both in the total and in the chapter 1 count.
		Assert.Equal(3, scores.GetTotalStarCount());
		Assert.Equal(3, scores.GetChapterStarCount(1));
	}
}
