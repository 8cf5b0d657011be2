/// <summary>
/// Sprite names of the currency icons (the same that RewardManager.GetIconName gives for gems
/// and gold).
/// </summary>
public static class eIconPath
{
	public const string ICON_CASH = "icon_soul";
	public const string ICON_GOLD = "icon_coin";
}
