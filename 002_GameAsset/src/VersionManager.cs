using UnityEngine;

/// <summary>
/// Version stamps of the locally saved data formats. Each manager stamps its format when it
/// writes defaults (Save) and checks the stamp before reading its saved data (Check); a missing
/// or other stamp means the saved data is of an old format and is rebuilt.
/// </summary>
public class VersionManager : DordeRex.Singleton<VersionManager>
{
	// Format of the whole prefs store; prefs written under another format are thrown away.
	const string PREFS_VERSION_KEY = "prefs_data_ver";
	const string PREFS_VERSION = "150708";

	public void Save(string key, string version)
	{
		Crypto.SetPrefsString(key, version);
	}

	public bool Check(string key, string version)
	{
		return Crypto.GetPrefsString(key, string.Empty) == version;
	}

	/// <summary>
	/// Run once at start (SceneManager's constructor): prefs of another store format are cleared,
	/// then the current format is stamped.
	/// </summary>
	public void CheckPlayerPrefsData()
	{
		string saved = PlayerPrefs.GetString(PREFS_VERSION_KEY, string.Empty);
		if (saved == PREFS_VERSION)
			return;
		if (!string.IsNullOrEmpty(saved))
		{
			PlayerPrefs.DeleteAll();
		}
		PlayerPrefs.SetString(PREFS_VERSION_KEY, PREFS_VERSION);
	}
}
