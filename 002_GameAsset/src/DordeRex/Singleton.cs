namespace DordeRex
{
	/// <summary>
	/// Plain (non-MonoBehaviour) singleton. The instance is made on the first access to Instance,
	/// so a derived class's constructor runs then (SceneManager runs its prefs check there).
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		private static T s_instance;

		public static T Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new T();
				}
				return s_instance;
			}
		}
	}
}
