/// <summary>
/// Faces a knight can make; noface shows none.
/// </summary>
public enum eEmotionKind
{
	noface = 0,
	smile,
	sneer,
	tired,
	exciting,
	surprise,
	think,
	sleep,
}
