/*
 * Holds the device's connection settings: account server, game server, game and retail IDs, device
 * ID, mobile type and screen size. The constructor reads each ID from PlayerPrefs and falls back
 * to a built-in default when nothing is stored. SaveSetting writes those four IDs back.
 */
namespace PrinoNia
{
    using System.Security.Cryptography;
	using System.Text;
    using UnityEngine.UI;
 
    using LitJson;
    using DordeRex;

	using Facebook;

	using CatsuPackage;

	using GameEvent;
    using UnityEngine;


    public class GameSetting : Singleton<GameSetting>
	{
        public GameSetting()
		{
			MobileType = PlatformUtil.MobileType;
			AccountSvID = 101;
			// PlayerPrefs.GetInt returns 0 for a missing key, so 0 means "not saved" and the
			// default stays; a saved 0 can never replace the default. The same pattern repeats for
			// the game server and game IDs.
			int idTemp = PlayerPrefs.GetInt("g_AccountSvID");
			if (idTemp != 0)
				AccountSvID = idTemp;
			
			GameSvID = 1001;
			idTemp = PlayerPrefs.GetInt("g_GameSvID");
			if (idTemp != 0)
				GameSvID = idTemp;
			
			GameID = 10;
			idTemp = PlayerPrefs.GetInt("g_GameID");
			if (idTemp != 0)
				GameID = idTemp;

			RetailID = "0000";
			// GetString returns an empty string for a missing key, so an empty saved RetailID
			// falls back to "0000".
			string tempString = PlayerPrefs.GetString("g_RetailID");
			if (tempString.Length != 0)
				RetailID = tempString;
			
			DeviceID = GetDeviceID();
			Debug.Log("-- deviceIDKey : " + DeviceID);

            // The screen size is captured once, when the singleton is built, and later resolution
            // changes do not update it.
            ScreenX = Screen.width;
            ScreenY = Screen.height;
        }

		public int MobileType { get; set; }
		public int AccountSvID { get; set; }
		public int GameSvID { get; set; }
		public int GameID { get; set; }
		public string RetailID { get; set; }
		public string DeviceID { get; set; }
        public int ScreenX { get; set; }
        public int ScreenY { get; set; }
        public string RoleName { get; set; }

        /// <summary>
        /// Only the four IDs are persisted. DeviceID, MobileType, the screen size and RoleName are
        /// rebuilt or left unset on the next run.
        /// </summary>
        public void SaveSetting()
		{
			PlayerPrefs.SetInt("g_AccountSvID",AccountSvID);
			PlayerPrefs.SetInt("g_GameSvID",GameSvID);
			PlayerPrefs.SetInt("g_GameID",GameID);
			PlayerPrefs.SetString("g_RetailID",RetailID);
		}
		
		public string GetDeviceID()
		{			
			return PlatformUtil.DeviceUniqueId;
		}
	}

	public class PK_ChannelList
	{
		public PK_ChannelList() { }
		public int		ID { get; set; }
		public string	VerAos { get; set; }
		public string	VerIos { get; set; }
		public int		ServiceType { get; set; }
		public string	Notice { get; set; }
		public int		State { get; set; }
		public string	Param1 { get; set; }
		public string	Param2 { get; set; }
		public string	Param3 { get; set; }
	}
}
