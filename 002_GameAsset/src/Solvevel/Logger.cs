namespace Solvevel
{
	/// <summary>
	/// The SDK's log lines, written to the engine's log and marked as the SDK's.
	/// </summary>
	public static class Logger
	{
		public static void Log(string message)
		{
			UnityEngine.Debug.Log("[GcsSdk] " + message);
		}

		public static void LogError(string message)
		{
			UnityEngine.Debug.LogError("[GcsSdk] " + message);
		}
	}
}
