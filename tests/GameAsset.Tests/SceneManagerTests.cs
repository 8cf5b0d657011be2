using PrinoNia;
using TalvoLio;
using Xunit;

public class SceneManagerTests
{
	// Offline: the login clears the user's data, the house loads it once, and a move between the house and a
	// stage doesn't load it again.
	[Fact]
	public void LoginClearsTheDataAndTheHouseLoadsItOnce()
	{
		Crypto.SetDefaultKey();
		NetManager.Instance.OfflineLogin();
		SceneManager scenes = SceneManager.Instance;
		scenes.InitDefaultData(false);
		scenes.SaveUserData();
		scenes.SetScene(eSceneType.None);

		scenes.StartScene(eSceneType.Login);
		Assert.True(scenes.IsLogin());
		Assert.Equal(0, KnightManager.Instance.GetCount());

		scenes.StartScene(eSceneType.House);
		Assert.True(scenes.IsHouse());
		Assert.Equal(1, KnightManager.Instance.GetCount());

		KnightManager.Instance.ClearData();
		scenes.StartScene(eSceneType.Game);
		Assert.True(scenes.IsGameScene());
		Assert.Equal(0, KnightManager.Instance.GetCount());
	}
}
