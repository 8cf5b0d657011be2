using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuCharacterListTests
{
	[Fact]
	public void TheHouseStripHasASlotPerKnightThenTheBuyButtonAndASlotMakesItsKnightTheMainOne()
	{
		// A player on a new device, with saved data of its own.
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens2-" + System.Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		TestWorld.NewKnights(3);
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);
		Transform menu = GameObject.FindWithTag("ui").GetComponent<UI_House>().menu_character.transform;

		List<Transform> slots = new List<Transform>();
		Transform buy = null;
		for (int i = 0; i < menu.childCount; i++)
		{
			Transform child = menu.GetChild(i);
			if (child.name == "bt_select_character(Clone)")
				slots.Add(child);
			else if (child.name == "bt_select_character_empty(Clone)")
				buy = child;
		}
		Assert.Equal(3, slots.Count);
		Assert.Equal(new Vector3(110, 0, 0), slots[1].localPosition);
		Assert.Equal(new Vector3(330, 0, 0), buy.localPosition);

		slots[1].SendMessage("OnClick");
		Assert.Same(KnightManager.Instance.FindSlot(1), KnightManager.Instance.GetMainKnight());
		Assert.NotSame(KnightManager.Instance.FindSlot(0), KnightManager.Instance.GetMainKnight());
	}

	[Fact]
	public void TutorialStepOneMarksTheNewKnightButtonUntilTheListHoldsItsThirdKnight()
	{
		// A new player back from the tutorial stage: one knight, the start gold, tutorial step 1.
		TestWorld.NewDevice("tutorial1");
		UI_Control.Instance.ClearData();
		TestWorld.NewKnights(1);
		TalvoLio.GuildManager.Instance.SetGold(BALANCE.StartGuildGold, 0);
		GameManager.Instance.StartTutorial();
		GameManager.Instance.CompleteTutorialIndex();
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);
		UI_House house = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		Transform buy = house.menu_character.transform.Find("bt_select_character_empty(Clone)");
		Assert.Same(buy, house.mark_tutorial.parent);
		Assert.True(house.mark_tutorial.gameObject.activeSelf);
		// Step 1's screen lock holds: the explore screen waits.
		house.UIOn_StageExplore();
		Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.GameMode_Explore));

		// The first new knight (Berserker, 100 gold) is the list's knight 1: still step 1.
		TestWorld.Click(buy);
		Assert.Equal(2, KnightManager.Instance.GetCount());
		Assert.Equal(BALANCE.StartGuildGold - 100, TalvoLio.GuildManager.Instance.GetGold());
		Assert.Equal(1, GameManager.Instance.GetTutorialIndex());

		// The second (Sorceress) is knight 2 (_con_chaCount): step 1 is done, the explore screen of step 2 opens.
		TestWorld.Click(buy);
		Assert.NotNull(KnightManager.Instance.FindCode(30001007));
		Assert.Equal(2, GameManager.Instance.GetTutorialIndex());
		Assert.NotSame(buy, house.mark_tutorial.parent);
		house.UIOn_StageExplore();
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.GameMode_Explore));
	}
}
