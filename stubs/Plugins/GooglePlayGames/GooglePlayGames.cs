// Stand-in for the Google Play Games plugin (the platform's game-centre sign-in): no platform account can
// be had here. Activate makes the platform; its local user's Authenticate lets the user in as a guest under
// a new id, kept until sign-out.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }

		public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null)
				Instance = new PlayGamesPlatform();
			return Instance;
		}

		public void SignOut()
		{
			localUser.SignOut();
		}
	}

	public class PlayGamesLocalUser
	{
		public string id { get; private set; } = string.Empty;
		bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			if (!authenticated)
			{
				id = Guid.NewGuid().ToString("N");
				authenticated = true;
			}
			callback?.Invoke(true);
		}

		internal void SignOut()
		{
			authenticated = false;
			id = string.Empty;
		}
	}
}
