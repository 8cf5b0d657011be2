/*
 * Drives the undead stage screen from the House scene: with a full team of three and one ticket
 * item, picking the first listed stage and starting it sets the undead game mode and the matching
 * stage asset.
 */
using TalvoLio;
using UnityEngine;
using Xunit;

public class UIStage_UndeadTests
{
	[Fact]
	public void UndeadScreenStartsThePickedStageWithAFullTeamAndATicket()
	{
		// A player on a new device, with saved data of its own.
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens2-" + System.Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		TestWorld.NewKnights(3);
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);
		// All three team slots are filled, and item 10012004 is added once; the test's name
		// presents these as the full team and the ticket that StageStart needs.
		for (int i = 0; i < 3; i++)
			KnightManager.Instance.SetGameTeamId(i, KnightManager.Instance.ltKnightPlayer[i].id);
		GuildItemManager.Instance.NewItem(10012004, 1, false);
		StageManager.Instance.SetRepeatMode(false);

		// The game-mode panel opens it (UI_GameMode -> UI_House.UIOn_StageUndead).
		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_StageUndead();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.GameMode_Undead);
		Transform stages = set.Find("set_stage");
		Transform first = null;
		for (int i = 0; i < stages.childCount; i++)
			if (stages.GetChild(i).name == "bt_stage(Clone)") { first = stages.GetChild(i); break; }
		// The first cloned stage button is labelled "1"; other children of set_stage are skipped
		// by name.
		Assert.Equal("1", first.Find("txt_stage").GetComponent<UILabel>().text);

		// Clicking the button selects its stage, and StageStart then starts with that selection.
		first.SendMessage("OnClick");
		set.GetComponent<UIStage_Undead>().StageStart();

		// 14 is the game mode value the screen sets; the stage id must match the clicked stage.
		Assert.Equal(14, StageManager.Instance.m_gameMode);
		Assert.Equal(110080101, StageManager.Instance.m_selectStageAsset.ID);
	}
}
