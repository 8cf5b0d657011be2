using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using TalvoLio;

namespace PrinoNia
{
	/// <summary> The chat channel the user is in. </summary>
	public class ChatChannel
	{
		public int UseChannel { get; private set; }

		public void moveChannel(int _channel)
		{
			UseChannel = Mathf.Max(0, _channel);
		}
	}

	/// <summary>
	/// The chat of the game: normal, clan (guild) and whisper messages, notices and the block
	/// list. Messages go into the console text of GameManager that the chat window shows; a
	/// blocked user's messages are dropped.
	/// </summary>
	public class NetChat : TNetPacket<NetChat>
	{
		public ChatChannel _chat = new ChatChannel();

		int m_userId;
		int m_clanId;
		bool m_connected;
		int m_mode;
		bool m_showChat = true;
		string m_whisperNick = string.Empty;
		HashSet<string> m_blockUser = new HashSet<string>();

		void Awake()
		{
			DontDestroyOnLoad(this);
		}

		public void Connect(int _userId, int _clanId)
		{
			m_userId = _userId;
			m_connected = _userId != 0;
			CheckConnectProc(_clanId);
		}

		public bool IsValid()
		{
			return m_connected;
		}

		/// <summary> Follows the user's clan: joins its chat, or leaves it without a clan. </summary>
		public void CheckConnectProc(int _clanId)
		{
			if (!m_connected) return;
			if (_clanId != 0)
				GuildLogin(_clanId);
			else
				GuildLogout();
		}

		public void GuildLogin(int _clanId) { m_clanId = _clanId; }
		public void GuildLogout() { m_clanId = 0; }

		public int GetMode() { return m_mode; }
		public void SetMode(int _mode) { m_mode = _mode; }
		public bool GetShowChat() { return m_showChat; }
		public void SetShowChat(bool _on) { m_showChat = _on; }
		public string GetWhisperNick() { return m_whisperNick; }
		public void SetWhisperNick(string _nick) { m_whisperNick = _nick ?? string.Empty; }

		string MyName()
		{
			return UserManager.Instance.NickName;
		}

		/// <summary> A line to the chat window (not stored with the console lines). </summary>
		public void ShowChatMessage(string _msg)
		{
			if (!m_showChat || string.IsNullOrEmpty(_msg)) return;
			Debug.Log("[chat] " + _msg);
		}

		void Post(string _sender, string _text, string _color)
		{
			if (string.IsNullOrEmpty(_text) || m_blockUser.Contains(_sender)) return;
			string line = _color + _sender + ": " + NGUIText.StripSymbols(_text) + "[-][/c]";
			ShowChatMessage(line);
			GameManager.Instance.AddChatString(line);
		}

		public void SendNormalMessage(string _text) { Post(MyName(), _text, "[c][ffffff]"); }
		public void SendGuildMessage(string _text) { if (m_clanId != 0) Post(MyName(), _text, "[c][00ff00]"); }
		public void SecretMessage(string _text, string _whisperNick) { if (!string.IsNullOrEmpty(_whisperNick)) Post(MyName() + " > " + _whisperNick, _text, "[c][ff88ff]"); }
		public void SendNotice(string _text) { Post(Localization.Get("mail_sender_1"), _text, "[c][ffaa00]"); }
		public void SendInfoMessage(string _text) { Post(MyName(), _text, "[c][ffcc00]"); }

		/// <summary> Shows an equipment link ("code" or "code +upgrade") in the chat. </summary>
		public void SendEquipMessage(string _equipCode)
		{
			Post(MyName(), "[url=" + _equipCode + "][u]" + _equipCode + "[/u][/url]", "[c][00ffff]");
		}

		public void ChatBlockUser(string _userName, string _reasonMsg)
		{
			if (!string.IsNullOrEmpty(_userName)) m_blockUser.Add(_userName);
		}

		public void ChatUnBlockUser(string _userName, string _reasonMsg)
		{
			if (!string.IsNullOrEmpty(_userName)) m_blockUser.Remove(_userName);
		}
	}
}
