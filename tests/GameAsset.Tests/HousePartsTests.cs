using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The house's own parts as its buttons reach them: the knight details (UI_House.set_character_info),
/// their rank-up panel, the game-mode panel (set_gameMode), the book's item detail and a knight's work
/// at a building.
/// </summary>
public class HousePartsTests
{
	static UI_House House()
	{
		UI_Control.Instance.ClearData();
		TestWorld.NewDevice("house-parts");
		TestWorld.NewKnights(3);
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);
		return GameObject.FindWithTag("ui").GetComponent<UI_House>();
	}

	static Cha_Control_House Control() => GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();

	[Fact]
	public void KnightDetailsLevelTheMainKnightUp()
	{
		UI_House house = House();
		GuildManager.Instance.SetGold(5000, (int)GuildManager.SaveData.NONE);
		Control().OpenMainChaDetail();

		house.set_character_info.SendMessage("LevelUp");
		EngineHost.Run(1f);

		Assert.Equal(2, KnightManager.Instance.selectPlayer.level);
		Assert.Equal(3200, GuildManager.Instance.GetGold());
	}

	[Fact]
	public void RankUpPanelOpensDrawnForTheKnightAndCloses()
	{
		UI_House house = House();
		Control().OpenMainChaDetail();

		house.set_character_info.SendMessage("OpenLevelGgradeUp");
		Transform panel = UI_Control.Instance.GetUIObj(eGUISetID.LevelGradeUp);
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.LevelGradeUp));
		Assert.Equal("20", panel.Find("num_toLV").GetComponent<UILabel>().text);

		house.set_character_info.GetComponent<InvenKnightEquip>().CloseLevelGgradeUp();
		Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.LevelGradeUp));
	}

	[Fact]
	public void GameModeSubMenuOpensFromGuildLevelFive()
	{
		UI_House house = House();
		house.set_gameMode.SendMessage("ShowSubMenu");
		Assert.False(house.set_gameMode.Find("set2").gameObject.activeSelf);

		GuildManager.Instance.SetLevel(5, (int)GuildManager.SaveData.NONE);
		house.set_gameMode.SendMessage("ShowSubMenu");
		Assert.True(house.set_gameMode.Find("set2").gameObject.activeSelf);
	}

	[Fact]
	public void BookItemOpensItsDetail()
	{
		UI_House house = House();
		house.UIOn_Book();
		Transform book = UI_Control.Instance.GetUIObj(eGUISetID.Book);
		// The equipment history's reply (EquipHistoryManager, action 2025): nothing collected yet.
		book.GetComponent<UI_Book>().ShowGiftUI_CB(0, 0, new System.Collections.Generic.List<int>());
		EngineHost.Step();

		ButtonHelper_Long item = book.GetComponentInChildren<ButtonHelper_Long>();
		TestWorld.Click(item.transform);

		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.Popup_Detail));
		string name = Localization.Get(GameAsset.AssetManager.Instance.EquipList.FindName((int)item.index));
		Assert.StartsWith(name, UI_Control.Instance.GetUIObj(eGUISetID.Popup_Detail).Find("txt_title").GetComponent<UILabel>().text);
	}

	[Fact]
	public void WorkAtABuildingEndsWithItsReward()
	{
		House();
		// The new guild's buildings.
		BuildManager.Instance.SetDefaultBuild(false);
		// The knight list's first slot makes its knight the main one.
		KnightPlayer knight = KnightManager.Instance.ltKnightPlayer[0];
		Control().SelectMainKnight(knight, false);
		HiBuildData build = BuildManager.Instance.FindID(5);
		int energy = knight.GetActionEnergy(), points = build.GetPoint();

		// A tap on the building (house_5) sends the main knight to work there.
		Control().ButtonCharacterAction(5, false);
		EngineHost.Run(10f);
		Control().ValidActionComplete();
		EngineHost.Run(3f);

		Assert.Equal(energy - build.m_Assset._requireEnergy, knight.GetActionEnergy());
		Assert.True(build.GetPoint() < points);
	}
}
