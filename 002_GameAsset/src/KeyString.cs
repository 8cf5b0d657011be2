/// <summary>
/// Keys of the ActionParam that GameManager.CommonPopup reads to show a price: the amount and
/// the sprite of its currency.
/// </summary>
public static class KeyString
{
	public const string INT = "int";
	public const string STRING = "string";
}
