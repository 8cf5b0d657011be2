// Stand-in for the game engine's Application: the engine can't be had here. Scene loads go through the
// scene table the host registered with EngineHost; the data folder is GAME_DATA_DIR or a folder under the
// user's local application data.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameAsset");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static SystemLanguage systemLanguage =>
			Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage lang) ? lang : SystemLanguage.English;

		// At the end of the frame: ends every object not kept with DontDestroyOnLoad and builds the named scene.
		public static void LoadLevel(string name) => EngineHost.LoadLevel(name);

		public static AsyncOperation LoadLevelAsync(string levelName) => EngineHost.LoadLevelAsync(levelName);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.QuitRequested = true;
		}

		// No browser here: the address is logged.
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}
}
