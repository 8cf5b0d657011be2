// Stand-in for the game engine's input and device types (Input, KeyCode, Screen, SystemInfo,
// SystemLanguage): the engine can't be had here. There is no device: keys come from the host, which presses a key for
// one frame (EngineHost.PressKey); the pointer and mouse buttons are set by the host or a test.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public static class Input
	{
		static readonly bool[] mouseHeld = new bool[3];
		static readonly bool[] mouseDown = new bool[3];

		public static Vector3 mousePosition { get; set; }

		public static bool GetKeyDown(KeyCode key) => EngineHost.IsKeyDown(key);
		public static bool GetMouseButton(int button) => mouseHeld[button];

		// A key or mouse button is held / went down this frame.
		public static bool anyKey => EngineHost.AnyKeyDown || mouseHeld[0] || mouseHeld[1] || mouseHeld[2];
		public static bool anyKeyDown => EngineHost.AnyKeyDown || mouseDown[0] || mouseDown[1] || mouseDown[2];

		// Host side: a mouse button (0 left, 1 right, 2 middle) goes down or up.
		public static void SetMouseButton(int button, bool held)
		{
			if (held && !mouseHeld[button]) mouseDown[button] = true;
			mouseHeld[button] = held;
		}

		// Engine side, after each frame: a button's "went down" lasts one frame.
		public static void EndFrame()
		{
			for (int i = 0; i < mouseDown.Length; i++) mouseDown[i] = false;
		}
	}

	public static class Screen
	{
		// A portrait phone screen.
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public static class SystemInfo
	{
		// There is no graphics device here.
		public static string graphicsDeviceVendor => "none";
		public static int supportsStencil => 0;
		public static bool supportsImageEffects => false;
	}

	public enum SystemLanguage
	{
		ChineseTraditional,
		English,
		French,
		German,
		Indonesian,
		Japanese,
		Korean,
		Portuguese,
		Russian,
		Thai,
		Vietnamese,
		Unknown,
	}
}
