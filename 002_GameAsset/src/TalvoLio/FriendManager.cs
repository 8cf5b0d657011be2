using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using PacketModel;
using PrinoNia;

namespace TalvoLio
{
	/// <summary>
	/// The user's friends, received and sent requests (FriendDataList, capped by MAX.MY_FRIEND,
	/// MAX.RECEIVE_FRIEND and MAX.REQUEST_FRIEND) and the friend chosen to play with. Saved to
	/// prefs through Crypto under "Data_Friend" as a CFriendPacket; in network play the same text
	/// goes to the server as game data entry 7.
	/// </summary>
	public class FriendManager : Singleton<FriendManager>
	{
		public enum RequestType
		{
			REQUEST = 1,
			ACCEPT = 2,
			REFUSE = 3,
			DELETE = 4,
		}

		const string PREFS_FRIEND = "Data_Friend";
		const string PREFS_ID = "ID_Friend";
		public const int GAMEDATA_CODE = 7;

		public FriendDataList m_friendList { get; private set; }
		BaseFriendData m_selectFriend;
		KnightPlayer m_selectPlayer;
		bool m_LoadData;

		public FriendManager()
		{
			m_friendList = new FriendDataList(MAX.MY_FRIEND, MAX.REQUEST_FRIEND, MAX.RECEIVE_FRIEND);
			m_LoadData = false;
		}

		public bool IsLoadedData()
		{
			return m_LoadData;
		}

		public long GenerateItemIndex()
		{
			long id = Crypto.GetPrefsLong(PREFS_ID, 0) + 1;
			Crypto.SetPrefsLong(PREFS_ID, id);
			return id;
		}

		public void SetDefaultData(bool _serverUpdate)
		{
			Crypto.SetPrefsLong(PREFS_ID, 0);
			m_friendList.Clear();
			m_selectFriend = null;
			m_selectPlayer = null;
			m_LoadData = true;
			Save(_serverUpdate);
		}

		public void ClearData()
		{
			m_friendList.Clear();
			m_selectFriend = null;
			m_selectPlayer = null;
			m_LoadData = false;
		}

		public void LoadData()
		{
			if (m_LoadData)
				return;
			m_friendList.Clear();
			string strFriend = Crypto.GetPrefsString(PREFS_FRIEND, string.Empty);
			if (strFriend.Length > 0)
			{
				CFriendPacket packet = LitJson.JsonMapper.ToObject<CFriendPacket>(strFriend);
				AddPacketList(packet.friendList, (int)eFriendType.MYFRIEND);
				AddPacketList(packet.receiveList, (int)eFriendType.RECEIVE);
				AddPacketList(packet.requestList, (int)eFriendType.REQUEST);
			}
			m_LoadData = true;
		}

		void AddPacketList(List<CFriendData> _list, int _friendType)
		{
			if (_list == null) return;
			foreach (CFriendData data in _list)
			{
				BaseFriendData friend = new BaseFriendData();
				friend.userId = data.userID;
				friend.friendType = _friendType;
				friend.strNickName = data.nickName;
				friend.iconIndex = data.iconIndex;
				friend.guildLevel = data.guildLevel;
				friend.loginDate = data.loginDate;
				friend.pvpPoint = data.pvpPoint;
				friend.knightJobType = data.knightJobType;
				friend.knightLevel = data.knightLevel;
				friend.useFriend = data.useFriend;
				friend.sendItem = data.sendItem;
				friend.recvItem = data.recvItem;
				m_friendList.AddFriend(friend);
			}
		}

		/// <summary>
		/// Saves after a change of one friend (or all with save type 100); any save type other
		/// than NONE goes to the server in network play.
		/// </summary>
		public void SaveData(int _saveType, int _friendType, int _friendId)
		{
			Save(_saveType != (int)eFriendSave.NONE);
		}

		void Save(bool _serverUpdate)
		{
			CFriendPacket packet = new CFriendPacket();
			packet._saveType = (int)eFriendSave.ALL;
			AddToPacket(packet.friendList, (int)eFriendType.MYFRIEND);
			AddToPacket(packet.receiveList, (int)eFriendType.RECEIVE);
			AddToPacket(packet.requestList, (int)eFriendType.REQUEST);
			string strFriend = Newtonsoft.Json.JsonConvert.SerializeObject(packet);
			Crypto.SetPrefsString(PREFS_FRIEND, strFriend);
			if (_serverUpdate && Singleton<NetManager>.Instance.IsNetworkPlay())
				NetUser.Send_SaveGameData(GAMEDATA_CODE, PREFS_FRIEND, strFriend);
		}

		void AddToPacket(List<CFriendData> _list, int _friendType)
		{
			BetterList<BaseFriendData> friends = m_friendList.GetFriendList(_friendType);
			for (int i = 0; i < friends.size; ++i)
			{
				CFriendData data = friends[i].NewFriendPacket();
				if (data != null) _list.Add(data);
			}
		}

		/// <summary>
		/// The server's friend lists (Children_1..4: friends, received, sent, recommended)
		/// replace the local ones.
		/// </summary>
		public void LoadNetData(ActionResult _body)
		{
			m_friendList.Clear();
			for (int list = 1; list <= 4; ++list)
			{
				string key = "Children_" + list;
				ActionResult[] childList = _body.IsExist(key) ? (ActionResult[])_body[key] : null;
				if (childList == null) continue;
				foreach (ActionResult child in childList)
				{
					BaseFriendData friend = new BaseFriendData();
					friend.userId = (int)child["UserId"];
					friend.friendType = (int)child["FriendType"];
					friend.strNickName = (string)child["NickName"];
					friend.iconIndex = (int)child["IconIndex"];
					friend.guildLevel = (int)child["GuildLevel"];
					friend.pvpPoint = (int)child["PvpPoint"];
					friend.loginDate = (long)child["LoginDate"];
					friend.knightJobType = (int)child["KnightJobType"];
					friend.knightLevel = (int)child["KnightLevel"];
					if (child.IsExist("useFriend")) friend.useFriend = (bool)child["useFriend"];
					if (child.IsExist("sendItem")) friend.sendItem = (bool)child["sendItem"];
					if (child.IsExist("recvItem")) friend.recvItem = (bool)child["recvItem"];
					m_friendList.AddFriend(friend);
				}
			}
			m_LoadData = true;
			Save(false);
			SelectVisitor();
		}

		/// <summary>
		/// The friend who visits the house for the friend quest: the first of the lists, in their
		/// order, not helped yet (useFriend), with its best knight (the knight code in
		/// knightJobType) at its level. Guild param 10 holds its user id, 0 when none comes.
		/// </summary>
		void SelectVisitor()
		{
			SetSelectFriend(null, null);
			for (int type = (int)eFriendType.MYFRIEND; type <= (int)eFriendType.RECOMMEND && m_selectFriend == null; ++type)
			{
				BetterList<BaseFriendData> friends = m_friendList.GetFriendList(type);
				for (int i = 0; i < friends.size; ++i)
				{
					BaseFriendData friend = friends[i];
					if (friend.useFriend || Singleton<GameAsset.AssetManager>.Instance.KnightList.FindCode(friend.knightJobType) == null)
						continue;
					KnightPlayer player = Singleton<KnightManager>.Instance.GetCreatePlayer(0, friend.knightJobType);
					player.SetLevel(friend.knightLevel, false, false);
					SetSelectFriend(friend, player);
					break;
				}
			}
			Singleton<GuildManager>.Instance.SetParam(10, m_selectFriend == null ? 0 : m_selectFriend.userId, (int)GuildManager.SaveData.NONE);
		}

		public int GetCount(int _friendType)
		{
			return m_friendList.GetFriendCount(_friendType);
		}

		/// <summary>
		/// Friend requests: a request puts the user in the sent list, an accept moves a received
		/// one into the friends (refused when the friend list is full), a refuse or delete takes it
		/// out. Changes are saved.
		/// </summary>
		public bool Send_RequestFriend(int _requestType, int _friendUserId, int _param)
		{
			switch (_requestType)
			{
				case (int)RequestType.REQUEST:
				{
					BaseFriendData friend = new BaseFriendData();
					friend.userId = _friendUserId;
					friend.friendType = (int)eFriendType.REQUEST;
					return m_friendList.NewFriend(friend, (int)eFriendSave.SAVE);
				}
				case (int)RequestType.ACCEPT:
				{
					BaseFriendData received = m_friendList.Find((int)eFriendType.RECEIVE, _friendUserId);
					if (received == null) return false;
					if (m_friendList.GetFriendCount((int)eFriendType.MYFRIEND) >= m_friendList.GetMax((int)eFriendType.MYFRIEND)) return false;
					BaseFriendData friend = new BaseFriendData(received);
					friend.friendType = (int)eFriendType.MYFRIEND;
					m_friendList.DelFriend((int)eFriendType.RECEIVE, _friendUserId, (int)eFriendSave.NONE);
					return m_friendList.NewFriend(friend, (int)eFriendSave.SAVE);
				}
				case (int)RequestType.REFUSE:
					return m_friendList.DelFriend((int)eFriendType.RECEIVE, _friendUserId, (int)eFriendSave.SAVE);
				case (int)RequestType.DELETE:
					return m_friendList.DelFriend((int)eFriendType.MYFRIEND, _friendUserId, (int)eFriendSave.SAVE);
			}
			return false;
		}

		// 선택한 친구
		public void SetSelectFriend(BaseFriendData _friend, KnightPlayer _player)
		{
			m_selectFriend = _friend;
			m_selectPlayer = _player;
		}

		public BaseFriendData GetSelectFriendData()
		{
			return m_selectFriend;
		}

		public KnightPlayer GetSelectFriendPlayer()
		{
			return m_selectPlayer;
		}
	}
}
