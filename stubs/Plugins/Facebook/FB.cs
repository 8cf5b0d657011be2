// Stand-in for the Facebook SDK (its FB entry point and the login result): no Facebook service can be
// had here. Init makes the SDK ready; a login lets the user in as a guest under a new id, kept until
// logout; app events are taken and recorded nowhere.
using System.Collections.Generic;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate(FBResult result);

	/// <summary> The answer of a call: Error is null when it was done. </summary>
	public class FBResult
	{
		public string Error { get; private set; }

		public FBResult(string error)
		{
			Error = error;
		}
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		public static string UserId { get; private set; } = string.Empty;

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void Login(FacebookDelegate callback)
		{
			if (!IsLoggedIn)
			{
				UserId = System.Guid.NewGuid().ToString("N");
				IsLoggedIn = true;
			}
			callback?.Invoke(new FBResult(null));
		}

		public static void Logout()
		{
			IsLoggedIn = false;
			UserId = string.Empty;
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
		}
	}
}
