/*
 * Checks the clan treasure screen in two ways. The first test puts key items and key ticks
 * straight into the managers, opens the screen through UI_Control as the clan scene does, and
 * reads the bronze and silver chests' labels and sprites. The second signs in at a StandInServer,
 * whose requests land in the console log. It wires the second chest's buttons to GetTreasure and
 * GetKey by hand, then checks that opening takes five keys and that both buttons send reward
 * requests.
 */
using System;
using System.IO;
using GameServer;
using PacketModel;
using PrinoNia;
using TalvoLio;
using UnityEngine;
using Xunit;

public class UI_ClanTreasureTests
{
	[Fact]
	public void ChestScreenShowsTheKeysHeldAndTheTimeToTheNextKey()
	{
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		TalvoLio.SceneManager.Instance.SetScene(TalvoLio.eSceneType.None);
		GuildItemManager.Instance.ClearData();
		// Two keys of box code 1, which the first chest then reads as "x 2".
		GuildItemManager.Instance.NewItem(BALANCE.GetClanBoxItemCode(1), 2, false);
		// The next bronze key comes in an hour and a half; the silver key is ready to take.
		GuildManager.Instance.GetData().SetBoxKeyTick((int)GameDefine.BoxType.BRONZE_BOX, UserManager.Instance.GetServerTimeTick() + 5430000);
		// A zero tick means the silver key can be taken now, so that chest shows its key button
		// and no timer.
		GuildManager.Instance.GetData().SetBoxKeyTick((int)GameDefine.BoxType.SILVER_BOX, 0);

		// As the clan scene opens it (UI_ClanScene.UIOn_ClanTreasure).
		GameObject uiRoot = new GameObject("UI Root");
		Transform set = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_clanTreasure");
		UI_Control.Instance.RegistUI(eGUISetID.ClanTreasure, eTwinUI_Type.Scale, eGUILayer.Main1, set, set, "OnStartUI", "OnCloseUI");
		UI_Control.Instance.StartUI(eGUISetID.ClanTreasure);
		EngineHost.Step();
		EngineHost.Step();

		Transform chests = set.GetChild(0).GetChild(0);
		Transform bronze = chests.GetChild(0);
		Assert.Equal("x 2", bronze.Find("num_key").GetComponent<UILabel>().text);
		Assert.Equal(Color.white, bronze.Find("slot_key").GetChild(1).GetComponent<UISprite>().color);
		Assert.Equal(new Color(0, 0, 0, 0.3f), bronze.Find("slot_key").GetChild(2).GetComponent<UISprite>().color);
		Transform timer = bronze.Find("num_key/num_timer");
		Assert.True(timer.gameObject.activeSelf);
		Assert.False(bronze.Find("num_key/bt_getKey").gameObject.activeSelf);
		// The timer text joins the localized hour and minute words, so the expected string is
		// built the same way and holds whatever language is loaded.
		Assert.Equal("1" + Localization.Get("hour") + " 30" + Localization.Get("minute"), timer.GetComponent<UILabel>().text);

		Transform silver = chests.GetChild(1);
		Assert.Equal("x 0", silver.Find("num_key").GetComponent<UILabel>().text);
		Assert.False(silver.Find("num_key/num_timer").gameObject.activeSelf);
		Assert.True(silver.Find("num_key/bt_getKey").gameObject.activeSelf);
	}

	[Fact]
	public void AChestOpensWithFiveOfItsKeysAndItsKeyButtonAsksForItsKey()
	{
		using StandInServer server = new StandInServer(8765);
		server.Start();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// As the clan scene opens it, for a player signed in at the server stand-in (whose log shows the requests).
			TestWorld.NewDevice("treasure");
			UI_Control.Instance.ClearData();
			GameManager.Instance.SetServer((int)Server.Global);
			TestWorld.SignIn("treasure_keys");
			EngineHost.LoadFirstScene("Clan");
			EngineHost.Step();
			GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>().UIOn_ClanTreasure();
			UI_ClanTreasure set = UI_Control.Instance.GetUIObj(eGUISetID.ClanTreasure).GetComponent<UI_ClanTreasure>();
			// The second chest and its key button, pressed as the prefab joins them (their numbers come with the host's table).
			Transform chest = set.transform.GetChild(0).GetChild(0).GetChild(1);
			Transform getKey = chest.Find("num_key/bt_getKey");
			// The buttons are wired here with EventDelegate.Add, so a click reaches GetTreasure
			// and GetKey on this screen.
			EventDelegate.Add(chest.GetComponent<UIButton>().onClick, set.GetTreasure);
			EventDelegate.Add(getKey.GetComponent<UIButton>().onClick, set.GetKey);

			GuildItemManager.Instance.ClearData();
			GuildItemManager.Instance.NewItem(BALANCE.GetClanBoxItemCode(2), 4, false);
			// Four keys of box code 2 are one short of the five an opening needs, so this click
			// only brings up the errorCode_11012 toast.
			TestWorld.Click(chest);
			Assert.Equal(Localization.Get("errorCode_11012"), TestWorld.Toast());

			// The added key makes five. After 1.5 seconds the open popup shows clanbox_open2, and
			// the log holds a ClanTreasureReward request with paramStr 2, the chest's number.
			GuildItemManager.Instance.NewItem(BALANCE.GetClanBoxItemCode(2), 1, false);
			TestWorld.Click(chest);
			EngineHost.Run(1.5f);
			Assert.Equal("clanbox_open2", set.transform.Find("pop_boxOpen").GetChild(0).GetComponent<UISprite>().spriteName);
			Assert.Contains("reward request " + CUserRewardPacket.eCTRewardType.ClanTreasureReward + " paramStr 2", log.ToString());

			TestWorld.Click(getKey);
			// Pump keeps running until the key request reaches the log; only then is its paramStr
			// 1 checked.
			TestWorld.Pump(() => log.ToString().Contains("reward request " + CUserRewardPacket.eCTRewardType.ClanTreasureKey));
			Assert.Contains("reward request " + CUserRewardPacket.eCTRewardType.ClanTreasureKey + " paramStr 1", log.ToString());
		}
		finally
		{
			Console.SetOut(console);
			// OfflineLogin runs in finally, so later tests do not start signed in at the server.
			NetManager.Instance.OfflineLogin();
		}
	}
}
