using System;
using System.Collections.Generic;
using UnityEngine;
using Solvevel.MiniJSON;
using Solvevel.Exceptions;
using Solvevel.Profile;
using Solvevel.SocialGraph;

namespace Solvevel
{
	/// <summary>
	/// Unity-side receiver for the native plugin. Its GameObject name is passed to the plugin with
	/// each request, and the plugin replies by calling the OnComplete methods below by name, so
	/// those names must stay in step with the native side.
	/// </summary>
	public class GcsSdk : MonoBehaviour
	{
		/// <summary>
		/// Method names sent to the native plugin; each string has to match the plugin's own method
		/// name exactly.
		/// </summary>
		public const string MTD_INITIALIZE = "Initialize";
		public const string MTD_CLEAR_SESSION = "ClearSession";
		public const string MTD_SHOW_DEBUG_LOG = "ShowDebugLog";
		public const string MTD_GET_LAUNCH_REFERRER = "GetLaunchReferrer";
		public const string MTD_GET_INSTALL_REFERRER = "GetInstallReferrer";
		public const string MTD_ENQUEUE_PURCHASE_HISTORY_FOR_ANDROID = "EnqueuePurchaseHistoryForAndroid";
		public const string MTD_GOTO_MARKET_FOR_BBM = "GotoMarketForBBM";
		public const string MTD_GOTO_MARKET_FOR_BRIBEVEL_MORE_GAMES = "GotoMarketForBribevelMoreGames";
		public const string MTD_GET_CS_EMAIL_INFO = "GetCsEmailInfo";
		public const string MTD_GET_AGREEMENT_URLS = "GetAgreementUrls";
		public const string MTD_GET_EVENT_LIST = "GetEventList";
		public const string MTD_VALIDATE_SESSION = "ValidateSession";
		public const string MTD_LOGIN = "Login";
		public const string MTD_LOGIN_AS_GUEST = "LoginAsGuest";
		public const string MTD_SWITCH_ACCOUNT = "SwitchAccount";
		public const string MTD_VERIFY_BBM_CLIENT = "VerifyBbmClient";
		public const string MTD_GET_MESSAGE_QUOTA = "GetMessageQuota";
		public const string MTD_SHOW_GCS_WEB_VIEW = "ShowGcsWebView";
		public const string MTD_LOG_CLICK_REFERRER = "LogClickReferrer";
		public const string MTD_GET_MY_PROFILE = "GetMyProfile";
		public const string MTD_GET_MY_AVATAR_IMAGE = "GetMyAvatarImage";
		public const string MTD_UPDATE_MY_PROFILE = "UpdateMyProfile";
		public const string MTD_UPDATE_MY_AVATAR_IMAGE = "UpdateMyAvatarImage";
		public const string MTD_GET_USER_PROFILE = "GetUserProfile";
		public const string MTD_GET_USER_AVATAR_IMAGE = "GetUserAvatarImage";
		public const string MTD_GET_FRIEND_LIST = "GetFriendList";
		public const string MTD_GET_FRIEND_REQUEST_LIST = "GetFriendRequestList";
		public const string MTD_SEND_FRIEND_REQUEST = "SendFriendRequest";
		public const string MTD_RESPOND_FRIEND_REQUEST = "RespondFriendRequest";
		public const string MTD_REMOVE_FROM_FRIENDS = "RemoveFromFriends";
		public const string MTD_SEND_MESSAGE = "SendMessage";
		public const string MTD_SEND_INVITATION_MESSAGE = "SendInvitationMessage";
		public const string MTD_POST_TIMELINE = "PostTimeline";
		public const string MTD_REBUILD_SOCIAL_GRAPH = "RebuildSocialGraph";
		
		private static GcsSdk _instance = null;

        /// <summary>
        /// Maps each request key to the GcsTask or callback waiting for its reply. Entries are
        /// looked up here but never removed in this class.
        /// </summary>
        internal static Dictionary<String, System.Object> cmdKey = new Dictionary<string, object>();

		public static GcsSdk SharedInstance
		{
			get
			{
				// Reuses an existing GcsSdk in the scene before creating one, so there is only one
				// plugin message target.
				if (_instance == null) 
				{
					_instance = FindObjectOfType(typeof(GcsSdk)) as GcsSdk;

					if (_instance == null)
					{
						// The GUID suffix keeps the object name unique; this name is what the
						// plugin uses to address its replies.
						GameObject go = new GameObject("Solvevel.GcsSdk." + Utils.GenerateGUID());
						_instance = go.AddComponent<GcsSdk>();
					}
				}

				return _instance;
			}
		}
		
		// Use this for initialization
		void Start()
		{
		}
		
		// Update is called once per frame
		void Update()
		{
		}
		
		public void OnDestroy()
		{
		}

        /// <summary>
        /// 플러그인 메소드가 정상적으로 호출된 경우
        /// request_key, value, result_code, message 가 포함된 메시지가 넘어온다.
        /// 에러가 아닌 일반 상황이기 때문에 request_key, value, result_code를 반환한다.
        /// </summary>
        /// <param name="msg"></param>
        /// <returns>Solvevel.Triple<request_key, value, result_code></returns>
        private Triple<string, object, string> parsingAndSearchValue(string msg)
        {
            // Any failure, including a null parse result or the malformed-message throw below, is
            // rethrown as JsonDeserializeException wrapping the original.
            try
            {
                Dictionary<string, System.Object> parsedObj = Json.Deserialize(msg) as Dictionary<string, System.Object>;
                object key;
                object result_code;

                // The "value" field is read as the result code and returned as the third element
                // of the triple.
                if (parsedObj.TryGetValue("request_key", out key) && parsedObj.TryGetValue("value", out result_code))
                {
                    System.Object val = null;

                    if (cmdKey.TryGetValue(key as string, out val))
                    {
                        return new Triple<string, object, string>(key as string, val, result_code as string);
                    }
                    else
                    {
                        // A key with no pending entry returns null instead of throwing, so the
                        // caller has to check for null.
                        Debug.LogError("Value is not found in dictionary.");
                        return null;
                    }
                }
                else
                {
                    throw new JsonDeserializeException("Msg of plugin is malformed : " + msg);
                }
            }
            catch (Exception e)
            {
                throw new JsonDeserializeException("Error occurred during parse msg of plugin : " + msg, e);
            }
        }

        /// <summary>
        /// Returns null for an unknown request key; ProcessCallback then falls through to its
        /// UnspecifiedException.
        /// </summary>
        private System.Object FindTaskOrCallback(string requestKey)
        {
            System.Object result = null;

            if (cmdKey.TryGetValue(requestKey, out result))
		            {
                return result;
            }
            else
			    {
                return null;
			    }
            }
        
        /// <summary>
        /// Shared handler for every OnComplete reply. It returns false when the message cannot be
        /// parsed or has neither a value nor an exception, and throws if the request key has no
        /// task or callback of the matching type T.
        /// </summary>
        private bool ProcessCallback<T>(string msg) where T : GcsResult
        {
            PluginResult<T> pluginResult;

            try
            {
                pluginResult = JsonUtil.SharedInstance.Deserialize<PluginResult<T>>(msg);
                
				Logger.Log("PluginResult:" + pluginResult.ToString());
            }
            catch (Exception e)
            {
                Logger.LogError("Parsing error occurred in ProcessCallback : " + e.ToString());
                return false;
            }
            
			// The lookup happens before validation, but a missing entry only matters once dispatch
			// is reached.
			System.Object callbackOrTask = FindTaskOrCallback(pluginResult.RequestKey);
            
            // A reply carrying neither an exception nor a value is rejected, so nothing waiting on
            // this key is completed.
            if (pluginResult.Exception == null && pluginResult.Value == null)
			{
                Logger.LogError("pluginResult values is null");
				return false;
            }

			GcsException exception = null;

			if (pluginResult.Exception != null)
			{   // recreate exception
				// Rebuilds a typed GcsException from the plugin's exception type.
				exception = GcsExceptionTypeTraits.CreateFromType(pluginResult.Exception);
            } else {				
				// Avatar handling runs only on success, before the waiter is completed, so the
				// waiter sees the value after this step.
				DeviceManager.CheckAndRetrieveAvatarImage(pluginResult.Value, pluginResult.RequestKey);
			}

			// The type test uses T, so an OnComplete handler must name the same result type the
			// request was registered with, otherwise the request is treated as unknown.
			if (callbackOrTask is GcsTask<T>)
            {
                if (exception != null)
				{
					(callbackOrTask as GcsTask<T>).Exception = exception;
                }
                else
                {
                    (callbackOrTask as GcsTask<T>).Value = pluginResult.Value;
                }
            }
            else if (callbackOrTask is Action<GcsException, T>)/* Callback API */
			{
                // Only successful results are cached; the callback is still invoked on failure,
                // with the exception and a value that may be null.
                if (exception == null)
                {
                    saveToCache(callbackOrTask as Action<GcsException, T>, pluginResult.Value);
                }
                
				(callbackOrTask as Action<GcsException, T>)(exception, pluginResult.Value);
			}
			else
			{
				throw new UnspecifiedException("Did you use GcsSdk API correctly? Check your code.");
			}
			
			return true;
		}
		
		/// <summary>
		/// Writes profile and avatar results into ProfileCache according to the callback's result
		/// type. Other result types are not cached, and results delivered to tasks never pass
		/// through here.
		/// </summary>
		void saveToCache<T>(Action<GcsException, T> callback, T result) where T : GcsResult
		{
			if (callback is Action<GcsException, GetMyProfileResult>)
			{
				ProfileCache.SharedInstance.MyProfileCache = (result as GetMyProfileResult);
			}
			else if (callback is Action<GcsException, GetMyAvatarImageResult>)
			{
				ProfileCache.SharedInstance.MyAvatarImageCache = (result as GetMyAvatarImageResult);
			}
			else if (callback is Action<GcsException, GetUserProfileResult>)
			{
				GetUserProfileResult re = (result as GetUserProfileResult);
				ProfileCache.SharedInstance.PutProfile(re.UserId, re);
			}
			else if (callback is Action<GcsException, GetUserAvatarImageResult>)
			{
				GetUserAvatarImageResult re = (result as GetUserAvatarImageResult);
				// The avatar cache key is the user id with the image type appended, so each size
				// of one user's avatar gets its own entry.
				ProfileCache.SharedInstance.PutProfileAvatar(re.UserId + re.ImageType, re);
			}
		}

		/// <summary>
		/// Initialize OET SDK on ANDROID platform.
		/// </summary>
		/// <param name="appId">Application identifier.</param> 
		public static void Initialize(String appId)
		{
			// Uses the production environment; call InitializeEx to choose BETA.
			DeviceManager.InitializeEx(MTD_INITIALIZE, appId, Type.Env.PRODUCTION);
		}
		
		/// <summary>
		/// Initialize OET SDK on ANDROID platform.
		/// </summary>
		/// <param name="appId">Application identifier.</param>
		/// <param name="env">Environment for plugin, you can choice two server. (Function : Type.Env.BETA, The other : Type.Env.PRODUCTION)</param>
        public static void InitializeEx(String appId, Type.Env env)
        {
            DeviceManager.InitializeEx(MTD_INITIALIZE, appId, env);
        }
        
        /// <summary>
        /// Clear session informations like cookies for GCS Web Page Load operation
		/// </summary>
        public static void ClearSession()
        {
            DeviceManager.ClearSession(MTD_CLEAR_SESSION);
        }
		
		/// <summary>
		/// Get information of app launch referrer
		/// </summary>
		/// <returns>Dictionary<string, string> referrer_info : keys of info as below<para/>
		/// "referrer_type" : app, campanin or other<para/>
		/// "referrer_id" : buid or campanin id<para/>
		/// "referrer_scode" : BBM message key
		/// </returns>
		public static Dictionary<string, string> GetLaunchReferrer()
		{
			return DeviceManager.GetLaunchReferrer(MTD_GET_LAUNCH_REFERRER);
		}
		
		/// <summary>
		/// Get information of app first install referrer
		/// </summary>
		/// <returns>Dictionary<string, string> referrer_info : keys of info as below<para/>
		/// "referrer_type" : app, campanin or other<para/>
		/// "referrer_id" : buid or campanin id<para/>
		/// "referrer_scode" : BBM message key
		/// </returns>
		public static Dictionary<string, string> GetInstallReferrer()
		{
			return DeviceManager.GetInstallReferrer(MTD_GET_INSTALL_REFERRER);
		}
        
        /// <summary>
        /// Enqueue In-app purchase history.
        /// </summary>
        /// <returns>true, if in-app purchase history was enqueued, false : failed to enqueue.</returns>
		public static bool EnqueuePurchaseHistoryForAndroid(
			string platform, 
			string country,
			float price,
			string currency,
			string purchaseId,
			string purchaseToken,
			string inappPurchaseData,
			string inappPurchaseSignature,
			string productId,
			string reserved
			)
        {
            return DeviceManager.EnqueuePurchaseHistoryForAndroid(
				MTD_ENQUEUE_PURCHASE_HISTORY_FOR_ANDROID, platform, country, price, currency, purchaseId, purchaseToken,
				inappPurchaseData, inappPurchaseSignature, productId, reserved
				);
        }

		/// <summary>
		/// Same BBM evangelism dialog box including BBM logo.
		/// If BBM app been installed, launch BBM app.
		/// otherwise, launch Market app.
		/// </summary>
		public static void GotoMarketForBBM()
		{
			DeviceManager.GotoMarketForBBM(MTD_GOTO_MARKET_FOR_BBM);
		}
		
		/// <summary>
		/// Same bribevel evangelism dialog box including Bribevel logo.
		/// If Bribevel app been installed, launch Bribevel app.
		/// otherwise, launch Market app.
		/// </summary>
		public static void GotoMarketForBribevelMoreGames()
		{
			DeviceManager.gotoMarketForBribevelMoreGames(MTD_GOTO_MARKET_FOR_BRIBEVEL_MORE_GAMES);
		}

		/// <summary>
		/// Get customer center information.
		/// </summary>
		public static CsEmailInfo GetCsEmailInfo()
		{
			return DeviceManager.GetCsEmailInfo(MTD_GET_CS_EMAIL_INFO);
		}

		/// <summary>
		/// Get service agreement URLs.
		/// </summary>
		private void OnCompleteGetAgreementUrls(string msg)
		{
			if (! ProcessCallback<GetAgreementUrlsResult>(msg))
			{
				Logger.LogError("OnCompleteGetAgreementUrls error");
			}
		}
		
		/// <summary>
		/// Validate GCS session
		/// </summary>
		private void OnCompleteValidateSession(string msg)
		{
			if (! ProcessCallback<ValidateSessionResult>(msg))
			{
				Logger.LogError("OnCompleteValidateSession error");
			}
		}
		
		/// <summary>
		/// Refresh subscribed events after calling the Event subscribe function.
		/// </summary>
		private void OnCompleteGetEventList(string msg)
		{
			if (! ProcessCallback<GetEventListResult>(msg))
			{
				Logger.LogError("OnCompleteGetEventList error");
			}
		}
        
        /// <summary>
		/// Verify if BBM client has authorized affiliate application.
		/// </summary>
            private void OnCompleteVerifyBbmClient(string msg)
		{
			if (! ProcessCallback<VerifyBbmClientResult>(msg))
			{
				Logger.LogError("OnCompleteVerifyBbmClient error");
			}
		}
		
		/// <summary>
		/// Get a message sending quota. 
		/// Initial quota values depend on user source. 
		/// and the columns of BBM, Message, and Timeline will be changed based on message sending.
		/// </summary>
            private void OnCompleteGetMessageQuota(string msg)
		{
			if (! ProcessCallback<GetMessageQuotaResult>(msg))
			{
				Logger.LogError("OnCompleteGetMessageQuota error");
			}
		}
        
        /// <summary>
        /// Show a bribevel webView.
        /// </summary>
            private void OnCompleteShowGcsWebView(string msg)
		{
			if (! ProcessCallback<ShowGcsWebViewResult>(msg))
			{
				Logger.LogError("OnCompleteShowGcsWebView error");
			}
		}
		
		/// <summary>
		/// Log click referrer.
		/// </summary>
        private void OnCompleteLogClickReferrer(string msg)
		{
			if (! ProcessCallback<LogClickReferrerResult>(msg))
			{
				Logger.LogError("OnCompleteLogClickReferrer error");
			}
		}
		
		/// <summary>
		/// Login BBM.
		/// </summary>
            private void OnCompleteLogin(string msg)
		{
			if (! ProcessCallback<LoginResult>(msg))
			{
				Logger.LogError("OnCompleteLogin error");
			}
		}
		
		/// <summary>
		/// Get a guest session
		/// </summary>
            private void OnCompleteLoginAsGuest(string msg)
		{
			if (! ProcessCallback<LoginAsGuestResult>(msg))
			{
				Logger.LogError("OnCompleteLoginAsGuest error");
			}
		}
		
		/// <summary>
		/// Switch an account between guest and user.
		/// If guest account switches to user, a confirmation dialog box made by BBM SDK pops up.
		/// </summary>
            private void OnCompleteSwitchAccount(string msg)
		{
			if (! ProcessCallback<SwitchAccountResult>(msg))
			{
				Logger.LogError("OnCompleteSwitchAccount error");
			}
		}
		
		/// <summary>
		/// Get a my profile.
		/// </summary>
            private void OnCompleteGetMyProfile(string msg)
		{
			if (! ProcessCallback<GetMyProfileResult>(msg))
			{
				Logger.LogError("OnCompleteGetMyProfile error");
			}
		}
		
		/// <summary>
		/// Get my avatar image.
		/// </summary>
            private void OnCompleteGetMyAvatarImage(string msg)
		{
			if (! ProcessCallback<GetMyAvatarImageResult>(msg))
			{
				Logger.LogError("OnCompleteGetMyAvatarImage error");
			}
		}
		
		/// <summary>
		/// Update my profile.
		/// </summary>
            private void OnCompleteUpdateMyProfile(string msg)
		{
			if (! ProcessCallback<UpdateMyProfileResult>(msg))
			{
				Logger.LogError("OnCompleteUpdateMyProfile error");
			}
		}
		
		/// <summary>
		/// Update my avatar image.
		/// </summary>
            private void OnCompleteUpdateMyAvatarImage(string msg)
		{
			if (! ProcessCallback<UpdateMyAvatarImageResult>(msg))
			{
				Logger.LogError("OnCompleteUpdateMyAvatarImage error");
			}
		}
		
		/// <summary>
		/// Get a user profile.
		/// </summary>
            private void OnCompleteGetUserProfile(string msg)
		{
			if (! ProcessCallback<GetUserProfileResult>(msg))
			{
				Logger.LogError("OnCompleteGetUserProfile error");
			}
		}
		
		/// <summary>
		/// Get a user avatar image.
		/// </summary>
            private void OnCompleteGetUserAvatarImage(string msg)
		{
			if (! ProcessCallback<GetUserAvatarImageResult>(msg))
			{
				Logger.LogError("OnCompleteGetUserAvatarImage error");
			}
		}
		
		/// <summary>
		/// Rebuild a social graph.
		/// </summary>
             private void OnCompleteRebuildSocialGraph(string msg)
		{
			if (! ProcessCallback<RebuildSocialGraphResult>(msg))
			{
				Logger.LogError("OnCompleteRebuildSocialGraph error");
			}
		}
		/// <summary>
		/// Get a friend list.
		/// </summary>
            private void OnCompleteGetFriendList(string msg)
		{
			if (! ProcessCallback<GetFriendListResult>(msg))
			{
				Logger.LogError("OnCompleteGetFriendList error");
			}
		}
		
		/// <summary>
		/// Get a friend request list.
		/// </summary>
            private void OnCompleteGetFriendRequestList(string msg)
		{
			if (! ProcessCallback<GetFriendRequestListResult>(msg))
			{
				Logger.LogError("OnCompleteGetFriendRequestList error");
			}
		}
		
		/// <summary>
		/// Send a friend request.
		/// </summary>
            private void OnCompleteSendFriendRequest(string msg)
		{
			if ( ! ProcessCallback<SendFriendRequestResult>(msg))
			{
				Logger.LogError("OnCompleteSendFriendRequest error");
			}
		}
		
		/// <summary>
		/// Respond a friend request.
		/// </summary>
            private void OnCompleteRespondFriendRequest(string msg)
		{
			if (! ProcessCallback<RespondFriendRequestResult>(msg))
			{
				Logger.LogError("OnCompleteRespondFriendRequest error");
			}
		}
		
		/// <summary>
		/// Remove friend from the list.
		/// </summary>
            private void OnCompleteRemoveFromFriends(string msg)
		{
			if (! ProcessCallback<RemoveFromFriendsResult>(msg))
			{
				Logger.LogError("OnCompleteRemoveFromFriends error");
			}
		}
		
		/// <summary>
		/// Send a message to a friend.
		/// </summary>
            private void OnCompleteSendMessage(string msg)
		{
			if (! ProcessCallback<SendMessageResult>(msg))
			{
				Logger.LogError("OnCompleteSendMessage error");
			}
		}
		
		/// <summary>
		/// Send an invitation message to a friend.
		/// </summary>
            private void OnCompleteSendInvitationMessage(string msg)
		{
			if (! ProcessCallback<SendInvitationMessageResult>(msg))
			{
				Logger.LogError("OnCompleteSendInvitationMessage error");
			}
		}
		
		/// <summary>
		/// Post a timeline.
		/// </summary>
            private void OnCompletePostTimeline(string msg)
		{
			if (! ProcessCallback<PostTimelineResult>(msg))
			{
				Logger.LogError("OnCompletePostTimeline error");
			}
		}
	}
}
