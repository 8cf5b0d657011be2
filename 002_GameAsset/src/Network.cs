/// <summary>
/// Network constants: connection server targets, result codes (OK 200, FAIL 500, INCORRECT 501), an
/// auto-login value of 0 and the chat event name. CashInfo, declared alongside, holds three strings
/// for one purchase entry.
/// </summary>
public static class Network
{
	/// <summary>
	/// 연결 서버 구분.
	/// </summary>
	public enum eConnServerType
	{
        eServerType_Dev = 1,
        eServerType_Genghis = 2,
        eServerType_Hong = 3,
    }

    public enum eNetCodeType
    {
        OK = 200,
        FAIL = 500,
        INCORRECT = 501,
    }
    public const int AUTO_AUTHTOKEN_LOGIN = 0;      //자동로그인 시간

    public const string EVENT_CHAT = "onChat";
}

public struct CashInfo
{
    public string pID;
    public string Cost;
    public string CurrencyCode;
}
