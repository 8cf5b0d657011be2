using UnityEngine;

/// <summary>
/// The game's side of the Facebook account: whether it is set up and linked, and the app
/// events it reports. No Facebook service is reachable, so a login stays unlinked and the
/// events go to the log.
/// </summary>
public static class FacebookMng
{
	public static bool isInit { get; private set; }
	public static bool isLogin { get; private set; }
	/// <summary> 0 none, 1 login, 2 link the current account. </summary>
	public static int accountLink { get; private set; }

	public static void Init()
	{
		isInit = true;
	}

	public static void SetAccountLink(int _link)
	{
		accountLink = _link;
	}

	/// <summary> Asks for a Facebook login; without the service it ends not logged in. </summary>
	public static void Login(bool _publish)
	{
		if (!isInit) Init();
		isLogin = false;
		accountLink = 0;
		Debug.Log("[FacebookMng] login not available");
	}

	public static void Logout()
	{
		isLogin = false;
		accountLink = 0;
	}

	public static void LogEvent_AchievedLevel(string _level)
	{
		Debug.Log("[FacebookMng] fb_mobile_level_achieved " + _level);
	}

	public static void LogEvent_CompletedTutorial(string _contentId, bool _success)
	{
		Debug.Log("[FacebookMng] fb_mobile_tutorial_completion " + _contentId + " " + _success);
	}
}
