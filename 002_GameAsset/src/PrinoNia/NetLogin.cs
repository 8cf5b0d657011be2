/*
 * Runs a two-step login. AccountRegistAuth or AccountQuickAuth points NetWriter at the account
 * server and sends an HTTP request answered by RegistAuthCallback, which stores the account,
 * switches NetWriter to the game server and calls RequestGameLoginAuth. GameLoginAuthCallback then
 * marks the game login and runs OnUserLoginCompleted, which sets the crypto key and sends the
 * first data requests. UserManager.m_AccountLink carries the account-link steps across these
 * calls: 1, then 2 once sent, 3 on RequestAccountLink, then 4 and 0 on its reply. Each step raises
 * NetManager's status only when it is lower, so the status never moves back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using DordeRex;
using TalvoLio;
using UnityEngine;

namespace PrinoNia
{
	public class NetLogin : TNetPacket<NetLogin>
	{
		// Account server login try include accound id/pw.
		public bool accountLogined { get; private set; }
		/// <summary>
		/// Stamped when either account request is sent, before any reply arrives.
		/// </summary>
		public DateTime accountSendTime { get; private set; }
		public DateTime accountLoginTime { get; private set; }

		// Game server login try include keyCode.
		public bool gameLogined { get; private set; }
		public DateTime gameSendTime { get; private set; }
		public DateTime gameLoginTime { get; private set; }

		public string gameServerUrl { get; private set; }
		public string loginServerUrl { get; private set; }
		/// <summary>
		/// Joined with the server value in GetMarketName before it is sent with each account
		/// request.
		/// </summary>
		private string marketName = string.Empty;
		private string chinaMarketName = string.Empty;

		public NetLogin() {}

		void Awake ()
		{
			// Keeps this object across scene loads, so pending callbacks survive the MoveScene
			// calls this class itself makes.
			DontDestroyOnLoad(this);
		}

		public void SetAccountServerUrl(string _serverIp)
		{
			loginServerUrl = _serverIp;
		}

		public void SetChinaChannelName(string _value)
		{
			chinaMarketName = _value;
			Instance.ReqLoginChannelList();
		}

		public void SetMarketName(string _value)
		{
			marketName = _value;
		}

		private string GetMarketName()
		{
			// For example, marketName "market" and a server value printing "1" give "market_1".
			return marketName + "_" + GameManager.Instance.GetServer().ToString();
		}

		public string GetAccountServerUrl()
		{
			// With server "1" and service type "svc", the key becomes "AccountUrl_1_svc" and the
			// text is read from "Script/AccountUrl_1_svc".
			var key = "AccountUrl";

			var value = string.Empty;
			var serviceType = UserManager.Instance.GetServiceTypeName();
			// With an empty service type, no resource is read and the method returns an empty
			// string.
			if (serviceType.Length > 0)
			{
				key = key + "_" + GameManager.Instance.GetServer().ToString() + "_" + serviceType;
				value = GameManager.Instance.GetResourceText("Script/" + key);
			}

			Debug.Log("zzzz   " + key);
			// The text returned by GetResourceText must not be null, because its Length is read
			// here.
			if (value.Length > 0)
			{
				return value;
			}

			return string.Empty;
		}

		public string GetGameServerUrl()
		{
			// A host stored by RegistAuthCallback from the account reply takes priority over the
			// resource table.
			if (!string.IsNullOrEmpty(UserManager.Instance.ServerHost))
			{
				return UserManager.Instance.ServerHost;
			}

			var key = "GameUrl";
			var serviceType = UserManager.Instance.GetServiceTypeName();
			// Unlike the account URL, an empty service type still reads a resource, the plain
			// "Script/GameUrl".
			if (serviceType.Length > 0)
			{
				key = key + "_" + GameManager.Instance.GetServer().ToString() + "_" + serviceType;
			}

			var value = GameManager.Instance.GetResourceText("Script/" + key);
			if (value.Length >0)
			{
				return value;
			}
			
			return string.Empty;
		}

		public void OnUserLoginCompleted()
		{
			// Turned off here so that a failed game-server connection after this point is not
			// retried automatically.
			Net.Instance.SetEnableRetryLogin(false); // 게임서버연결 실패해도 자동 Retry금지

			// 미전송 데이터가 있는지 검사
			if (Net.Instance.GetActionListCount() > 0)
			{
				GameManager.Instance.SetNetWorking(false);
				// Yes resends the queued actions and no discards them; the popup does not stop the
				// code below from running.
				GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, Localization.Get("retrySendMsg"), Net.Instance.SendActionDataList, Net.Instance.ClearActionList);
			}

      UserManager.Instance.SetLoginState((int)UserManager.eLoginState.LOGINED);

      GameSetting.Instance.SaveSetting();

      // The crypto key is derived from the user id when it is positive, and the default key is
      // used otherwise.
      if (UserManager.Instance.UserId > 0)
      {
        Crypto.SetCryptoKey(UserManager.Instance.UserId.ToString());
      }
      else
      {
        Crypto.SetDefaultKey();
      }

      // Nothing in this block runs outside the Login scene; only LoginFinish below runs in every
      // scene.
      if (SceneManager.Instance.GetScene() == eSceneType.Login)
      {
        if (string.IsNullOrEmpty(UserManager.Instance.NickName))
        {
          // With an empty nickname, only the nickname page opens and none of the user data loads
          // are sent.
          GameObject.FindWithTag("ui").GetComponent<UI_LogIn>().NickNamePageOn();
        }
        else
        {
            if (NetManager.Instance.IsNetworkPlay() == true)
            {
                // The user's own data replaces what the device holds (maybe another user's).
                NetUser.Send_LoadUserGameData();
                NetKnight.ReqLoadKnight();
                GameAction.Send(defActionType.LoadGuild, new ActionParam(), false, NetGuild.Recv_LoadGuild);
                NetGuild.Send_GameLoginCheck(0);

                // 메인방 관련 정보를 받아온다.
                NetGuild.Send_UserTask(0);
            }
            else
            {
                GameManager.Instance.MoveScene("House");
            }
        }

        // This sits outside the nickname check, so the shared server data is requested even while
        // the nickname page is open.
        if (NetManager.Instance.IsNetworkPlay() == true)
        {
            RequestServerData();
        }
      }

	  GameManager.Instance.LoginFinish();
    }

		/// <summary>
		/// What every user gets after the game login: the server's settings and tables, the
		/// achievements, the mail and the friends.
		/// </summary>
		void RequestServerData()
		{
			ServerAsset.Instance.Send_ReqServerAssetData();
			ServerAsset.Instance.Send_ReqLoadAssetData(null, null);

			var param = new ActionParam();
			param["ReqType"] = 0;
			param["ReqAchiveId"] = 0;
			GameAction.Send(defActionType.LoadAchiveList, param, false, AchiveManager.Instance.Recv_AchiveList);

			param = new ActionParam();
			param["reqType"] = 0;
			param["startIndex"] = 0;
			// The first page of mail is requested, starting at index 0 and capped at
			// MAX.MAXPRESENT entries.
			param["mailCount"] = MAX.MAXPRESENT;
			GameAction.Send(defActionType.LoadMail, param, false, NetGuild.Recv_LoadMail);

			param = new ActionParam();
			param["friendType"] = (int)eFriendType.NONE;
			GameAction.Send(defActionType.LoadFriend, param, false, NetGuild.Recv_LoadFriend);
			BBMFriendManager.Instance.Send_LoadFriendData();
		}

		// 자신의 계정으로 연동
		// alvara 계정으로 등록 
		public bool AccountLinkAlvaraIOS(string _accountId, string _accountPw)
		{
			return AccountLinkAlvara((int)TalvoLio.ServiceManager.eAccountType.IOS,_accountId,_accountPw);
		}

		public bool AccountLinkAlvara(int _accountType,string _accountId, string _accountPw)
		{
			// Setting 1 makes AccountRegistAuth turn it into 2, which marks the reply as a link
			// attempt rather than a login.
			UserManager.Instance.m_AccountLink = 1;
			return Instance.AccountRegistAuth((int)eLoginType.DIRECT, _accountType, _accountId, _accountPw);
		}

		public bool AccountRegistAuth(int _loginType, int _accountType, string _accountId, string _accountPw)
		{
			// The status is raised only when it is lower, so a later stage such as END_GAME_LOGIN
			// is never reset by a new attempt.
			if (NetManager.Instance.GetNetStatus() < NetManager.eNetStatus.TRY_ACCOUNT_LOGIN) NetManager.Instance.SetNetStatus(NetManager.eNetStatus.TRY_ACCOUNT_LOGIN);

			if (UserManager.Instance.m_AccountLink == 1)
			{
				UserManager.Instance.m_AccountLink = 2;
			}
			else
			{
				// Any value other than 1 is cleared, so a plain registration is never mistaken for
				// a link attempt.
				UserManager.Instance.m_AccountLink = 0;
			}

			accountSendTime = DateTime.Now;

			NetWriter.SetMd5Key("YOUR_MD5_KEY");
			// NetWriter's URL and key are shared settings, so RegistAuthCallback must switch the
			// URL back to the game server.
			NetWriter.SetUrl(GetAccountServerUrl(), NetWriter.ResponseContentType.Json, true); // JSON 사용

			var param = new ActionParam();
			param["LoginType"] = _loginType;
			param["AccountType"] = _accountType;
			param["accountID"] = _accountId;
			param["AccountPwd"] = _accountPw;
			param["deviceID"] = GameSetting.Instance.GetDeviceID();
			param["MarketName"] = GetMarketName();

			Net.Instance.SendHttp((int)eCommand.REQ_ACCOUNT_REGIST_AUTH, param, true, RegistAuthCallback);

			// 업적 로그인
			if (_accountType != (int) ServiceManager.eAccountType.China_android &&
					_accountType != (int) ServiceManager.eAccountType.China_Apple)
			{
				GameCenterManager.Instance.SocialSignIn();
			}

      // When networking has not started and the Login scene is not open, the Login scene is loaded
      // so the reply can proceed there.
      if ( NetManager.Instance.IsNetStart() == false && SceneManager.Instance.GetScene() != eSceneType.Login )
      {
				GameManager.Instance.MoveScene("Login");
        // Login 화면으로 이동
      }

      return true;
		}

		// 해당 토큰으로 계정 인증을 원한다.
		public bool AccountQuickAuth()
		{
			if (NetManager.Instance.GetNetStatus() < NetManager.eNetStatus.TRY_ACCOUNT_LOGIN) NetManager.Instance.SetNetStatus(NetManager.eNetStatus.TRY_ACCOUNT_LOGIN);

			accountSendTime = DateTime.Now;

			NetWriter.SetMd5Key("YOUR_MD5_KEY");
			NetWriter.SetUrl(GetAccountServerUrl(), NetWriter.ResponseContentType.Json, true); // JSON 사용

			// When no token is stored, the method returns false after the status, send time and
			// URL have already been set.
			if (UserManager.Instance.HasLoginAuthToken() == false) return false;

			// Cleared so the reply is handled as a normal login rather than an account-link step.
			UserManager.Instance.m_AccountLink = 0;

			var param = new ActionParam();
			param["AccountType"] = UserManager.Instance.AccountType;
			param["LoginToken"] = UserManager.Instance.LoginAuthToken;
			param["deviceID"] = GameSetting.Instance.GetDeviceID();
			param["MarketName"] = GetMarketName();

			Net.Instance.SendHttp((int)eCommand.REQ_ACCOUNT_QUICK_AUTH, param, true, RegistAuthCallback);

			// 업적 로그인
			GameCenterManager.Instance.SocialSignIn();

			if (NetManager.Instance.IsNetStart() == false &&
					SceneManager.Instance.GetScene() != eSceneType.Login)
			{
				GameManager.Instance.MoveScene("Login");
				// Login 화면으로 이동
			}

			return true;
		}

		public void RegistCancel()
		{
			GameObject.FindWithTag("ui").SendMessage("RegistCancel", SendMessageOptions.DontRequireReceiver);
		}

		public bool ReqAccountCount()
		{
			NetWriter.SetMd5Key("YOUR_MD5_KEY");
			NetWriter.SetUrl(GetAccountServerUrl(), NetWriter.ResponseContentType.Json, true); // JSON 사용

			var param = new ActionParam();
			// The two count requests differ only in this LoginType value; both use the same
			// command and callback.
			param["LoginType"] = 3;
			param["deviceID"] = GameSetting.Instance.GetDeviceID();

			Net.Instance.SendHttp((int)eCommand.REQ_ACCOUNT_COUNT, param, true, MyAccountCountCallback);

			return true;
		}

		public bool ReqGuestAccountCount()
		{
			NetWriter.SetMd5Key("YOUR_MD5_KEY");
			NetWriter.SetUrl(GetAccountServerUrl(), NetWriter.ResponseContentType.Json, true);   // JSON 사용

			var param = new ActionParam();
			param["LoginType"] = 4;
			param["deviceID"] = GameSetting.Instance.GetDeviceID();

			Net.Instance.SendHttp((int)eCommand.REQ_ACCOUNT_COUNT, param, true, MyAccountCountCallback);

			return true;
		}
		public void MyAccountCountCallback(NetWriter.eNetReceiveType type, GameAction gameAction)
		{
			var request = gameAction.GetRequestData();
			var response = gameAction.GetResponseData();

			// Common
			int resultCode = (int)response["ResultCode"];

			int userCount = (int)response["MemberCount"];

			if (UserManager.Instance.HasLoginAuthToken() == false)
			{
			}
		}

		// View login server information.
		public bool ReqLoginChannelList(int reqType = 0)
		{
			return false;
		}

		public void ResLoginChannelListCallback(NetWriter.eNetReceiveType type, GameAction gameAction)
		{
			// Request 파라메터
			var request = gameAction.GetRequestData();
			// Response 파라메터
			var response = gameAction.GetResponseData();

			int resultCode = (int)response["ResultCode"];
			string filepath = (string)response["DownLoadUrl"];
			string urlPrefix = (string)response["ResParam1"];
			string urlPostfix = (string)response["ResParam2"];
			string ghToken = (string)response["ResParam3"];
			int channelCount = (int)response["ChannelCount"];
			string channelInfo = (string)response["ChannelInfo"];

			List<PK_ChannelList> decompiledData = new List<PK_ChannelList>();
			// ChannelInfo must be a JSON array that LitJson can map onto PK_ChannelList entries.
			decompiledData = JsonMapper.ToObject<List<PK_ChannelList>>(channelInfo);

			Debug.Log("TestMsg:" + channelInfo);

			// The parsed channel list is shown only while the login scene is active; otherwise the
			// reply is dropped.
			if (SceneManager.Instance.IsLogin() == true)
			{
				GameObject.FindWithTag("ui").GetComponent<UI_LogIn>().ShowChannelUI(decompiledData, filepath, channelCount,channelInfo);
			}

		}

		private void Search(string _userNick)
		{
			// A null or empty nickname sends nothing.
			if (string.IsNullOrEmpty(_userNick)) return;

			var param = new ActionParam();

			param["friendUserId"] = 0;                    // 검색할 유저 ID
			param["friendNickName"] = _userNick;          // 검색할 유저의 이름
			param["RequestType"] = (int)eSearchType.NAME; // 검색 형태(ID/NickName)

			param["KnightDataType"] = (int)eFriendKnight.None;      // 기사 데이터를 가져오는 타입

			GameAction.Send((int)eCommand.REQ_FRIEND_SEARCH, param, false,
				Search_CB);
		}

		public void Search_CB(NetWriter.eNetReceiveType type, GameAction gameAction)
		{
			var response = gameAction.GetResponseData();

			int resultCode = (int)response["resultCode"];
			if (resultCode != 0) return;

			string textNameGuild = string.Empty;
			// With GuildLevel 5 and NickName "Player", the text reads "Lv.5. Player".
			textNameGuild = "Lv." + response["GuildLevel"] + ". " + response["NickName"];

			System.Action                              callback_N = null;

			string inviteMessage = Localization.Get("errorMsg_904") + "\n[c][0000ff]" + textNameGuild + "[-][/c]";
			// Yes sends the account-link request; no has a null callback, so nothing further
			// happens.
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, inviteMessage, RequestAccountLink, callback_N);
		}

		public void RegistAuthCallback(NetWriter.eNetReceiveType type, GameAction gameAction)
		{
			// Request 파라메터
			var request = gameAction.GetRequestData();
			// Response 파라메터
			var response = gameAction.GetResponseData();

			int accountType = 0;
			string accountPassword = string.Empty;

			// Without request data, the account type stays 0 and the password stays empty.
			if (request != null)
			{
				accountType = request.Get<int>("AccountType");
				accountPassword = request.Get<string>("AccountPwd", string.Empty);
			}

			if (response != null)
			{
				int resultCode = response.Get<int>("ResultCode");
				string accountId = response.Get<string>("AccountId");
				string deviceId = response.Get<string>("DeviceId");
				int evvafenId = response.Get<int>("EvvafenId");
				string nickname = response.Get<string>("NickName");
				string loginToken = response.Get<string>("LoginToken");
				string gameToken = response.Get<string>("GameToken");
				string gameServerUrl = response.Get<string>("GameServerUrl");

				// 통신 API 서버 URL로 설정한다
				NetWriter.SetUrl(GetGameServerUrl());

				if (resultCode != 0)
				{
					// Only FAIL_EMPTY_ID shows a popup; every other nonzero result returns
					// silently.
					if (resultCode == (int)eLOGIN_RESULT.FAIL_EMPTY_ID) // 비정상 ID.
					{
						var msgStr = Localization.Get("emptyID") + "\n[c][0000ff]ID : " + accountId + "[-][/c]"
							+ "\n[c][0000ff]PW : " + accountPassword + "[-][/c]";

						// Putting 2 back to 1 lets a retry through AccountRegistAuth mark the next
						// reply as a link attempt again.
						if (UserManager.Instance.m_AccountLink == 2)
						{
							UserManager.Instance.m_AccountLink = 1;
						}

						// 다른 화면 X 눌렀을때 백버튼 눌렀을때 : NonAccountRegistEvent + registCancel
						// 계정만들기 버튼 눌렀을때 : EvvafenRegistLogin + registCancel
						GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, msgStr, NetManager.Instance.EvvafenRegistLogin, RegistCancel);
					}
					return;
				}

				// A zero user id stops here, so no account data is stored and no game login is
				// attempted.
				if (evvafenId == 0)
				{
					return;
				}

				//자신의 계정으로 연결하기 시작 
				if (UserManager.Instance.m_AccountLink == 2)
				{
					UserManager.Instance.m_AccountLink = 0;

					// 닉네임으로 계정조회하기 
					if (!string.IsNullOrEmpty(nickname))
					{
						Search(nickname);
					}
					else
					{
						RequestAccountLink();
					}

					return;
				}

				// Stored before the game login so that GetGameServerUrl and the game request use
				// this account.
				UserManager.Instance.SetAccountType(accountType);
				UserManager.Instance.SetAccountName(accountId);
				UserManager.Instance.SetLoginAuthToken(loginToken);
				UserManager.Instance.SetUserId(evvafenId);
				UserManager.Instance.SetNickName(nickname);

				accountLogined = true;
				accountLoginTime = DateTime.Now;

				if (NetManager.Instance.GetNetStatus() < NetManager.eNetStatus.END_ACCOUNT_LOGIN) NetManager.Instance.SetNetStatus(NetManager.eNetStatus.END_ACCOUNT_LOGIN);

				if (UserManager.Instance.IsServiceType() == true)
				{
					// A service-type build needs a game server URL from the reply; an empty one
					// ends with a toast whose callback quits the application.
					if (!string.IsNullOrEmpty(gameServerUrl))
					{
						UserManager.Instance.SetServerHost(gameServerUrl);
						NetWriter.SetUrl(GetGameServerUrl());
					}
					else
					{
						var msgStr = Localization.Get("errorMsg_905"); // 지원하지 않는 서버 입니다.
						GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, msgStr, FindNotGameServer);
						return;
					}
				}

				// The socket is reconnected only when a game scene is already open.
				if (SceneManager.Instance.IsGameScene() == true)
				{
					// 소켓 연결시작
					Net.Instance.ReconnectSocket();
				}

				RequestGameLoginAuth();
			}
		}

		public void FindNotGameServer()
		{
			// 게임을 종료합니다
			UserManager.Instance.Clear();
			// The user data is cleared before the application quits.
			Application.Quit();
		}

		// 계정연동을 요청합니다
		public void RequestAccountLink()
		{
			// Marks that the link request has gone out; RecvAccountLink sets 4 and then 0.
			UserManager.Instance.m_AccountLink = 3;
			NetWriter.SetUrl(GetGameServerUrl());

			var param = new ActionParam();

			GameAction.Send((int)eCommand.REQ_ACCOUNT_LINK, param, false, RecvAccountLink);
		}

		public bool RequestGameLoginAuth()
		{
			if (NetManager.Instance.GetNetStatus() < NetManager.eNetStatus.TRY_GAME_LOGIN) NetManager.Instance.SetNetStatus(NetManager.eNetStatus.TRY_GAME_LOGIN);

			gameSendTime = DateTime.Now;

			NetWriter.SetUrl(GetGameServerUrl());

			var param = new ActionParam();

			// The request carries no parameters.
			GameAction.Send((int)eCommand.REQ_GAME_LOGIN, param, false, GameLoginAuthCallback);

			return true;
		}

		public void GameLoginAuthCallback(NetWriter.eNetReceiveType type, GameAction gameAction)
		{
			var response = gameAction.GetResponseData();
			// A zero user id returns before anything is marked, so the status stays at
			// TRY_GAME_LOGIN.
			if (NetWriter.UserID == 0)
			{
				return;
			}
			
			NetManager.Instance.SetNetStart(true);
			Net.Instance.SetRetryLoginCount(0);

			gameLogined = true;
			gameLoginTime = DateTime.Now;

			if (NetManager.Instance.GetNetStatus() < NetManager.eNetStatus.END_GAME_LOGIN) NetManager.Instance.SetNetStatus(NetManager.eNetStatus.END_GAME_LOGIN);

			UserManager.Instance.SetUserId(NetWriter.UserID);

			int gmLevel = (int)response["GmLevel"];
			// A GmLevel of 0 leaves any level set earlier unchanged; the reply must still contain
			// the key, because it is cast directly.
			if (gmLevel != 0)	// GM레벨이 넘어왔으면 셋팅한다.
			{
				UserManager.Instance.SetGMLevel(gmLevel);
			}

			// This runs last, after the user id and status are set, because it reads UserId to
			// choose the crypto key.
			OnUserLoginCompleted();
		}

		public void RecvAccountLink(NetWriter.eNetReceiveType type, GameAction gameAction)
		{
			var response = gameAction.GetResponseData();
			int resultCode = (int) response["resultCode"];
			if (resultCode != 0)
			{
				return;
			}

			UserManager.Instance.m_AccountLink = 4;
			// On a successful link, the account type, name and login token are restored from
			// values saved in PlayerPrefs under these keys.
			var s_AccountType = PlayerPrefs.GetInt("s_AccountType");
			var s_AccountId = PlayerPrefs.GetString("s_AccountId");
			var s_NickName = PlayerPrefs.GetString("s_NickName");
			var s_LgoinToken = PlayerPrefs.GetString("s_LgoinToken");
			var s_GameToken = PlayerPrefs.GetString("s_GameToken");
			UserManager.Instance.SetAccountType(s_AccountType);
			UserManager.Instance.SetAccountName(s_AccountId);
			UserManager.Instance.SetLoginAuthToken(s_LgoinToken);
			UI_Control.Instance.CloseAllUI();

			var msgStr = Localization.Get("AccountLinkSuccess"); // 연동되었습니다
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.CONFIRM, msgStr);
			// Reset to 0 after the popup is opened, which ends the link sequence.
			UserManager.Instance.m_AccountLink = 0;
		}
	}
}
