using System;
using System.IO;
using GameServer;
using PrinoNia;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena screen as the game-mode panel opens it (UI_House.UIOn_StageArena), in network play:
/// its ladder comes from the stand-in server, on the port that the settings in Resources/Script
/// point at.
/// </summary>
public class UI_ArenaTests
{
	static void SignIn(string accountId)
	{
		int before = NetWriter.UserID;
		TNetPacket<NetLogin>.Instance.AccountRegistAuth((int)eLoginType.DIRECT, 0, accountId, "secret");
		TestWorld.Pump(() => NetWriter.UserID != before && NetManager.Instance.IsNetworkPlay());
	}

	[Fact]
	public void ArenaScreenShowsTheServersLadderAndStartsTheFightOnTheOwnStep()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "arena-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		using StandInServer server = new StandInServer(8765);
		server.Start();
		GameManager.Instance.SetServer((int)Server.Global);
		KnightManager knights = KnightManager.Instance;
		try
		{
			// A rival, named, with a knight saved on the server.
			SignIn("arena_rival");
			ActionParam name = new ActionParam();
			name["ServerID"] = GameSetting.Instance.GameSvID;
			name["NickName"] = "rival";
			name["RewardCode"] = 0;
			bool named = false;
			GameAction.Send(defActionType.CreateUser, name, false, (eNetReceiveType type, GameAction action) => named = true);
			TestWorld.Pump(() => named);
			knights.ClearData();
			knights.CreateKnight(knights.GetCreatePlayer(0, 30001002));
			knights.Save_KnightData(0, 30001002);
			EngineHost.Step();

			// The player, on the ladder's first step, with three knights in the game team.
			SignIn("arena_player");
			UI_Control.Instance.ClearData();
			TestWorld.NewKnights(3);
			EngineHost.LoadFirstScene("House");
			EngineHost.Run(1f);
			for (int i = 0; i < 3; i++)
				knights.SetGameTeamId(i, knights.ltKnightPlayer[i].id);

			GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_StageArena();
			Transform set = UI_Control.Instance.GetUIObj(eGUISetID.GameMode_Arena);
			UI_Arena arena = set.GetComponent<UI_Arena>();
			arena.RefreshList();
			TestWorld.Pump(() => set.Find("set_stageStart").gameObject.activeSelf);

			Transform first = set.Find("set_stage").GetChild(0);
			Assert.Equal("rival", first.Find("txt_name").GetComponent<UILabel>().text);
			Assert.Equal("1", first.Find("set_active/portrait").GetChild(0).GetChild(0).GetComponent<UILabel>().text);
			Assert.True(set.Find("set_stageStart").gameObject.activeSelf);

			// The start waits for the server's answer (5000).
			arena.StageStart();
			TestWorld.Pump(() => StageManager.Instance.m_gameMode == 19);
			Assert.Equal(19, StageManager.Instance.m_gameMode);
			Assert.Equal(110040102, StageManager.Instance.m_selectStageAsset.ID);
		}
		finally
		{
			// The next tests play offline.
			NetManager.Instance.OfflineLogin();
			EngineHost.Reset();
		}
	}
}
