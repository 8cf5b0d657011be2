using TalvoLio;
using UnityEngine;

/// <summary>
/// GameManager: a new game, the data check after login and log-out (needs TalvoLio.SceneManager, UserManager, PrinoNia.NetManager).
/// </summary>
public partial class GameManager
{
	/// <summary>
	/// A new user with a nickname: default data, the tutorial from its first step, then the
	/// intro story.
	/// </summary>
	public void NewStart(string nickName)
	{
		UserManager.Instance.SetNickName(nickName, true);
		SceneManager.Instance.InitDefaultData(PrinoNia.NetManager.Instance.IsNetworkPlay());
		StartTutorial();
		MoveScene("Intro");
	}

	/// <summary>
	/// After login (from the Login scene): a user whose local data is missing or of an old
	/// format gets default data.
	/// </summary>
	public void DataCheck()
	{
		if (!VersionManager.Instance.Check("user_data_ver", "150708c"))
		{
			SceneManager.Instance.InitDefaultData(false);
		}
	}

	/// <summary> Ends the session: the user's data and the saved login are dropped and the login scene opens. </summary>
	public void LogOut()
	{
		SceneManager.Instance.ClearData();
		UserManager.Instance.SetLoginAuthToken(string.Empty);
		Crypto.SetDefaultKey();
		MoveScene("LogIn");
	}
}
