using DordeRex;

/// <summary>
/// The platform's achievement and social sign-in (game center); it keeps whether the user is
/// signed in and tells the login screen the result.
/// </summary>
public class GameCenterManager : Singleton<GameCenterManager>
{
	public bool isSignIn { get; private set; }
	bool m_built;

	public void Build()
	{
		m_built = true;
	}

	/// <summary>
	/// Signs in with the platform; no platform account is reachable here, so the sign-in fails and,
	/// when asked to, the login screen hears it (its SocialLogInFail).
	/// </summary>
	public void SocialSignIn(bool _notify = false)
	{
		isSignIn = false;
		if (_notify)
		{
			UnityEngine.GameObject ui = UnityEngine.GameObject.FindWithTag("ui");
			if (ui != null)
				ui.SendMessage("SocialLogInFail", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SocialSignOut()
	{
		isSignIn = false;
	}
}
