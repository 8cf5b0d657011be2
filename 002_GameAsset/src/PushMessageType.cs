/// <summary>
/// Kinds of local push notice (GameManager.SetPush); each kind keeps one notice at a time.
/// </summary>
public enum PushMessageType
{
	Dispatch = 1,
}
