using DordeRex;
using TalvoLio;
using PrinoNia;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// The platform's achievement and social sign-in (game center, Google Play Games on Android).
/// Asked to tell the result (_notify), it hands the signed-in id to the login screen, or, when the
/// option screen asked for a link (UserManager.m_AccountLink 1), links the current account with it.
/// </summary>
public class GameCenterManager : Singleton<GameCenterManager>
{
	public void Build()
	{
		PlayGamesPlatform.Activate();
	}

	public void SocialSignIn(bool _notify = false)
	{
		if (PlayGamesPlatform.Instance == null)
			return;

		PlayGamesLocalUser user = PlayGamesPlatform.Instance.localUser;
		user.Authenticate((bool success) =>
		{
			if (!_notify)
				return;

			UI_LogIn login = GameObject.FindWithTag("ui").GetComponent<UI_LogIn>();
			if (login != null)
			{
				login.ActionSocialSignIn(success, user.id);
			}
			else if (success && UserManager.Instance.m_AccountLink == 1)
			{
				// The same steps as the option screen's other account links (AccountLink_BBM_Result).
				UserManager.Instance.SetAccountName(user.id);
				UserManager.Instance.SetPassword(user.id);
				UserManager.Instance.SetAccountType(ACCOUNT_TYPE.ACCOUNT_GPGS);
				TNetPacket<NetLogin>.Instance.AccountRegistAuth(0, ACCOUNT_TYPE.ACCOUNT_GPGS, user.id, user.id);
			}
		});
	}

	public void SocialSignOut()
	{
		if (PlayGamesPlatform.Instance != null)
			PlayGamesPlatform.Instance.SignOut();
	}
}
