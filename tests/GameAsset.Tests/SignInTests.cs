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
	// The login screen of a new device, on the server stand-in's port.
	static UI_LogIn LogInScreen()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "signin-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		GameManager.Instance.SetServer((int)Server.Global);
		EngineHost.LoadFirstScene("LogIn");
		EngineHost.Step();
		return GameObject.Find("LogIn").GetComponent<UI_LogIn>();
	}

	[Fact]
	public void FacebookSignInOnTheLogInScreenEndsSignedInUnderANewId()
	{
		using var server = new StandInServer(8765);
		server.Start();
		UI_LogIn login = LogInScreen();
		string oldName = UserManager.Instance.AccountName;
		string oldToken = UserManager.Instance.LoginAuthToken;

		login.FacebookLoginClick();
		TestWorld.Pump(() => UserManager.Instance.LoginAuthToken != oldToken);

		Assert.NotEqual(oldToken, UserManager.Instance.LoginAuthToken);
		Assert.False(string.IsNullOrEmpty(UserManager.Instance.AccountName));
		Assert.NotEqual(oldName, UserManager.Instance.AccountName);
		Assert.Equal(ACCOUNT_TYPE.ACCOUNT_FACEBOOK, UserManager.Instance.AccountType);
		Assert.True(UserManager.Instance.UserId > 0);
	}

	[Fact]
	public void BbmButtonSignsInThroughTheSdkUnderItsNewUserId()
	{
		using var server = new StandInServer(8765);
		server.Start();
		UI_LogIn login = LogInScreen();
		string oldToken = UserManager.Instance.LoginAuthToken;

		login.ShowAgreementBBM();
		TestWorld.Pump(() => UserManager.Instance.LoginAuthToken != oldToken);

		Assert.NotEqual(oldToken, UserManager.Instance.LoginAuthToken);
		string sdkUserId = null;
		Solvevel.Profile.GetMyProfileTask.Execute((e, profile) => sdkUserId = profile.UserId);
		EngineHost.Step();
		Assert.Equal(sdkUserId, UserManager.Instance.AccountName);
		Assert.True(UserManager.Instance.UserId > 0);
	}
}
