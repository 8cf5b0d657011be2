/// <summary>
/// The user's game data entries that are saved on the server (Send_SaveGameData) and loaded back
/// (Send_LoadUserGameData): each entry has a code, the prefs key and the value.
/// </summary>
public class GameData
{
	/// <summary>What an entry holds; the loader reloads the matching manager.</summary>
	public enum eCode
	{
		None = 0,
		Daily2 = 2,
		MaterialShop = 4,
		RedCube = 9,
	}

	/// <summary>_saveType of the packet; 0 would mean local only and is never sent.</summary>
	public enum eSaveType
	{
		SaveSingle = 1,
	}
}
