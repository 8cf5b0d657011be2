/// <summary>
/// The chat window's modes. Each value is also the index of its button under set_mode and the
/// value that SetMode reads from that button's ButtonHelper (0 normal, 1 whisper, 2 clan).
/// </summary>
public partial class UI_ConsoleWindow
{
	public enum eCHAT_MODE
	{
		MODE_NORMAL = 0,
		MODE_WHISPER = 1,
		MODE_CLANCHAT = 2,
	}
}
