/// <summary>
/// Kinds of account a user signs in with, as UserManager.AccountType holds them. 0 is an account
/// not yet linked to any service (the option screen offers links for it); the id/password sign-up
/// stores 1 and a platform sign-in without a service type stores 5.
/// </summary>
public static class ACCOUNT_TYPE
{
	public const int ACCOUNT_AUTH = 0;
	public const int ACCOUNT_IDPW = 1;
	public const int ACCOUNT_FACEBOOK = 2;
	public const int ACCOUNT_IOSGPGS = 3;
	public const int ACCOUNT_ALVARA = 4;
	public const int ACCOUNT_GPGS = 5;
	public const int ACCOUNT_MELLEMEX_NATHAN = 6;
	public const int ACCOUNT_BBM = 7;
}
