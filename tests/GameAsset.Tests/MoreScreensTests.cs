/*
 * Drives whole screens through the engine host, as a player would. Each test points GAME_DATA_DIR
 * at a new temporary folder, registers the scene table and loads a scene. It then calls the same
 * UI entry points a button would, or sends OnClick to the widgets. Results are read back both from
 * the managers and from the labels and active flags of the built UI objects.
 */
using System;
using System.IO;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// More screens as the program opens them: the guild quest (UI_House.UIOn_Quest), the team of the
/// house's battle-ready panel (UI_House.BattleReady), and the story of a new player (the Intro scene).
/// </summary>
public class MoreScreensTests
{
	// A player on a new device with three knights of its own, in the house of the host's table.
	static UI_House House()
	{
		// A unique data folder per call gives each test a device with no saved data, so runs
		// cannot see each other's saves.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "screens3-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		// UI_Control is a singleton, so UI objects cached from an earlier test are dropped before
		// the scene is built again.
		UI_Control.Instance.ClearData();
		TestWorld.NewKnights(3);
		EngineHost.LoadFirstScene("House");
		// One simulated second lets the House scene finish starting up before its UI_House
		// component is looked up through the "ui" tag.
		EngineHost.Run(1f);
		return GameObject.FindWithTag("ui").GetComponent<UI_House>();
	}

	[Fact]
	public void GuildQuestListsTheKnightsItAsksForAndSendingThemRaisesTheGuildLevel()
	{
		UI_House house = House();
		// The quest of guild level 5 asks for one knight of grade 2 and level 25 or more.
		GuildManager.Instance.SetLevel(5, (int)GuildManager.SaveData.NONE);
		KnightPlayer fit = KnightManager.Instance.ltKnightPlayer[1];
		// Only the second knight is raised to level 25, so exactly one row is expected in the
		// quest list.
		fit.SetDefaultKnight(25, 10);

		house.UIOn_Quest();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.GuildQuest);
		UI_GuildQuest quest = set.GetComponent<UI_GuildQuest>();
		Transform rows = quest.obj_scrollViewQuest.transform;
		Assert.Equal(1, rows.childCount);
		Transform row = rows.GetChild(0);
		Assert.Equal(fit.GetCharName(), row.Find("txt_knight_name").GetComponent<UILabel>().text);
		// The level label sits two children deep inside the row's character button and shows the
		// knight's level as text.
		Assert.Equal("25", row.Find("bt_select_character").GetChild(1).GetChild(0).GetComponent<UILabel>().text);

		row.Find("bt_select").SendMessage("OnClick");
		Assert.True(row.Find("bt_selected").gameObject.activeSelf);
		// Once a fit knight is selected, the conscription label turns white.
		Assert.Equal(Color.white, set.Find("bt_conscription/animation/spr_bg/txt_conscription").GetComponent<UILabel>().color);

		quest.BtnClick_Levelup();
		// Sending the selected knight raises the guild from 5 to 6, and the house's main shortcut
		// label updates to match.
		Assert.Equal(6, GuildManager.Instance.GetLevel());
		Assert.Equal("6", house.shortCut_main_c2.Find("num_LV").GetComponent<UILabel>().text);
	}

	[Fact]
	public void SelectTeamShowsTheKnightPickedFromTheListInTheGameTeam()
	{
		UI_House house = House();
		// An id of 0 clears each team slot, so the team starts empty and the plus button shows its
		// empty-slot child.
		for (int i = 0; i < 3; i++)
			KnightManager.Instance.SetGameTeamId(i, 0);

		house.BattleReady(true, false);
		Transform plus = house.script_selectTeam.bt_plus;
		Assert.True(plus.GetChild(0).GetChild(1).gameObject.activeSelf);

		Transform menu = house.menu_character.transform;
		Transform slot = null;
		// The character list holds other children besides the cloned character buttons, so the
		// first clone is searched for by name.
		for (int i = 0; i < menu.childCount && slot == null; i++)
			if (menu.GetChild(i).name == "bt_select_character(Clone)")
				slot = menu.GetChild(i);
		slot.SendMessage("OnClick");

		KnightPlayer picked = KnightManager.Instance.FindSlot(0);
		// The knight in slot 0 becomes team member 0, and the plus button's empty-slot child is
		// hidden.
		Assert.Same(picked, KnightManager.Instance.GetGameTeamPlayer(0));
		Assert.False(plus.GetChild(0).GetChild(1).gameObject.activeSelf);
		Transform card = house.script_selectTeam.transform.Find("bt_chaInfo(Clone)").GetChild(0);
		Assert.Equal(picked.GetCharName(), card.GetChild(1).GetComponent<UILabel>().text);
		// The total attack label shows AttackPointUI of the single team member.
		Assert.Equal(KnightManager.Instance.AttackPointUI(picked).ToString(), house.txt_totalAtk.text);
	}

	[Fact]
	public void IntroSkipGoesToTheTutorialStageWithTheThreeDefaultKnights()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "screens3-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		// Clearing the temporary knights means the three checked below can only come from the
		// intro's Skip.
		KnightManager.Instance.ClearTempKnightPlayer();
		EngineHost.LoadFirstScene("Intro");
		// One frame lets the Intro scene create its objects before they are looked up by name.
		EngineHost.Step();

		GameObject.Find("Intro").GetComponent<UI_Intro>().Skip();

		Assert.Equal((int)eGameMode.Tutorial3Char, StageManager.Instance.m_gameMode);
		Assert.Same(GameAsset.AssetManager.Instance.StageList.FindStage(1, 1), StageManager.Instance.m_selectStageAsset);
		// The knight codes are compared in order, so the order of the temporary knight slots
		// counts as well.
		Assert.Equal(30001001, (int)KnightManager.Instance.GetTempKnightPlayer(0).code);
		Assert.Equal(30001011, (int)KnightManager.Instance.GetTempKnightPlayer(1).code);
		Assert.Equal(30001009, (int)KnightManager.Instance.GetTempKnightPlayer(2).code);
	}
}
