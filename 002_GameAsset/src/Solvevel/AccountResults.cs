namespace Solvevel
{
	// Replies that GcsSdk has handlers for, to requests that no call of the SDK makes; nothing in them is
	// read.

	public class ValidateSessionResult : GcsResult
	{
	}

	public class VerifyBbmClientResult : GcsResult
	{
	}

	public class SwitchAccountResult : GcsResult
	{
	}
}
