using System;
using UnityEngine;
using DordeRex;
using TalvoLio;

namespace PrinoNia
{
	/// <summary>
	/// Whether the game plays with the server and how far its login has come. Offline play keeps
	/// every save local; network play starts with an account login (NetLogin) and is on once the
	/// game server accepted the user (SetNetStart).
	/// </summary>
	public class NetManager : Singleton<NetManager>
	{
		public enum eNetStatus
		{
			NONE = 0,
			TRY_ACCOUNT_LOGIN,
			END_ACCOUNT_LOGIN,
			TRY_GAME_LOGIN,
			END_GAME_LOGIN,
		}

		/// <summary> Where a new client version is downloaded from (set by the login screen). </summary>
		public static string downLoadUrl = string.Empty;

		public static void OpenDownLoadUrl()
		{
			if (!string.IsNullOrEmpty(downLoadUrl))
				Application.OpenURL(downLoadUrl);
		}

		eNetStatus m_netStatus;
		bool m_netStart;
		bool m_networkMode;

		public NetManager()
		{
			m_netStatus = eNetStatus.NONE;
			m_netStart = false;
			m_networkMode = false;
		}

		public eNetStatus GetNetStatus()
		{
			return m_netStatus;
		}

		public void SetNetStatus(eNetStatus _status)
		{
			m_netStatus = _status;
		}

		public bool IsNetStart()
		{
			return m_netStart;
		}

		public void SetNetStart(bool _start)
		{
			m_netStart = _start;
			if (_start)
				m_networkMode = true;
		}

		/// <summary> True while the user plays with the server: network mode and logged in. </summary>
		public bool IsNetworkPlay()
		{
			return m_networkMode && m_netStart;
		}

		/// <summary>
		/// On entering a scene in network mode without a game login (a dropped connection), logs
		/// in again with the saved login token.
		/// </summary>
		public void RunLogin()
		{
			if (!m_networkMode || m_netStart)
				return;
			if (m_netStatus == eNetStatus.TRY_ACCOUNT_LOGIN || m_netStatus == eNetStatus.TRY_GAME_LOGIN)
				return;
			if (UserManager.Instance.HasLoginAuthToken())
				TNetPacket<NetLogin>.Instance.AccountQuickAuth();
		}

		/// <summary> Plays without the server: every save stays local. </summary>
		public void OfflineLogin()
		{
			m_networkMode = false;
			m_netStart = false;
			m_netStatus = eNetStatus.NONE;
			if (string.IsNullOrEmpty(UserManager.Instance.NickName))
				UserManager.Instance.CreateLocalUser();
			GameManager.Instance.MoveScene("House");
		}

		/// <summary> Signs in as a guest of this device (a new account on its first use). </summary>
		public void GuestLogin()
		{
			m_networkMode = true;
			TNetPacket<NetLogin>.Instance.AccountRegistAuth((int)eLoginType.DIRECT, (int)eLoginType.DIRECT, GameSetting.Instance.GetDeviceID(), string.Empty);
		}

		/// <summary> Signs in with the account name and password the login screen stored. </summary>
		public void EvvafenLogin(eAccountType _accountType)
		{
			m_networkMode = true;
			TNetPacket<NetLogin>.Instance.AccountRegistAuth((int)eLoginType.DIRECT, (int)_accountType, UserManager.Instance.AccountName, UserManager.Instance.Password);
		}

		/// <summary> Registers the account name and password as a new account and signs in. </summary>
		public void EvvafenRegistLogin()
		{
			EvvafenLogin(eAccountType.Normal);
		}

		/// <summary> Signs in with the account the platform's social sign-in gave. </summary>
		public void SocialSignUp()
		{
			m_networkMode = true;
			TNetPacket<NetLogin>.Instance.AccountRegistAuth((int)eLoginType.DIRECT, UserManager.Instance.AccountType, UserManager.Instance.AccountName, UserManager.Instance.Password);
		}
	}
}
