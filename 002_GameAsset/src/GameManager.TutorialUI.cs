/// <summary>
/// GameManager: the tutorial step in progress and the screen it allows, from the tutorial table.
/// </summary>
public partial class GameManager
{
	/// <summary>
	/// The tutorial step in progress (AssetTutorial._index), -1 when done or none, and while the
	/// saved step waits for its guild level (_con_guildLv).
	/// </summary>
	public int GetTutorialIndex()
	{
		int index = Crypto.GetPrefsInt(TUTORIAL_KEY, -1);
		if (index >= 0 && TalvoLio.GuildManager.Instance.GetLevel() < GameAsset.AssetManager.Instance.Tutorial[index]._con_guildLv)
			return -1;
		return index;
	}

	/// <summary>
	/// The one screen (eGUISetID) that the tutorial step in progress lets open, 0 when any may.
	/// </summary>
	public int OnlyOpenUI()
	{
		int index = GetTutorialIndex();
		if (index < 0)
			return 0;
		return GameAsset.AssetManager.Instance.Tutorial[index]._uiIndex;
	}
}
