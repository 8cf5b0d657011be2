// Stand-in for the sign-in SDK's native platform plugin (the Android side that the SDK's DeviceManager
// calls into): the platform's sign-in service can't be had here. A login, guest or not, lets the user in as
// a guest under a new user id and session key; the profile calls keep the signed-in user's nickname and
// avatar and give back what was last stored; there are no contacts or friends, so friend lists and the
// event list are empty, message quotas are zero, invitations and timeline posts fail, and friend requests,
// the web view and the agreement URLs are not done.
// A request is answered one frame later, as the engine delivers a native plugin's message: "OnComplete" +
// the method's name is sent to the receiver object named in the call, with the JSON reply
// {"request_key": key, "value": {...}} or {"request_key": key, "exception": {"type": kind, "message": text}}.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Solvevel.Native
{
	public static class GcsPlugin
	{
		class Account
		{
			public string UserId;
			public string Nickname;
			public byte[] Avatar;
		}

		static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		// Avatar bytes of each avatar reply, by request key, until the SDK takes them.
		static readonly Dictionary<string, byte[]> avatarImages = new Dictionary<string, byte[]>();
		static readonly List<object[]> purchaseHistory = new List<object[]>();
		static Account current;

		// The calls that answer at once. The app was not opened through a referrer here and no customer
		// centre is set up, so those answers are empty; there is no market and no web session to act on.
		public static string Call(string method, params object[] args)
		{
			switch (method)
			{
				case "GetLaunchReferrer":
				case "GetInstallReferrer":
				case "GetCsEmailInfo":
					return "{}";
				case "EnqueuePurchaseHistoryForAndroid":
					purchaseHistory.Add(args);
					return "true";
				default:
					return null;
			}
		}

		public static void Request(string method, string receiver, string requestKey, params object[] args)
		{
			object value = null;
			string error = null;
			string message = null;
			Account account;

			if (current == null && method != "Login" && method != "LoginAsGuest" && method != "GetAgreementUrls"
				&& method != "GetEventList" && method != "ShowGcsWebView" && method != "LogClickReferrer")
			{
				error = "NotLoggedIn";
				message = method + ": no user is signed in";
			}
			else switch (method)
			{
				case "Login":
				case "LoginAsGuest":
					current = new Account { UserId = System.Guid.NewGuid().ToString() };
					accounts[current.UserId] = current;
					value = new { user_id = current.UserId, session_key = System.Guid.NewGuid().ToString(), is_guest = true };
					break;
				case "GetMyProfile":
					value = Profile(current);
					break;
				case "UpdateMyProfile":
					current.Nickname = (string)args[0];
					value = Profile(current);
					break;
				case "UpdateMyAvatarImage":
					current.Avatar = (byte[])args[0];
					value = Profile(current);
					break;
				case "GetMyAvatarImage":
					value = Avatar(requestKey, current, args[0]);
					break;
				case "GetUserProfile":
				case "GetUserAvatarImage":
					if (!accounts.TryGetValue((string)args[0], out account))
					{
						error = "UserNotFound";
						message = method + ": no user " + args[0];
					}
					else value = method == "GetUserProfile" ? Profile(account) : Avatar(requestKey, account, args[1]);
					break;
				case "GetFriendList":
				case "GetFriendRequestList":
					value = new { type = args[0], start = args.Length > 1 ? args[1] : 0, count = 0, total = 0, users = new object[0] };
					break;
				case "GetEventList":
					value = new { events = new string[0] };
					break;
				case "GetMessageQuota":
					value = new { bbm_invite = new { max = 0, remain = 0 }, bbm_message = new { max = 0, remain = 0 }, bbm_timeline = new { max = 0, remain = 0 } };
					break;
				case "SendInvitationMessage":
					Dictionary<string, string> resultSet = new Dictionary<string, string>();
					foreach (string userId in (IEnumerable<string>)args[1]) resultSet[userId] = "FAIL_BBM";
					value = new { result_set = resultSet };
					break;
				case "PostTimeline":
					value = new { is_failed = true };
					break;
				case "RebuildSocialGraph":
				case "LogClickReferrer":
					value = new { };
					break;
				default:
					error = "Unavailable";
					message = method + ": not done, the platform service is not there";
					break;
			}

			Dictionary<string, object> reply = new Dictionary<string, object> { { "request_key", requestKey } };
			if (error != null) reply["exception"] = new { type = error, message = message };
			else reply["value"] = value;

			// A message to an object that is gone is dropped, as the engine does.
			GameObject target = GameObject.Find(receiver);
			if (target != null) target.GetComponent<MonoBehaviour>().StartCoroutine(Deliver(target, "OnComplete" + method, JsonConvert.SerializeObject(reply)));
		}

		public static byte[] TakeAvatarImage(string requestKey)
		{
			avatarImages.TryGetValue(requestKey, out byte[] image);
			avatarImages.Remove(requestKey);
			return image;
		}

		static object Profile(Account account) => new { user_id = account.UserId, nickname = account.Nickname };

		// The image is kept as it was uploaded, whatever size is asked for.
		static object Avatar(string requestKey, Account account, object imageType)
		{
			avatarImages[requestKey] = account.Avatar;
			return new { user_id = account.UserId, image_type = imageType };
		}

		static IEnumerator Deliver(GameObject target, string methodName, string json)
		{
			yield return null;
			target.SendMessage(methodName, json);
		}
	}
}
