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
	/// list. In network play a line goes to the server (ChatMessage), which answers it to the sender
	/// and pushes it to its receivers; offline it is shown at once. Lines go into the console text of
	/// GameManager (a clan line into its clan chat text) and into the open chat window; a blocked
	/// user's messages are dropped.
	/// </summary>
	public class NetChat : TNetPacket<NetChat>
	{
		public const int ChatMessage = 2505;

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

		void Send(ChatType.Type _type, string _text, string _target)
		{
			if (string.IsNullOrEmpty(_text)) return;
			if (!NetManager.Instance.IsNetworkPlay())
			{
				Post((int)_type, MyName(), _target, _text);
				return;
			}
			ActionParam param = new ActionParam();
			param["ChatType"] = (int)_type;
			param["Text"] = _text;
			param["Target"] = _target;
			GameAction.Send(ChatMessage, param, false, Recv_Chat);
		}

		/// <summary> A chat line that the server answered or pushed. </summary>
		public static void Recv_Chat(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult _body = gameAction.GetResponseData();
			if (type != eNetReceiveType.Success) return;
			Instance.Post((int)_body["ChatType"], (string)_body["NickName"], (string)_body["Target"], (string)_body["Text"]);
		}

		void Post(int _type, string _sender, string _target, string _text)
		{
			if (string.IsNullOrEmpty(_text) || m_blockUser.Contains(_sender)) return;
			string name = _sender, color = "[c][ffffff]";
			switch ((ChatType.Type)_type)
			{
			case ChatType.Type.Guild: color = "[c][00ff00]"; break;
			case ChatType.Type.Whisper: name = _sender + " > " + _target; color = "[c][ff88ff]"; break;
			case ChatType.Type.Notice: name = Localization.Get("mail_sender_1"); color = "[c][ffaa00]"; break;
			case ChatType.Type.Info: color = "[c][ffcc00]"; break;
			case ChatType.Type.EquipItem: color = "[c][00ffff]"; break;
			}
			string line = color + name + ": " + NGUIText.StripSymbols(_text) + "[-][/c]";
			ShowChatMessage(line);
			Transform window = UI_Control.Instance.GetScriptObj(eGUISetID.Chatting);
			if (_type == (int)ChatType.Type.Guild)
			{
				GameManager.Instance.ConsoleTextClanChatList.Add(line);
				if (window != null) window.GetComponent<UI_ConsoleWindow>().AddClanChat(line);
				return;
			}
			GameManager.Instance.AddChatString(line);
			if (window != null) window.GetComponent<UI_ConsoleWindow>().AddChat(line);
		}

		public void SendNormalMessage(string _text) { Send(ChatType.Type.Normal, _text, string.Empty); }
		public void SendGuildMessage(string _text) { if (m_clanId != 0) Send(ChatType.Type.Guild, _text, string.Empty); }
		public void SecretMessage(string _text, string _whisperNick) { if (!string.IsNullOrEmpty(_whisperNick)) Send(ChatType.Type.Whisper, _text, _whisperNick); }
		public void SendNotice(string _text) { Send(ChatType.Type.Notice, _text, string.Empty); }
		public void SendInfoMessage(string _text) { Send(ChatType.Type.Info, _text, string.Empty); }

		/// <summary> Shows an equipment link ("code" or "code +upgrade") in the chat. </summary>
		public void SendEquipMessage(string _equipCode)
		{
			Send(ChatType.Type.EquipItem, "[url=" + _equipCode + "][u]" + _equipCode + "[/u][/url]", string.Empty);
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
