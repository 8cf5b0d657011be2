/*
 * Checks GameManager: the tutorial index runs from 0 to 27 and then becomes -1, a step can wait
 * for a guild level, a yes/no popup runs only one action and closes, the error toast hides by
 * itself, and MoveScene passes through the UI_Dummy loading screen to the named scene.
 */
using TalvoLio;
using UnityEngine;
using Xunit;

public class GameManagerTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts after EngineHost.Reset.
	/// </summary>
	public GameManagerTests()
	{
		EngineHost.Reset();
	}

	[Fact]
	public void TutorialRunsThroughEveryStepAndThenEnds()
	{
		Crypto.SetDefaultKey();
		GameManager gm = GameManager.Instance;
		// The test expects no step to wait for the guild level once it is 19.
		GuildManager.Instance.SetLevel(19, (int)GuildManager.SaveData.NONE);
		gm.StartTutorial();
		Assert.Equal(0, gm.GetTutorialIndex());

		for (int step = 1; step <= 27; step++)
		{
			gm.CompleteTutorialIndex();
			Assert.Equal(step, gm.GetTutorialIndex());
		}
		// The 28th completion ends the tutorial at -1, and a completion after the end must leave
		// it at -1.
		gm.CompleteTutorialIndex();
		Assert.Equal(-1, gm.GetTutorialIndex());

		gm.CompleteTutorialIndex();
		Assert.Equal(-1, gm.GetTutorialIndex());
	}

	[Fact]
	public void ATutorialStepWaitsForItsGuildLevel()
	{
		Crypto.SetDefaultKey();
		GameManager gm = GameManager.Instance;
		GuildManager.Instance.SetLevel(1, (int)GuildManager.SaveData.NONE);
		gm.StartTutorial();
		for (int step = 0; step < 5; step++)
			gm.CompleteTutorialIndex();
		// Step 5 starts at guild level 2: until then no step is in progress and none completes.
		Assert.Equal(-1, gm.GetTutorialIndex());
		// A completion while no step is in progress must not move the tutorial; raising the level
		// to 2 must then start step 5.
		gm.CompleteTutorialIndex();
		GuildManager.Instance.SetLevel(2, (int)GuildManager.SaveData.NONE);
		Assert.Equal(5, gm.GetTutorialIndex());
	}

	[Fact]
	public void YesNoPopupRunsOnlyTheChosenActionAndCloses()
	{
		GameManager gm = GameManager.Instance;
		int yes = 0, no = 0;
		gm.CommonPopup(GameManager.eCommonPopupType.YESNO, "Sell it?", () => yes++, () => no++);
		Assert.True(gm.IsPopupOn());
		Assert.True(gm.GetPopUpYesButton().gameObject.activeSelf);

		// PopupYes must close the popup and run only the yes action, exactly once.
		gm.PopupYes();
		Assert.False(gm.IsPopupOn());
		Assert.Equal(1, yes);
		Assert.Equal(0, no);

		// The back key on a popup answers no.
		gm.CommonPopup(GameManager.eCommonPopupType.YESNO, "Sell it?", () => yes++, () => no++);
		gm.ClosePopup();
		Assert.Equal(1, yes);
		Assert.Equal(1, no);
	}

	[Fact]
	public void ErrorToastShowsTheTextAndGoesByItself()
	{
		GameManager gm = GameManager.Instance;
		gm.SimpleError_Direct("Fill message please.");
		GameObject toast = GameObject.Find("set_toast");
		Assert.Equal("Fill message please.", toast.transform.Find("txt_msg").GetComponent<UILabel>().text);
		Assert.False(gm.IsPopupOn());

		EngineHost.Run(2.5f);
		Assert.False(toast.activeSelf);
	}

	[Fact]
	public void MoveSceneGoesThroughTheLoadingScreenToTheNamedScene()
	{
		EngineHost.Reset();
		Host.SceneTable.Register();
		GameManager.Instance.MoveScene("UI_CI");
		Assert.Equal("UI_CI", GameManager.Instance.nextSceneName);

		// One frame in, the loading screen's UI_Dummy must exist; by 0.5 s it must be gone, UI_CI
		// must be up and nextSceneName must be cleared.
		EngineHost.Step();
		Assert.NotNull(Object.FindObjectOfType<UI_Dummy>());

		EngineHost.Run(0.5f);
		Assert.Null(Object.FindObjectOfType<UI_Dummy>());
		Assert.NotNull(Object.FindObjectOfType<UI_CI>());
		Assert.Equal(string.Empty, GameManager.Instance.nextSceneName);
	}
}
