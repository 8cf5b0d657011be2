using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The option screen as a stage opens it (UI_ingame.UIOn_Option), through the login screen that a start shows.
/// </summary>
public class UI_OptionTests
{
	// A player from the logo to the login screen, then in a stage with its options open.
	static UI_Option Options()
	{
		EngineHost.LoadFirstScene("UI_CI");
		EngineHost.Run(3f);
		UI_Control.Instance.ClearData();
		SceneManager.Instance.InitDefaultData(false);
		StageManager.Instance.SetStageMode(StageManager.MODE_NORMAL, GameAsset.AssetManager.Instance.StageList.FindStage(1, 1));
		// The stage's opening: the options wait for the play to start.
		EngineHost.Run(17f);
		GameObject.FindWithTag("ui").GetComponent<UI_ingame>().UIOn_Option();
		return UI_Control.Instance.GetUIObj(eGUISetID.OptionInfo).GetComponent<UI_Option>();
	}

	[Fact]
	public void ALogOutLeavesTheGameRunningAndTheSignInsOffered()
	{
		TestWorld.NewDevice("option");
		UserManager.Instance.SetAccountType(ACCOUNT_TYPE.ACCOUNT_GPGS);
		UserManager.Instance.SetLoginAuthToken("token");
		UI_Option option = Options();
		Assert.Equal(0f, Time.timeScale);

		option.LogOut();
		EngineHost.Run(3f);

		Assert.Equal(1f, Time.timeScale);
		Assert.False(UserManager.Instance.HasLoginAuthToken());
		Assert.True(GameObject.Find("LogIn").GetComponent<UI_LogIn>().loginbox.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheMusicVolumeSlidIsTheOneTheMusicReads()
	{
		TestWorld.NewDevice("option");
		UI_Option option = Options();
		// The slider as its prefab joins it; the music (GetVolmue) reads the volume through Crypto.
		UISlider slider = option.transform.Find("bgm/Slider").GetComponent<UISlider>();
		EventDelegate.Add(slider.onChange, option.SetVolumeBGM);
		slider.value = 0.2f;

		Assert.Equal(0.2f, Crypto.GetPrefsFloat("volume_bgm", 0.5f));
	}

	[Fact]
	public void TheLanguageChosenComesBackAtTheNextStart()
	{
		TestWorld.NewDevice("option");
		UI_Option option = Options();
		option.ShowLanguageUI();
		TestWorld.Click(option.transform.Find("set_popup_language").GetChild(0).GetChild(0));
		Assert.Equal("Korean", Localization.language);

		// The next start: the same saved data, the language not chosen yet.
		EngineHost.Reset();
		Host.SceneTable.Register();
		Localization.language = null;
		EngineHost.LoadFirstScene("UI_CI");
		EngineHost.Run(3f);

		Assert.Equal("icon_Kor", GameObject.Find("LogIn").transform.Find("bt_language/icon_language").GetComponent<UISprite>().spriteName);
	}
}
