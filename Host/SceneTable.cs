using UnityEngine;

namespace Host
{
	/// <summary>
	/// The game's scene and prefab table: for each scene the code loads and each prefab it loads, the
	/// components on its root and no more. Tests register the same table.
	/// </summary>
	public static class SceneTable
	{
		public static void Register()
		{
			// The logo; it goes on to LogIn.
			EngineHost.RegisterScene("UI_CI", typeof(UI_CI));

			// The loading screen that GameManager.MoveScene goes through; it loads GameManager.nextSceneName.
			EngineHost.RegisterScene(GameManager.LOADING_SCENE, typeof(UI_Dummy));

			// The maps the log-in screen turns behind its menus (UI_LogIn.ShowMap): art only.
			for (int i = 0; i < MAX.MAPITEM; i++)
				EngineHost.RegisterPrefab("Map/map" + i);

			// The guild reward window that the clan scene opens (UI_ClanScene.UIOn_Guild).
			EngineHost.RegisterPrefab("UI/set_guild", typeof(UI_GuildLevelReward));
			// The reward guide popup that the clan scene opens (UI_ClanScene.UIOn_Guide_ClanWar).
			EngineHost.RegisterPrefab("UI/set_leagueGuide4", typeof(UI_Guide));
			// The league reward guide that the house opens (UI_House.UIOn_Guide_PVP).
			EngineHost.RegisterPrefab("UI/set_leagueGuide", typeof(UI_LeagueGuide));
		}
	}
}
