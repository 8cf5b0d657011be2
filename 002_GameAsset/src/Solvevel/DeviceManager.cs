/*
 * Turns each SDK call into one plugin call, either a direct GcsPlugin.Call whose string reply is
 * read here or a Request whose answer reaches GcsSdk later. Direct calls pass the method and their
 * arguments and read the returned text: as JSON through JsonUtil, or as the text "true" for a yes
 * or no answer. The request calls differ only in which extra arguments they forward. GcsSdk.cmdKey
 * is the only state they share, and the waiter is filed there before the plugin is asked. Avatar
 * replies also need CheckAndRetrieveAvatarImage to fetch their bytes by request key.
 */
using System;
using System.Collections.Generic;
using Solvevel.Native;
using Solvevel.Profile;

namespace Solvevel
{
	/// <summary>
	/// The bridge from the SDK's calls to the native plugin. A request is filed in GcsSdk.cmdKey under a
	/// new request key with the task or callback that waits for it, and goes to the plugin with the
	/// method's name, the receiver object's name and the key; the plugin answers later by sending
	/// "OnComplete" + the method's name to the receiver, with the key in its reply. Enum arguments go as
	/// their EnumDescription strings. The other calls answer at once.
	/// </summary>
	internal static class DeviceManager
	{
		/// <summary>
		/// callbackOrTask is stored as a plain object, so either a GcsTask or a callback can wait
		/// on the same key.
		/// </summary>
		private static void Request(string method, string objectName, object callbackOrTask, params object[] args)
		{
			// A new GUID for each request keeps two calls of the same method, waiting at once,
			// from sharing a cmdKey entry.
			string requestKey = Utils.GenerateGUID();

			// Filed before the plugin is asked, so a reply that comes at once still finds its
			// waiter.
			GcsSdk.cmdKey[requestKey] = callbackOrTask;

			// Only enum arguments are replaced, in place in the params array; strings, bools,
			// ints, byte arrays and lists pass as they are.
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] is Enum)
				{
					// For example, a Type.Friend member with an EnumDescription goes as that
					// string, and one without it goes as its member name.
					args[i] = Utils.EnumToDescription((Enum)args[i]);
				}
			}

			GcsPlugin.Request(method, objectName, requestKey, args);
		}

		/// <summary>
		/// env goes as its member name through ToString, not as its EnumDescription as a Request
		/// would send it.
		/// </summary>
		public static void InitializeEx(string method, string appId, Type.Env env)
		{
			GcsPlugin.Call(method, appId, env.ToString());
		}

		public static void ClearSession(string method)
		{
			GcsPlugin.Call(method);
		}

		public static Dictionary<string, string> GetLaunchReferrer(string method)
		{
			// The plugin's reply is read as one JSON object whose values are all strings.
			return JsonUtil.SharedInstance.Deserialize<Dictionary<string, string>>(GcsPlugin.Call(method));
		}

		public static Dictionary<string, string> GetInstallReferrer(string method)
		{
			return JsonUtil.SharedInstance.Deserialize<Dictionary<string, string>>(GcsPlugin.Call(method));
		}

		public static bool EnqueuePurchaseHistoryForAndroid(string method, string platform, string country, float price, string currency,
			string purchaseId, string purchaseToken, string inappPurchaseData, string inappPurchaseSignature, string productId, string reserved)
		{
			// Only the exact reply "true" gives true; any other text, including "True", gives
			// false.
			return GcsPlugin.Call(method, platform, country, price, currency, purchaseId, purchaseToken,
				inappPurchaseData, inappPurchaseSignature, productId, reserved) == "true";
		}

		public static void GotoMarketForBBM(string method)
		{
			GcsPlugin.Call(method);
		}

		public static void gotoMarketForBribevelMoreGames(string method)
		{
			GcsPlugin.Call(method);
		}

		public static CsEmailInfo GetCsEmailInfo(string method)
		{
			return JsonUtil.SharedInstance.Deserialize<CsEmailInfo>(GcsPlugin.Call(method));
		}

		/// <summary>
		/// Image bytes do not travel in the reply message: the plugin keeps them under the request key, and
		/// an avatar result fetches them here before its task or callback sees it.
		/// </summary>
		public static void CheckAndRetrieveAvatarImage(GcsResult value, string requestKey)
		{
			// Only the two avatar result types take bytes; any other result is left unchanged.
			// requestKey must be the key the request was filed under.
			if (value is GetMyAvatarImageResult)
			{
				(value as GetMyAvatarImageResult).AvatarImage = GcsPlugin.TakeAvatarImage(requestKey);
			}
			else if (value is GetUserAvatarImageResult)
			{
				(value as GetUserAvatarImageResult).AvatarImage = GcsPlugin.TakeAvatarImage(requestKey);
			}
		}

		public static void GetAgreementUrls(string method, string objectName, object callbackOrTask)
		{
			Request(method, objectName, callbackOrTask);
		}

		public static void GetEventList(string method, string objectName, object callbackOrTask)
		{
			Request(method, objectName, callbackOrTask);
		}

		public static void GetMessageQuota(string method, string objectName, object callbackOrTask)
		{
			Request(method, objectName, callbackOrTask);
		}

		public static void ShowGcsWebView(string method, string objectName, object callbackOrTask, string type, string id)
		{
			Request(method, objectName, callbackOrTask, type, id);
		}

		public static void LogClickReferrer(string method, string objectName, object callbackOrTask, string type)
		{
			Request(method, objectName, callbackOrTask, type);
		}

		public static void Login(string method, string objectName, object callbackOrTask)
		{
			Request(method, objectName, callbackOrTask);
		}

		public static void LoginAsGuest(string method, string objectName, object callbackOrTask)
		{
			Request(method, objectName, callbackOrTask);
		}

		public static void GetMyProfile(string method, string objectName, object callbackOrTask)
		{
			Request(method, objectName, callbackOrTask);
		}

		/// <summary>
		/// imageType is an enum, so Request sends its EnumDescription string.
		/// </summary>
		public static void GetMyAvatarImage(string method, string objectName, object callbackOrTask, Type.ImageIn imageType)
		{
			Request(method, objectName, callbackOrTask, imageType);
		}

		public static void UpdateMyProfile(string method, string objectName, object callbackOrTask, string nickname)
		{
			Request(method, objectName, callbackOrTask, nickname);
		}

		public static void UpdateMyAvatarImage(string method, string objectName, object callbackOrTask, byte[] image)
		{
			// The image bytes go to the plugin as one argument.
			Request(method, objectName, callbackOrTask, image);
		}

		public static void GetUserProfile(string method, string objectName, object callbackOrTask, string userId)
		{
			Request(method, objectName, callbackOrTask, userId);
		}

		public static void GetUserAvatarImage(string method, string objectName, object callbackOrTask, string userId, Type.ImageIn imageType)
		{
			Request(method, objectName, callbackOrTask, userId, imageType);
		}

		public static void GetFriendList(string method, string objectName, object callbackOrTask, Type.Friend type)
		{
			Request(method, objectName, callbackOrTask, type);
		}

		/// <summary>
		/// The paged form sends start and count after the type, in that order; the other overload
		/// sends the type alone.
		/// </summary>
		public static void GetFriendList(string method, string objectName, object callbackOrTask, Type.Friend type, int start, int count)
		{
			Request(method, objectName, callbackOrTask, type, start, count);
		}

		public static void GetFriendRequestList(string method, string objectName, object callbackOrTask, Type.FriendRequest type)
		{
			Request(method, objectName, callbackOrTask, type);
		}

		public static void GetFriendRequestList(string method, string objectName, object callbackOrTask, Type.FriendRequest type, int start, int count)
		{
			Request(method, objectName, callbackOrTask, type, start, count);
		}

		public static void SendFriendRequest(string method, string objectName, object callbackOrTask, string userId)
		{
			Request(method, objectName, callbackOrTask, userId);
		}

		/// <summary>
		/// accept goes to the plugin as a bool, not as text.
		/// </summary>
		public static void RespondFriendRequest(string method, string objectName, object callbackOrTask, string userId, bool accept)
		{
			Request(method, objectName, callbackOrTask, userId, accept);
		}

		public static void RemoveFromFriends(string method, string objectName, object callbackOrTask, string userId)
		{
			Request(method, objectName, callbackOrTask, userId);
		}

		/// <summary>
		/// The user id list goes as a single argument, not spread into separate ones.
		/// </summary>
		public static void SendInvitationMessage(string method, string objectName, object callbackOrTask, string templateCode, List<string> userIds)
		{
			Request(method, objectName, callbackOrTask, templateCode, userIds);
		}

		public static void PostTimeline(string method, string objectName, object callbackOrTask, string message)
		{
			Request(method, objectName, callbackOrTask, message);
		}

		/// <summary>
		/// refreshType is sent as its EnumDescription string.
		/// </summary>
		public static void RebuildSocialGraph(string method, string objectName, object callbackOrTask, Type.RefreshType refreshType)
		{
			Request(method, objectName, callbackOrTask, refreshType);
		}
	}
}
