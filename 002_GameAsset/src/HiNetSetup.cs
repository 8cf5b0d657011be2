/// <summary>
/// The network settings of the client: the version of the game (from Script/GameSetup) that the
/// login screen checks against the server's minimum version.
/// </summary>
public static class HiNetSetup
{
	static string version = string.Empty;

	public static void SetVersion(string _version)
	{
		version = _version;
	}
}
