/// <summary>
/// The result code at the head of a reply body; 0 is success, anything else a failure.
/// </summary>
public enum eResultCode
{
	success = 0,
	RESULT_OK = 0,
}
