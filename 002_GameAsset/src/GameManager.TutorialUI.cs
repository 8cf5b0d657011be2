/// <summary>
/// GameManager: the screen the tutorial step in progress allows, from the tutorial table.
/// </summary>
public partial class GameManager
{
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
