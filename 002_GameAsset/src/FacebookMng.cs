using System.Collections.Generic;
using UnityEngine;
using Facebook;
using TalvoLio;
using PrinoNia;

/// <summary>
/// The game's side of the Facebook account: it sets up the SDK, logs in with it and hands the
/// Facebook user id on (to the login screen as a Facebook account, or, from the option screen,
/// as a link of the current account), and reports the app events.
/// </summary>
public static class FacebookMng
{
	/// <summary> 0 none, 1 login, 2 link the current account. </summary>
	static int accountLink;

	public static void Init()
	{
		if (!FB.IsInitialized)
			FB.Init(null);
	}

	public static void SetAccountLink(int _link)
	{
		accountLink = _link;
	}

	public static void Login(bool _publish)
	{
		Init();
		FB.Login(LoginCallback);
	}

	static void LoginCallback(FBResult result)
	{
		bool success = result.Error == null && FB.IsLoggedIn;
		string id = FB.UserId;
		Debug.Log("[FacebookMng] login " + success + " " + id);

		if (accountLink == 2)
		{
			accountLink = 0;
			if (success)
			{
				// The same steps as the option screen's other account links (AccountLink_BBM_Result).
				UserManager.Instance.SetAccountName(id);
				UserManager.Instance.SetPassword(id);
				UserManager.Instance.SetAccountType(ACCOUNT_TYPE.ACCOUNT_FACEBOOK);
				UserManager.Instance.m_AccountLink = 1;
				TNetPacket<NetLogin>.Instance.AccountRegistAuth(0, ACCOUNT_TYPE.ACCOUNT_FACEBOOK, id, id);
			}
			return;
		}

		UI_LogIn login = GameObject.FindWithTag("ui").GetComponent<UI_LogIn>();
		if (login != null)
			login.ActionSocialSignIn(success, id, (eAccountType)ACCOUNT_TYPE.ACCOUNT_FACEBOOK);
	}

	public static void Logout()
	{
		FB.Logout();
		accountLink = 0;
	}

	public static void LogEvent_AchievedLevel(string _level)
	{
		var param = new Dictionary<string, object>();
		param["fb_level"] = _level;
		FB.LogAppEvent("fb_mobile_level_achieved", null, param);
	}

	public static void LogEvent_CompletedTutorial(string _contentId, bool _success)
	{
		var param = new Dictionary<string, object>();
		param["fb_content_id"] = _contentId;
		param["fb_success"] = _success ? 1 : 0;
		FB.LogAppEvent("fb_mobile_tutorial_completion", null, param);
	}
}
