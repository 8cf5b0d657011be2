using System;
using System.IO;
using System.Linq;
using GameAsset;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The house's game-mode screens as the game-mode panel opens them (UI_GameMode.SetMode ->
/// UI_House.UIOn_...): each shows what its data offers and its start button starts that stage.
/// </summary>
public class GameModeScreensTests
{
	// A player on a new device in the house, with three knights in the game team.
	static UI_House House()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "modes-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		TestWorld.NewKnights(3);
		KnightManager knights = KnightManager.Instance;
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);
		for (int i = 0; i < 3; i++)
			knights.SetGameTeamId(i, knights.ltKnightPlayer[i].id);
		StageManager.Instance.SetRepeatMode(false);
		return GameObject.FindWithTag("ui").GetComponent<UI_House>();
	}

	[Fact]
	public void ExploreScreenShowsTheChapterAndStartsItsFirstStage()
	{
		House().UIOn_StageExplore();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.GameMode_Explore);
		AssetStageData first = AssetManager.Instance.StageList.FindStage(1, 1);

		Transform stages = set.Find("set_stage").GetChild(0).GetChild(0).GetChild(0);
		Assert.Equal("1 - 1", stages.GetChild(0).Find("txt_stage").GetComponent<UILabel>().text);
		Assert.Equal("1 - 6", stages.GetChild(5).Find("txt_stage").GetComponent<UILabel>().text);
		Assert.Equal(first._needHeart.ToString(), set.Find("set_stageStart/bt_stageStart/num_amount").GetComponent<UILabel>().text);

		// The glow sits on the chosen (first) stage's slot.
		Assert.Contains(stages.GetChild(0).Find("bg").Cast<Transform>(), t => t.name == "ef");

		set.GetComponent<UIStage_Explore>().StageStart();

		Assert.Equal(0, StageManager.Instance.m_gameMode);
		Assert.Equal(first.ID, StageManager.Instance.m_selectStageAsset.ID);
	}

	[Fact]
	public void ThePanelsExploreButtonOpensTheExploreScreen()
	{
		UI_House house = House();
		// The button pressed as the prefab joins it to the panel's SetMode, which reads the button's mode.
		Transform button = house.set_gameMode.Find("set1/bt_explore");
		EventDelegate.Add(button.GetComponent<UIButton>().onClick, house.set_gameMode.GetComponent<UI_GameMode>().SetMode);
		TestWorld.Click(button);
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.GameMode_Explore));
	}

	[Fact]
	public void PvpScreenFindsAnOpponentAndStartsTheMatch()
	{
		UI_House house = House();
		// The pvp team that the team screen saved.
		GuildManager.Instance.SetPvpKnightList(new System.Collections.Generic.List<short> { 1, 2, 3 });
		house.UIOn_StagePvp();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.GameMode_Pvp);
		UIStage_Pvp pvp = set.GetComponent<UIStage_Pvp>();
		Assert.False(set.Find("bt_stageStart").gameObject.activeSelf);

		pvp.SearchEnemy();
		Assert.Equal(3, PvpManager.Instance.enemyKnight.GetCount());
		Assert.True(set.Find("bt_stageStart").gameObject.activeSelf);
		Assert.Equal(KnightManager.Instance.AttackPointUI(PvpManager.Instance.enemyKnight.GetPvpPlayer(0)).ToString(), set.Find("set_cha_enemy").GetChild(0).GetComponent<UILabel>().text);

		pvp.StageStart();
		Assert.Equal(10, StageManager.Instance.m_gameMode);
	}

	// The weekly screen opened in the house, with today's weekly knights as the stage score load hands them over.
	static Transform Weekly()
	{
		UI_House house = House();
		PacketModel.CWeeklyKnight today = new PacketModel.CWeeklyKnight();
		today.week = (int)UserManager.Instance.GetServerTime().DayOfWeek;
		today.knightCodeList.Add(1);
		StageManager.Instance.SetWeeklyList(new System.Collections.Generic.List<PacketModel.CWeeklyKnight> { today });
		house.UIOn_Weekly();
		return UI_Control.Instance.GetUIObj(eGUISetID.Weekly);
	}

	[Fact]
	public void WeeklyScreenFixesTheStagesKnightFillsTheTeamAndStartsTheWeeklyStage()
	{
		Transform set = Weekly();
		UIStage_Weekly weekly = set.GetComponent<UIStage_Weekly>();
		AssetStageData stage = StageManager.Instance.GetWeekelyStageAsset();

		// The first slot holds the knight of the stage's job; two slots are still empty.
		Assert.Same(KnightManager.Instance.FindJob((short)stage._jobType1), KnightManager.Instance.GetWeeklyTeamPlayer(0));
		Assert.False(set.Find("bt_stageStart").gameObject.activeSelf);
		Assert.Equal("3 / 3", set.Find("bt_stageStart/num_amount").GetComponent<UILabel>().text);

		weekly.SelectKnightAuto();
		Assert.True(set.Find("bt_stageStart").gameObject.activeSelf);

		weekly.StageStart();
		Assert.Equal(12, StageManager.Instance.m_gameMode);
		Assert.Equal(stage.ID, StageManager.Instance.m_selectStageAsset.ID);
	}

	[Fact]
	public void WeeklyScreenShowsTheStartButtonAgainWhenASlotsPickIsRefused()
	{
		Transform set = Weekly();
		UIStage_Weekly weekly = set.GetComponent<UIStage_Weekly>();
		weekly.SelectKnightAuto();
		Assert.True(set.Find("bt_stageStart").gameObject.activeSelf);

		// The full team's second slot is pressed, and the knight list's pick is the stage's fixed knight.
		Transform slot = set.Find("set_cha").GetChild(1);
		EventDelegate.Add(slot.GetComponent<UIButton>().onClick, weekly.SelectKnight);
		TestWorld.Click(slot);
		Assert.False(set.Find("bt_stageStart").gameObject.activeSelf);
		weekly.SelectKnightConfirm(KnightManager.Instance.GetWeeklyTeamPlayer(0));

		Assert.True(set.Find("bt_stageStart").gameObject.activeSelf);
	}

	[Fact]
	public void DefenceScreenStartsTheDefenceStageWithItsTeamAndTheGuildKeepsThePlaysScore()
	{
		UI_House house = House();
		KnightManager knights = KnightManager.Instance;
		knights.SetDefenceJobIndex(new System.Collections.Generic.List<int> { knights.ltKnightPlayer[2].GetJobIndex(), knights.ltKnightPlayer[0].GetJobIndex(), knights.ltKnightPlayer[1].GetJobIndex() });
		house.UIOn_StageDefense();
		UI_Control.Instance.GetUIObj(eGUISetID.GameMode_Defense).GetComponent<UIStage_Defence>().StageStart();
		Assert.Equal((int)eGameMode.Defence, StageManager.Instance.m_gameMode);
		Assert.Equal((int)MAP_TYPE.DEFENCE, StageManager.Instance.m_selectStageAsset._mapType);

		// The defence team plays, and the play's score (the bosses' points) is the guild's once the play ends.
		EngineHost.Run(1f);
		Cha_Control cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
		Assert.Same(knights.ltKnightPlayer[2], cha.GetPlayer(0));
		for (int i = 0; i < 400 && !cha.IsFinishStage(); i++)
			EngineHost.Run(0.25f);
		EngineHost.Run(5f);
		int score = StageManager.Instance.GetPlayData().GetScore();
		Assert.True(score > 0);
		Assert.Equal(score, (int)GuildManager.Instance.GetData().defenseScore);
		Assert.Equal(score, (int)GuildManager.Instance.GetData().defenseBestScore);
		// A lower score is the latest one; the best stays.
		GuildManager.Instance.SetDefenseScore(score - 1);
		Assert.Equal(score - 1, (int)GuildManager.Instance.GetData().defenseScore);
		Assert.Equal(score, (int)GuildManager.Instance.GetData().defenseBestScore);
	}
}
