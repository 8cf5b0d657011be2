using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using PacketModel;
using PrinoNia;

namespace TalvoLio
{
	/// <summary>
	/// The user's mailbox (presents): at most MAX.MAXPRESENT mails, each kept until its keep time
	/// has passed. Saved to prefs through Crypto under "Data_Mail"; in network play the same text
	/// goes to the server as game data entry 6.
	/// </summary>
	public class MailManager : Singleton<MailManager>
	{
		const string PREFS_MAIL = "Data_Mail";
		const string PREFS_ID = "ID_Mail";
		public const int GAMEDATA_CODE = 6;

		public List<CMailData> m_ltMail { get; private set; }
		bool m_LoadData;
		bool m_UpdateMail;

		public MailManager()
		{
			m_ltMail = new List<CMailData>();
			m_LoadData = false;
			m_UpdateMail = false;
		}

		public bool IsLoadedData()
		{
			return m_LoadData;
		}

		/// <summary> Marks the mailbox to be read again from the server when it is next shown. </summary>
		public void SetUpdateMail()
		{
			m_UpdateMail = true;
		}

		public bool IsUpdateMail()
		{
			return m_UpdateMail;
		}

		public void SetDefaultData(bool _serverUpdate)
		{
			Crypto.SetPrefsLong(PREFS_ID, 0);
			m_ltMail.Clear();
			m_LoadData = true;
			SaveData(_serverUpdate);
		}

		public void ClearData()
		{
			m_ltMail.Clear();
			m_LoadData = false;
		}

		public void LoadData()
		{
			if (m_LoadData)
				return;
			string strMail = Crypto.GetPrefsString(PREFS_MAIL, string.Empty);
			m_ltMail.Clear();
			if (strMail.Length > 0)
				m_ltMail.AddRange(LitJson.JsonMapper.ToObject<List<CMailData>>(strMail));
			m_LoadData = true;
			RemoveOldMail();
		}

		public void SaveData(bool _serverUpdate)
		{
			string strMail = Newtonsoft.Json.JsonConvert.SerializeObject(m_ltMail);
			Crypto.SetPrefsString(PREFS_MAIL, strMail);
			if (_serverUpdate && Singleton<NetManager>.Instance.IsNetworkPlay())
				NetUser.Send_SaveGameData(GAMEDATA_CODE, PREFS_MAIL, strMail);
		}

		/// <summary> The server's mail list replaces the local one. </summary>
		public void LoadNetData(ActionResult _body)
		{
			ActionResult[] childList = _body.IsExist("Children_1") ? (ActionResult[])_body["Children_1"] : null;
			if (childList == null)
				return;
			m_ltMail.Clear();
			foreach (ActionResult child in childList)
			{
				CMailData mail = new CMailData();
				mail.uID = (long)child["UniqueId"];
				mail.sendType = (int)child["SendType"];
				mail.mailType = (int)child["MailType"];
				mail.strBody = (string)child["strBody"];
				mail.receiveTime = (long)child["ReceiveTime"];
				mail.rewardType = (int)child["RewardType"];
				mail.itemCode = (int)child["ItemCode"];
				mail.itemCount = (int)child["ItemCount"];
				mail.keepTime = (long)child["KeepTime"];
				m_ltMail.Add(mail);
			}
			m_UpdateMail = false;
			m_LoadData = true;
			SaveData(false);
		}

		/// <summary>
		/// Puts a new mail with a reward into the box and gives its id; a keep time of 0 takes
		/// BALANCE.DefMailKeepTime. A full box drops its oldest mail.
		/// </summary>
		public long NewMail(int _mailType, string _body, int _rewardType, int _itemCode, int _itemCount, long _keepTime, bool _save)
		{
			long id = Crypto.GetPrefsLong(PREFS_ID, 0) + 1;
			Crypto.SetPrefsLong(PREFS_ID, id);
			CMailData mail = new CMailData();
			mail.uID = id;
			mail.sendType = 0;
			mail.mailType = _mailType;
			mail.strBody = _body ?? string.Empty;
			mail.receiveTime = Singleton<UserManager>.Instance.GetServerTimeTick();
			mail.rewardType = _rewardType;
			mail.itemCode = _itemCode;
			mail.itemCount = _itemCount;
			mail.keepTime = _keepTime > 0 ? _keepTime : BALANCE.DefMailKeepTime;
			while (m_ltMail.Count >= MAX.MAXPRESENT)
				m_ltMail.RemoveAt(0);
			m_ltMail.Add(mail);
			SaveData(_save);
			return id;
		}

		public CMailData FindMail(long _mailId)
		{
			return m_ltMail.Find(item => item.uID == _mailId);
		}

		public bool DelMail(long _mailId, bool _save)
		{
			CMailData mail = FindMail(_mailId);
			if (mail == null) return false;
			m_ltMail.Remove(mail);
			SaveData(_save);
			return true;
		}

		/// <summary> Drops the mails whose keep time has passed. </summary>
		public int RemoveOldMail()
		{
			long now = Singleton<UserManager>.Instance.GetServerTimeTick();
			int count = m_ltMail.RemoveAll(item => item.receiveTime + item.keepTime < now);
			if (count > 0)
				SaveData(false);
			return count;
		}

		/// <summary> Mails that are still kept. </summary>
		public int GetNewMailCount()
		{
			long now = Singleton<UserManager>.Instance.GetServerTimeTick();
			return m_ltMail.FindAll(item => item.receiveTime + item.keepTime >= now).Count;
		}
	}
}
