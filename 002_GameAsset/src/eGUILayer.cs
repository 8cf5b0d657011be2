/// <summary>
/// Layer of a registered UI. Opening a UI closes every open UI of the same or a higher layer
/// (UI_Control.StartUI); None takes no part in that. Sub (popups over a screen) sits above the
/// main screens.
/// </summary>
public enum eGUILayer
{
	None = 0,
	Main1,
	Main2,
	Sub1,
}
