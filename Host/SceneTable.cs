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
		}
	}
}
