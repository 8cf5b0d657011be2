using System;
using System.Collections.Generic;
using System.IO;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens as the program opens them: by the house screen's UIOn_... (the house scene of the
/// host's table), and the stage's option screen as UI_ingame.UIOn_Option registers and starts it.
/// </summary>
public class ScreenTests
{
	[Fact]
	public void TeamScreenPutsKnightsInTheFreeSlotsAndSavesTheDefenceTeam()
	{
		UI_House house = TestWorld.House("screens");
		KnightManager knights = KnightManager.Instance;
		knights.ClearData();
		knights.CreateKnight(knights.GetCreatePlayer(0, 30001001));
		knights.CreateKnight(knights.GetCreatePlayer(0, 30001002));
		house.UIOn_StageDefense();
		house.UIOn_TeamSet();
		Transform defence = UI_Control.Instance.GetUIObj(eGUISetID.GameMode_Defense);
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.TeamSet);
		Transform roster = set.Find("set_knightPosess").GetChild(0);
		Transform team = set.Find("set_cha_ready").GetChild(0);

		TestWorld.Click(roster.GetChild(0));
		Assert.False(team.GetChild(0).Find("num_count").gameObject.activeSelf);
		Assert.Equal("2", team.GetChild(1).Find("num_count").GetComponent<UILabel>().text);

		// The same knight twice, or a roster slot with no knight, adds nothing.
		TestWorld.Click(roster.GetChild(0));
		TestWorld.Click(roster.GetChild(5));
		Assert.True(team.GetChild(1).Find("num_count").gameObject.activeSelf);

		// A team short of the open slots is not saved.
		set.GetComponent<UI_TeamSet>().SaveTeam();
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.TeamSet));

		TestWorld.Click(roster.GetChild(1));
		set.GetComponent<UI_TeamSet>().SaveTeam();
		Assert.Equal(new List<int> { 1, 2 }, knights.GetDefenceJobIndex());
		Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.TeamSet));
		// The defence screen shows the saved team again.
		Assert.Equal(knights.FindJob(2).level.ToString(), defence.Find("set_team/slot1/num_level").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TeamScreenAutoSetShowsTheDefenceTeamItSaves()
	{
		UI_House house = TestWorld.House("screens");
		TestWorld.NewKnights(2);
		house.UIOn_StageDefense();
		house.UIOn_TeamSet();
		UI_TeamSet teamSet = UI_Control.Instance.GetUIObj(eGUISetID.TeamSet).GetComponent<UI_TeamSet>();

		// Saving right after the auto pick keeps the team the auto pick saved.
		teamSet.AutoSet();
		List<int> auto = KnightManager.Instance.GetDefenceJobIndex();
		teamSet.SaveTeam();
		Assert.Equal(auto, KnightManager.Instance.GetDefenceJobIndex());
	}

	[Fact]
	public void OptionScreenSwitchesTheLanguage()
	{
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		SceneManager.Instance.SetScene(eSceneType.None);
		Localization.language = "English";
		// Registered and started as the stage's UI_ingame.UIOn_Option does.
		Transform set = GameManager.Instance.ResourcesLoadGUI(new GameObject("UI Root"), "UI/set_option");
		UI_Control.Instance.RegistUI(eGUISetID.OptionInfo, eTwinUI_Type.Active, eGUILayer.Main1, set, set, "OnStartOptionUI", "OnCloseOptionUI");
		UI_Control.Instance.StartUI(eGUISetID.OptionInfo);
		UI_Option option = set.GetComponent<UI_Option>();
		Assert.Equal("icon_Eng", set.Find("language/icon_language").GetComponent<UISprite>().spriteName);

		option.ShowLanguageUI();
		Transform languages = set.Find("set_popup_language").GetChild(0);
		Assert.Equal(11, languages.childCount);
		Transform japanese = languages.GetChild(2);
		Assert.Equal("icon_Jpn", japanese.GetChild(0).GetComponent<UISprite>().spriteName);

		TestWorld.Click(japanese);
		Assert.Equal("Japanese", Localization.language);
		Assert.Equal("icon_Jpn", set.Find("language/icon_language").GetComponent<UISprite>().spriteName);
		Assert.False(set.Find("set_popup_language").gameObject.activeSelf);
		Localization.language = "English";
	}

	[Fact]
	public void ShopListsTheGoldGoodsOfItsTable()
	{
		TestWorld.House("screens").UIOn_Shop_Gold();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Shop);

		Transform goods = set.GetChild(0).GetChild(1).GetChild(0);
		Assert.Equal(6, goods.childCount);
		Assert.Equal("10,000", goods.GetChild(0).Find("txt_title").GetComponent<UILabel>().text);
		Assert.Equal("600,000", goods.GetChild(5).Find("txt_title").GetComponent<UILabel>().text);
		Assert.Equal("400", goods.GetChild(5).Find("set_cost/num_cost").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ChatWindowSendsTheTypedLineAndShowsItInTheNormalChannel()
	{
		UI_House house = TestWorld.House("screens");
		PrinoNia.NetChat.Instance.Connect(7, 0);
		// The chat opens from guild level 5; its window is the chatting set's first child.
		GuildManager.Instance.SetLevel(5, (int)GuildManager.SaveData.NONE);
		house.RefreshGuildLevel();
		house.UIOn_Chatting();
		UI_ConsoleWindow window = UI_Control.Instance.GetScriptObj(eGUISetID.Chatting).GetComponent<UI_ConsoleWindow>();

		window.InputDirect("hello all");
		window.OnSubmit();
		Assert.Equal(string.Empty, window.GetComponent<UIInput>().value);
		Assert.Contains("hello all", GameManager.Instance.ConsoleTextList[GameManager.Instance.ConsoleTextList.size - 1]);

		// Whisper mode, then back to the normal channel, whose lines the window lists again.
		window.SetMode_Direct((int)UI_ConsoleWindow.eCHAT_MODE.MODE_WHISPER);
		window.SetMode_Direct((int)UI_ConsoleWindow.eCHAT_MODE.MODE_NORMAL);
		Assert.Contains("hello all", window.textList.textLabel.text);
	}

	[Fact]
	public void ItemDetailPopupStacksTheAbilityLinesAroundItsMiddle()
	{
		// The equipment screens fill it once the house has opened it.
		TestWorld.House("screens").UIOn_PopDetail();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Popup_Detail);
		UI_PopupDetail popup = set.GetComponent<UI_PopupDetail>();
		Transform lines = set.Find("txt_ability");

		Assert.True(popup.SetAbilityText(0, true, "Attack +10"));
		Assert.True(popup.SetAbilityText(1, true, "Defence +5"));
		Assert.True(popup.SetAbilityText(2, true, "HP +30"));
		Assert.Equal("Defence +5", lines.GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(0f, 28f, 0f), lines.GetChild(0).localPosition);
		Assert.Equal(Vector3.zero, lines.GetChild(1).localPosition);
		Assert.Equal(new Vector3(0f, -28f, 0f), lines.GetChild(2).localPosition);
		// The popup has six lines; a seventh is refused.
		Assert.False(popup.SetAbilityText(6, true, "Speed +1"));

		UI_Control.Instance.CloseUI(eGUISetID.Popup_Detail);
		Assert.False(set.gameObject.activeSelf);
	}
}
