/*
 * Holds the current user's account, login, server and GM state in one singleton, plus an in-memory
 * list of purchased billing items. The constructor runs Clear, which resets every field, reloads
 * the account fields from PlayerPrefs and the Crypto prefs helpers, then reads the service type
 * from the GameSetup resource text. Setters with a _save flag write their value to storage at
 * once, while SaveLocal writes all persisted account fields together. Billing queries resolve
 * stored AssetIDs through AssetManager and compare _innateNumber, so different asset IDs that
 * share an innate number count as one purchase. Server time is extrapolated from the snapshot
 * taken by SetServerLoginTime.
 */
namespace TalvoLio
{
	using System;
	using System.Collections.Generic;
	using PrinoNia;
	using DordeRex;
	using LitJson;
	using TalvoLio;
	using GameAsset;
	using UnityEngine;
	
	public class UserManager : Singleton<UserManager>
	{
		/// <summary>
		/// Purchase records live only in memory: Init replaces the list and nothing here saves or
		/// loads it. AddBillingItem keeps at most one entry per AssetID, but only for IDs that
		/// AssetManager knows.
		/// </summary>
		private List< BillingItemBuyInfo > _billingItemBuyItemInfo = new List<BillingItemBuyInfo>();
		
		public class BillingItemBuyInfo
		{
			public int AssetID;
			public DateTime LastBuyDate;
			public DateTime RewardDate;
		}
		
		public UserManager()
		{
			// Runs Clear so a fresh singleton already carries the stored account values and the
			// configured service type.
			Clear();
		}
		
		public int AccountType { get; private set; }
		public string LoginAuthToken { get; private set; }
		public string AccountName { get; private set; }
		public string Password { get; private set; }

		public int UserId { get; private set; }
		public string NickName { get; private set; }
		public enum eLoginState { NONE = 0, LOGINED = 1 }
		/// <summary>
		/// Compared against 1 (the value of eLoginState.LOGINED) by IsLogined. It is set only
		/// through SetLoginState and reset to 0 by Init.
		/// </summary>
		public int m_LoginState { get; private set; }
		public int m_ServiceType { get; set; }
		public int m_SelectServiceType { get; set; }
		public GM.GMLv m_GmLv { get; set; }
		public int ServerID { get; set; }
		public string ServerHost { get; set; }
		public int m_AccountLink { get; set; }
		public int m_ChannelID { get; set; }
		public DateTime m_ServerDateTime { get; set; }
		public DateTime m_LocalLoginTime { get; set; }

		public void Clear()
		{
			// Init runs first because LoadLocal restores only the persisted account fields. Login
			// state, server, GM level, times and the billing list keep the defaults Init gives
			// them.
			Init();
			LoadLocal();
			LoadSetup();
		}

		public void Init()
		{
			AccountType = 0;
			LoginAuthToken = string.Empty;
			AccountName = string.Empty;
			Password = string.Empty;
			
			UserId = 0;
			NickName = string.Empty;
			m_LoginState = 0;
			m_ServiceType = 0;
			m_SelectServiceType = 0;
			m_GmLv = GM.GMLv.None;
			ServerID = 0;
			ServerHost = string.Empty;
			m_AccountLink = 0;
			// The channel defaults to 1, unlike the other numeric fields, which default to 0.
			m_ChannelID = 1;
			m_ServerDateTime = DateTime.MinValue;
			m_LocalLoginTime = DateTime.MinValue;
			
			_billingItemBuyItemInfo = new List<BillingItemBuyInfo>();
		}

		public void SetChannelID(int _id)
		{
			m_ChannelID = _id;
		}
		
		public void SetServerHost(string _serverUrl)
		{
			ServerHost = _serverUrl;
		}
		
		public bool IsLogined()
		{
			return (m_LoginState == 1) ? true : false;
		}
		
		public void LoadSetup()
		{
			string tempString = GetGameSetupString("ServiceTypeName");
			// If the setup value is empty, the 0 from Init stays. An unrecognised name also
			// changes nothing, because the string overload returns false without assigning.
			if (tempString.Length > 0)
				SetServiceType(tempString);
		}

		public string GetGameSetupString(string _key)
		{
			// The GameSetup text is read and parsed again on every call. Missing text or a JSON
			// object with no entries gives an empty string, which LoadSetup treats as no setting.
			string jsonString = GameManager.Instance.GetResourceText("Script/GameSetup");
			if (string.IsNullOrEmpty(jsonString))
				return string.Empty;
			
			JsonData json = JsonMapper.ToObject(jsonString);
			if (json.Count <= 0)
				return string.Empty;
			
			return json[_key].ToString();
		}
		
		public void LoadLocal()
		{
			AccountType = PlayerPrefs.GetInt("s_AccountType");
			LoginAuthToken = Crypto.GetDevicePrefsString("g_LoginAuthToken");
			AccountName = PlayerPrefs.GetString("g_AccountName");
			Password = Crypto.GetDevicePrefsString("g_PassportPwd");

			UserId = Crypto.GetPrefsInt("m_UserId", 0);
			// The crypto key is chosen from the loaded UserId before NickName is read, so the
			// nickname is read with that user's key. A UserId of 0 or below uses the default key.
			if (UserId > 0)
			{
				Crypto.SetCryptoKey(UserId.ToString());
			}
			else
			{
				Crypto.SetDefaultKey();
			}
			
			NickName = Crypto.GetPrefsString("m_NickName", string.Empty);
		}

		/// <summary>
		/// Writes the same keys that LoadLocal reads, with the same storage helper for each field,
		/// so the two calls round-trip.
		/// </summary>
		public void SaveLocal()
		{
			PlayerPrefs.SetInt("s_AccountType", AccountType);
			Crypto.SetDevicePrefsString("g_LoginAuthToken", LoginAuthToken);
			PlayerPrefs.SetString("g_AccountName", AccountName);
			Crypto.SetDevicePrefsString("g_PassportPwd", Password);

			Crypto.SetPrefsInt("m_UserId", UserId);
			Crypto.SetPrefsString("m_NickName", NickName);
		}

		public void CreateLocalUser()
		{
			// Only the account name is written immediately. The password and nickname stay in
			// memory until SaveLocal below stores every field, including the UserId of 0.
			SetAccountName("Z1000", true);
			SetPassword("0000", false);
			
			UserId = 0;
			// The crypto key is not reset here, so the stored nickname is read with whichever key
			// is current.
			string defNickName = Crypto.GetPrefsString("m_NickName", String.Empty);
			SetNickName(defNickName, false);
			
			SaveLocal ();
		}

		public void SetAccountName(string _name, bool _save = true)
		{
			AccountName = _name;
			if (_save) PlayerPrefs.SetString("g_AccountName", AccountName);
		}
		
		public void SetPassword(string _pass, bool _save = true)
		{
			Password = _pass;
			if (_save) Crypto.SetDevicePrefsString("g_PassportPwd", Password);
		}

		public bool SetUserId(int _userId, bool _save = true)
		{
			// Returns false for 0 or for an unchanged id, and then touches neither the key nor
			// storage.
			if (_userId == 0 || UserId == _userId)
				return false;
			
			UserId = _userId;
			
			Crypto.SetCryptoKey(_userId.ToString());
			if (_save)
			{
				Crypto.SetPrefsInt("m_UserId", UserId);
			}
			// LoadLocal re-reads every persisted field, including UserId from m_UserId. With _save
			// false, UserId therefore ends up as whatever value the prefs return rather than
			// _userId.
			LoadLocal();

			return true;
		}
		
		public string GetNickNameMax(int _max)
		{
			string nickStr = NickName;
			// Example: with _max 4, "Warrior" becomes "Warr.." (six characters). A name of _max
			// characters or fewer is returned unchanged.
			if (nickStr.Length > _max)
				nickStr = NickName.Substring(0, _max) + "..";

			return nickStr;
		}

		public void SetNickName(string _name, bool _save = true)
		{
			NickName = _name;
			if (_save)
			{
				Crypto.SetPrefsString("m_NickName", NickName);
			}
		}
		
		public void SetLoginState(int _state)
		{
			m_LoginState = _state;
		}
		
		public void SetAccountType(int _accountType, bool _save = true)
		{
			AccountType = _accountType;
			if (_save)
			{
				PlayerPrefs.SetInt("s_AccountType", AccountType);
			}
		}

		public bool HasLoginAuthToken()
		{
			// Account types 0 and 4 never report a token, even when one is stored.
			if (AccountType == 0 || AccountType == 4)
				return false;
			
			if (string.IsNullOrEmpty(LoginAuthToken))
				return false;
			
			return true;
		}
		
		public void SetLoginAuthToken(string _token, bool _save = true)
		{
			LoginAuthToken = _token;
			if (_save)
			{
				Crypto.SetDevicePrefsString("g_LoginAuthToken", _token);
			}
		}
		
		//========================================
		
		public void AddBillingItem(int inAssetID, DateTime inBuyDate, DateTime inRewardDate)
		{
			// Updates in place when a record with this exact AssetID exists. For an asset unknown
			// to AssetManager, the lookup returns null, so each call appends a new entry.
			BillingItemBuyInfo retItem = FindBillingBuyItem(inAssetID);
			if(retItem == null)
				_billingItemBuyItemInfo.Add(new BillingItemBuyInfo {AssetID = inAssetID, LastBuyDate = inBuyDate, RewardDate = inRewardDate });
			else
			{
				retItem.LastBuyDate = inBuyDate;
				retItem.RewardDate = inRewardDate;
			}
		}
		
		public void UpdateBillingItemRewardDate(int inAssetID, DateTime inRewardDate)
		{
			BillingItemBuyInfo retItem = FindBillingBuyItem(inAssetID);
			// Has no effect when no record exists; no entry is created.
			if(retItem != null)
			{
				retItem.RewardDate = inRewardDate;	
			}
		}
		
		//마지막 시간
		public bool GetBillingItemBuyDate(int inAssetID, ref DateTime refBuyTime)
		{
			// On a false result refBuyTime keeps the value the caller passed in.
			BillingItemBuyInfo retItem = FindBillingBuyItem(inAssetID);
			if(retItem != null)
			{
				refBuyTime = retItem.LastBuyDate;
				return true;
			}
			return false;
		}

		public BillingItemBuyInfo FindBillingBuyItem(int inAssetID)
		{
			// Matches the exact AssetID, and only after the asset exists in AssetManager.
			GameAsset.AssetBillingItem asset = AssetManager.Instance.BillingItem.FindID(inAssetID);
			if (asset == null)
				return null;

			foreach (var ownBilling in _billingItemBuyItemInfo)
			{
				if (inAssetID == ownBilling.AssetID)
					return ownBilling;
			}
			
			return null;
		}

		public BillingItemBuyInfo FindBillingInnateNumber(int inAssetID)
		{
			// Matches by innate number. If assets 10 and 11 share an innate number and only 10 was
			// bought, a call with 11 returns 10's record. Stored records whose asset no longer
			// resolves are skipped.
			GameAsset.AssetBillingItem asset = AssetManager.Instance.BillingItem.FindID(inAssetID);
			if (asset == null)
				return null;
			
			foreach (var ownBilling in _billingItemBuyItemInfo)
			{
				GameAsset.AssetBillingItem ownAsset = AssetManager.Instance.BillingItem.FindID(ownBilling.AssetID);
				if (ownAsset == null)
					continue;

				if (ownAsset._innateNumber == asset._innateNumber)
					return ownBilling;
			}

			return null;
		}
		
		public bool IsBuyBillingItem(int inAssetID)
		{
			// Gives the same answer as FindBillingInnateNumber returning non-null.
			GameAsset.AssetBillingItem asset = AssetManager.Instance.BillingItem.FindID(inAssetID);
			if (asset == null)
				return false;
			
			foreach (var ownBilling in _billingItemBuyItemInfo)
			{
				GameAsset.AssetBillingItem ownAsset = AssetManager.Instance.BillingItem.FindID(ownBilling.AssetID);
				if (ownAsset == null)
					continue;

				if (ownAsset._innateNumber == asset._innateNumber)
					return true;
			}
			
			return false;
		}

		public bool IsBuyBillingInnateNumber(int inInnateNumber)
		{
			// Takes the innate number directly, so no asset lookup is needed for the argument
			// itself.
			foreach(var ownBilling in _billingItemBuyItemInfo)
			{
				GameAsset.AssetBillingItem ownAsset = AssetManager.Instance.BillingItem.FindID(ownBilling.AssetID);
				if (ownAsset == null)
					continue;
				
				if(ownAsset._innateNumber == inInnateNumber)
					return true;
			}
			return false;
		}
		
		public bool IsBuyBillingItemToDay(int inAssetID, int inDay, ref DateTime outLastBuyDate)
		{
			// Starts at MinValue, so the first matching record with any later date is always
			// taken. Afterwards outLastBuyDate holds the latest LastBuyDate among the matching
			// records.
			outLastBuyDate = DateTime.MinValue;
			GameAsset.AssetBillingItem asset = AssetManager.Instance.BillingItem.FindID(inAssetID);
			if (asset == null)
				return false;
			
			bool returnFlag = false;

			foreach (var ownBilling in _billingItemBuyItemInfo)
			{
				GameAsset.AssetBillingItem ownAsset = AssetManager.Instance.BillingItem.FindID(ownBilling.AssetID);
				if (ownAsset == null)
					continue;
				
				if (ownAsset._innateNumber != asset._innateNumber)
					continue;

				if (ownBilling.LastBuyDate <= outLastBuyDate)
					continue;

				outLastBuyDate = ownBilling.LastBuyDate;
				// Only records newer than the best so far reach this point. Example: inDay 1 and a
				// GetDiffDay result of 0 give 1, which sets the flag. Once set, the flag stays
				// true even if a later, newer record gives a non-positive sum.
				int diffDay = inDay + GameManager.Instance.GetDiffDay(outLastBuyDate, UserManager.Instance.GetServerTime());
				if (diffDay > 0)
					returnFlag = true;
			}

			return returnFlag;
		}
		
		public bool IsBuyBillingItemToMonth(int inAssetID)
		{
			GameAsset.AssetBillingItem asset = AssetManager.Instance.BillingItem.FindID(inAssetID);
			if (asset == null)
				return false;
			
			// Uses the local clock, not GetServerTime.
			DateTime today = System.DateTime.Now;
			foreach (var ownBilling in _billingItemBuyItemInfo)
			{
				GameAsset.AssetBillingItem ownAsset = AssetManager.Instance.BillingItem.FindID(ownBilling.AssetID);
				if (ownAsset == null)
					continue;
				
				if (ownAsset._innateNumber != asset._innateNumber)
					continue;
				
				// Only the Month component is compared, so the year is not checked.
				if (ownBilling.LastBuyDate.Month == today.Month)
					return true;
			}

			return false;
		}
		
		//==============================================================
		// ServiceType
		//==============================================================
		
		public int GetServiceType()
		{
			return m_ServiceType;
		}
		
		public string GetServiceTypeName()
		{
			int cur = GetServiceType();

			// Each code here is the inverse of a name in SetServiceType(string).
			switch(cur)
			{
			case 0 : return "Dev";		// RS_DEVELOPMENT
			case 5 : return "Real1";	// RS_LOCAL_SERVICE
			case 6 : return "Real2";	// RS_SERVICE
			case 3 : return "Dev1";		// RS_QA1
			case 4 : return "Dev2";		// RS_QA2
			}
			
			// stg server
			if (cur == 101) // RS_STG1
				return "Genghis";
			if (cur == 102) // RS_STG2
				return "Hwanta";

			// Any code not listed, including a selected type set elsewhere, gives an empty name.
			return string.Empty;
		}
		
		public void SetServiceType(int _type)
		{
			m_ServiceType = _type;
		}
		
		public bool SetServiceType(string _typename)
		{
			// Names are matched case-insensitively. For an unknown name the method returns false
			// and m_ServiceType keeps its previous value.
			if (_typename.Equals("dev", StringComparison.OrdinalIgnoreCase))
			{
				m_ServiceType = 0;
			}
			else if (_typename.Equals("real1", StringComparison.OrdinalIgnoreCase))
			{
				m_ServiceType = 5;
			}
			else if (_typename.Equals("real2", StringComparison.OrdinalIgnoreCase))
			{
				m_ServiceType = 6;
			}
			else if (_typename.Equals("dev1", StringComparison.OrdinalIgnoreCase))
			{
				m_ServiceType = 3;
			}
			else if (_typename.Equals("dev2", StringComparison.OrdinalIgnoreCase))
			{
				m_ServiceType = 4;
			}
			else if (_typename.Equals("genghis", StringComparison.OrdinalIgnoreCase))//stg
			{
				m_ServiceType = 101;
			}
			else if (_typename.Equals("hwanta", StringComparison.OrdinalIgnoreCase))//stg
			{
				m_ServiceType = 102;
			}
			else
			{
				return false;
			}
			
			return true;
		}
		
		public bool IsServiceType()
		{
			// Codes 3 to 6 count as service; 0, 101, 102 and any other code do not.
			switch(GetServiceType())
			{
			case 3 :	// RS_QA1
			case 4 :	// RS_QA2
			case 5 :	// RS_LOCAL_SERVICE
			case 6 :	// RS_SERVICE
				return true;
			}

			return false;
		}
		
		public bool IsDevelopType()
		{
			// A Master GM counts as development even on a service-type server.
			if (m_GmLv == GM.GMLv.Master)
				return true;
			return !IsServiceType();
		}
		
		public void SetSelectServiceType(int _type)
		{
			m_SelectServiceType = _type;
		}
		
		//==============================================================
		// GM
		//==============================================================
		
		public GM.GMLv GetGMLevel()
		{
			return m_GmLv;
		}
		
		public bool IsGMLevelMaster()
		{
			if (GetGMLevel() == GM.GMLv.Master)
				return true;
			return false;
		}
		
		public bool IsGMLevelSearcher()
		{
			// Compares by the numeric order of the GMLv enum values.
			if (GetGMLevel() >= GM.GMLv.Searcher)
				return true;
			return false;
		}
		
		public void SetGMLevel(int gmLevel)
		{
			// Enum.ToObject also accepts integers that are not defined in GMLv, so an unknown
			// level is stored as is.
			m_GmLv = (GM.GMLv)Enum.ToObject(typeof(GM.GMLv), gmLevel);
		}

		//==============================================================
		// Server Time
		//==============================================================
		
		public void SetServerLoginTime(DateTime _serverTime)
		{
			m_ServerDateTime = _serverTime;
			// Captures the server timestamp and the local clock at the same moment. GetServerTime
			// needs both to compute the elapsed gap.
			m_LocalLoginTime = DateTime.Now;
		}
		
		public DateTime GetServerTime()
		{
			// Uses the local clock when offline or before SetServerLoginTime has been called.
			if (NetManager.Instance.IsNetworkPlay() == false)
				return DateTime.Now;
			
			if (m_ServerDateTime == DateTime.MinValue)
				return DateTime.Now;

			// Example: the server said 12:00:00 when the local clock read 09:00:00. At local
			// 09:30:00 the gap is 30 minutes, so this returns 12:30:00.
			TimeSpan gapTime = DateTime.Now - m_LocalLoginTime;
			DateTime serverTime = m_ServerDateTime.Add(gapTime);
			return serverTime;
		}
		
		public long GetServerTimeTick()
		{
			DateTime serverTime = GetServerTime();
			return NetTimeUtil.TimestampFromDateTime(serverTime);
		}

		//==============================================================
		// Send GM Command Message
		//==============================================================
		public bool GMC_SendMailItem(string username, int rewardType, int rewardCode, int rewardCount, string mailMsg)
		{
			if (string.IsNullOrEmpty(username))
				return false;
			
			if (string.IsNullOrEmpty(mailMsg))
				return false;
			
			// Mail requires the Master level, while the chat and account blocks below accept
			// Searcher or higher.
			if (IsGMLevelMaster() == false)
				return false;
			
			// The reward count is prefixed to the message: count 5 with "Hi" gives "5#Hi".
			string markMsg = rewardCount.ToString() + '#' + mailMsg;
			
			UI_cheat.SendGMCommand(username, (int)GM.Type.SendMessage, rewardType, rewardCode, markMsg);
			return true;
		}

		public bool GMC_Chat_Block(string _userName, string _reasonMsg)
		{
			if (string.IsNullOrEmpty(_userName))
				return false;

			if (string.IsNullOrEmpty(_reasonMsg))
				return false;

			if (IsGMLevelSearcher() == false)
				return false;
			
			// Chat blocks go through NetChat, not through a GM command.
			NetChat.Instance.ChatBlockUser(_userName, _reasonMsg);
			return true;
		}

		public bool GMC_Chat_UnBlock(string _userName, string _reasonMsg)
		{
			if (string.IsNullOrEmpty(_userName))
				return false;
			
			if (string.IsNullOrEmpty(_reasonMsg))
				return false;
			
			if (IsGMLevelSearcher() == false)
				return false;
			
			NetChat.Instance.ChatUnBlockUser(_userName, _reasonMsg);
			return true;
		}

		public bool GMC_BlockUser(string _userName, string _reasonMsg)
		{
			if (string.IsNullOrEmpty(_userName))
				return false;
			
			if (string.IsNullOrEmpty(_reasonMsg))
				return false;
			
			if (IsGMLevelSearcher() == false)
				return false;

			// Account blocks are sent as a GM command of type Block, with zero reward type and
			// code.
			UI_cheat.SendGMCommand(_userName, (int)GM.Type.Block, 0, 0, _reasonMsg);
			return true;
		}
	}
}
