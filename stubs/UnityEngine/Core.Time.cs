// Stand-in for the game engine's Time: the engine can't be had here. The frame loop (EngineHost) steps it
// by a fixed step, so runs repeat exactly.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static double unscaledNow;
		internal static double levelLoadAt;
		internal static int frames;
		static float m_deltaTime;

		public static float timeScale = 1f;

		public static float deltaTime => m_deltaTime;
		public static float time => (float)now;
		public static float realtimeSinceStartup => (float)unscaledNow;
		public static float timeSinceLevelLoad => (float)(now - levelLoadAt);

		internal static void BeginFrame(float step)
		{
			frames++;
			m_deltaTime = step * timeScale;
			now += m_deltaTime;
			unscaledNow += step;
		}

		internal static void LevelLoaded() { levelLoadAt = now; }

		internal static void Reset()
		{
			now = unscaledNow = levelLoadAt = 0;
			frames = 0;
			m_deltaTime = 0f;
			timeScale = 1f;
		}
	}
}
