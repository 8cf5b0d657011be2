using System;
using System.IO;
using GameServer;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The login screen's social sign-in, through the project's wrapper of the sign-in SDK and the
/// account server (the stand-in server on the port that the settings in Resources/Script point at).
/// </summary>
public class SignInTests
{
	[Fact]
	public void FacebookSignInOnTheLogInScreenEndsSignedInUnderANewId()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "signin-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		using var server = new StandInServer(8765);
		server.Start();
		GameManager.Instance.SetServer((int)Server.Global);
		EngineHost.LoadFirstScene("LogIn");
		EngineHost.Step();
		UI_LogIn login = GameObject.Find("LogIn").GetComponent<UI_LogIn>();
		string oldName = UserManager.Instance.AccountName;
		string oldToken = UserManager.Instance.LoginAuthToken;

		login.FacebookLoginClick();
		for (int i = 0; i < 20 && UserManager.Instance.LoginAuthToken == oldToken; i++)
			EngineHost.Step();

		Assert.NotEqual(oldToken, UserManager.Instance.LoginAuthToken);
		Assert.False(string.IsNullOrEmpty(UserManager.Instance.AccountName));
		Assert.NotEqual(oldName, UserManager.Instance.AccountName);
		Assert.Equal(ACCOUNT_TYPE.ACCOUNT_FACEBOOK, UserManager.Instance.AccountType);
		Assert.True(UserManager.Instance.UserId > 0);
	}

	[Fact]
	public void BbmButtonSignsInThroughTheSdkUnderItsNewUserId()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "signin-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		using var server = new StandInServer(8765);
		server.Start();
		GameManager.Instance.SetServer((int)Server.Global);
		EngineHost.LoadFirstScene("LogIn");
		EngineHost.Step();
		string oldToken = UserManager.Instance.LoginAuthToken;

		GameObject.Find("LogIn").GetComponent<UI_LogIn>().ShowAgreementBBM();
		for (int i = 0; i < 20 && UserManager.Instance.LoginAuthToken == oldToken; i++)
			EngineHost.Step();

		Assert.NotEqual(oldToken, UserManager.Instance.LoginAuthToken);
		string sdkUserId = null;
		Solvevel.Profile.GetMyProfileTask.Execute((e, profile) => sdkUserId = profile.UserId);
		EngineHost.Step();
		Assert.Equal(sdkUserId, UserManager.Instance.AccountName);
		Assert.True(UserManager.Instance.UserId > 0);
	}
}
