using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start, through the scenes and screens of the host's table as the program opens them: the
/// logo, the login screen with its nickname page, and the house screen.
/// </summary>
public class StartTests
{
	[Fact]
	public void TheLogInScreenRefusesAnEmptyNickname()
	{
		TestWorld.NewDevice("start");
		EngineHost.LoadFirstScene("LogIn");
		EngineHost.Step();
		UI_LogIn login = GameObject.Find("LogIn").GetComponent<UI_LogIn>();

		login.nickname.value = string.Empty;
		login.SetNickName();

		Transform toast = GameObject.Find("GameManager").transform.Find("set_toast");
		Assert.True(toast.gameObject.activeSelf);
		Assert.Equal(Localization.Get("errorCode_20001"), toast.Find("txt_msg").GetComponent<UILabel>().text);
		EngineHost.Run(1f);
		Assert.Equal("LogIn", GameObject.FindWithTag("ui").name);
	}

	[Fact]
	public void TheLogoLeadsToTheLogInScreenAndItToTheHouse()
	{
		TestWorld.NewDevice("start");
		EngineHost.LoadFirstScene("UI_CI");
		EngineHost.Run(2f);
		UI_LogIn login = GameObject.Find("LogIn").GetComponent<UI_LogIn>();

		login.OfflineBtnClick();
		EngineHost.Run(1f);

		GameObject ui = GameObject.FindWithTag("ui");
		Assert.Equal("House", ui.name);
		Assert.Single(ui.GetComponents<UI_House>());
	}

	[Fact]
	public void TheHouseOpensTheWorldMap()
	{
		TestWorld.NewDevice("start");
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();
		UI_House house = GameObject.FindWithTag("ui").GetComponent<UI_House>();

		house.UIOn_World();
		EngineHost.Step();

		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.World));
		Transform world = UI_Control.Instance.GetUIObj(eGUISetID.World);
		Assert.True(world.gameObject.activeInHierarchy);
		Assert.Single(world.GetComponents<UI_World>());
		Assert.Equal(Localization.Get("World Map1"), world.Find("txt_title").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ANewPlayersStoryLeadsThroughTheTutorialStageToTheHouse()
	{
		TestWorld.NewDevice("start");
		TalvoLio.SceneManager.Instance.InitDefaultData(false);
		EngineHost.LoadFirstScene("Intro");
		EngineHost.Step();

		GameObject.Find("Intro").SendMessage("Skip");
		EngineHost.Run(5f);
		Assert.Equal("Stage", GameObject.FindWithTag("Player").name);

		// The tutorial stops the clock with its finger on a full skill's portrait until the player
		// presses it; after the last cast its boss dies and the stage is won, well before its three
		// maps' time (150 s) runs out.
		Transform finger = GameObject.FindWithTag("ui").GetComponent<UI_ingame>().mark_finger;
		bool pressed = false;
		for (int s = 0; s < 60 && GameObject.FindWithTag("ui").name == "Stage"; s++)
		{
			EngineHost.Run(1f);
			if (finger == null || !finger.gameObject.activeInHierarchy) continue;
			TestWorld.Click(finger.parent.parent);
			pressed = true;
		}
		Assert.True(pressed);
		EngineHost.Run(5f);
		Assert.Single(GameObject.FindWithTag("ui").GetComponents<UI_House>());
	}
}
