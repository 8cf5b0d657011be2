using UnityEngine;

namespace PrinoNia
{
	/// <summary>
	/// What the device is: its kind (1 Android, 2 iOS, 0 other, by the build's platform define)
	/// and an id kept for it in prefs (made once).
	/// </summary>
	public static class PlatformUtil
	{
		public static int MobileType
		{
			get
			{
#if UNITY_ANDROID
				return 1;
#elif UNITY_IPHONE
				return 2;
#else
				return 0;
#endif
			}
		}

		public static string DeviceUniqueId
		{
			get
			{
				string id = PlayerPrefs.GetString("g_DeviceUniqueId");
				if (string.IsNullOrEmpty(id))
				{
					id = System.Guid.NewGuid().ToString("N");
					PlayerPrefs.SetString("g_DeviceUniqueId", id);
					PlayerPrefs.Save();
				}
				return id;
			}
		}
	}
}
