// Stand-in for the engine's ad service (UnityEngine.Advertisements): the ad network can't be had here.
// An ad is always ready; showing one shows nothing and reports through the callback that it was watched
// to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool isInitialized;

		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

		public static bool IsReady() => isInitialized;

		public static void Show(string zoneId, ShowOptions options)
		{
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
