/// <summary>
/// How the user signs in on the login screen: None leaves the social account type as it is
/// (UI_LogIn.ActionSocialSignIn), Normal is an account with id and password (UI_LogIn.LogInClick).
/// </summary>
public enum eAccountType
{
	None = 0,
	Normal = 1,
}
