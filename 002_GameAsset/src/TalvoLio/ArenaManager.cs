using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;
using PrinoNia;

namespace TalvoLio
{
	/// <summary> The user on an arena step. </summary>
	public class ArenaUserData
	{
		public int userID;
		public string nickName = string.Empty;
		public int guildLevel;
		public int pvpPoint;
		public int pvpRank;
	}

	/// <summary> The opponent on one arena step: the user and its knights. </summary>
	public class ArenaPlayerData
	{
		public ArenaUserData m_UserData { get; private set; }
		List<KnightPlayer> m_knightList = new List<KnightPlayer>();

		public ArenaPlayerData(ArenaUserData _userData)
		{
			m_UserData = _userData;
		}

		public ArenaUserData GetUserData() { return m_UserData; }
		public int GetKnightCount() { return m_knightList.Count; }

		public void AddKnight(KnightPlayer _player)
		{
			m_knightList.Add(_player);
		}

		public KnightPlayer GetPvpPlayer(int _index)
		{
			if (_index < 0 || _index >= m_knightList.Count) return null;
			return m_knightList[_index];
		}
	}

	/// <summary>
	/// The arena ladder: one opponent on each step 1..MAX.ARENAINDEX. In network play the server
	/// sends the ladder (RequestArenaData); offline the opponents are made from the knight table,
	/// stronger on each higher step (ARENA_LEVEL_STEP levels a step) and with one more knight from
	/// the middle on.
	/// </summary>
	public class ArenaManager : Singleton<ArenaManager>
	{
		public const int ARENA_LEVEL_STEP = 5;

		Dictionary<int, ArenaPlayerData> m_arenaList = new Dictionary<int, ArenaPlayerData>();

		public ArenaPlayerData GetArenaPlayer(int _arenaIndex)
		{
			ArenaPlayerData data;
			m_arenaList.TryGetValue(_arenaIndex, out data);
			return data;
		}

		/// <summary> Asks for the ladder; _refresh makes new opponents even when there are some. </summary>
		public void Send_ReqArenaData(bool _refresh)
		{
			if (!_refresh && m_arenaList.Count > 0)
			{
				DrawArena();
				return;
			}
			if (Singleton<NetManager>.Instance.IsNetworkPlay())
			{
				ActionParam param = new ActionParam();
				param["Refresh"] = _refresh;
				GameAction.Send(defActionType.RequestArenaData, param, true, Recv_ArenaData);
				return;
			}
			MakeLocalArena();
			DrawArena();
		}

		/// <summary> The arena screen draws the ladder once it is here. </summary>
		void DrawArena()
		{
			Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.GameMode_Arena).GetComponent<UI_Arena>().DrawUI();
		}

		/// <summary>
		/// The server's ladder: per step its ArenaIndex, the user (UserId, NickName, GuildLevel,
		/// PvpPoint, PvpRank) and KnightList, the knights as "code:level" separated by commas.
		/// </summary>
		public void Recv_ArenaData(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult body = gameAction.GetResponseData();
			if ((int)body["resultCode"] != 0) return;
			ActionResult[] childList = body.IsExist("Children_1") ? (ActionResult[])body["Children_1"] : null;
			if (childList == null) return;
			m_arenaList.Clear();
			foreach (ActionResult child in childList)
			{
				ArenaUserData user = new ArenaUserData();
				user.userID = (int)child["UserId"];
				user.nickName = (string)child["NickName"];
				user.guildLevel = (int)child["GuildLevel"];
				user.pvpPoint = (int)child["PvpPoint"];
				user.pvpRank = (int)child["PvpRank"];
				ArenaPlayerData data = new ArenaPlayerData(user);
				string knights = (string)child["KnightList"];
				if (!string.IsNullOrEmpty(knights))
				{
					foreach (string knight in knights.Split(','))
					{
						string[] pair = knight.Split(':');
						if (pair.Length != 2) continue;
						data.AddKnight(new KnightPlayer(SceneControlType.Enemy, data.GetKnightCount() + 1, Convert.ToInt32(pair[0]), string.Empty, Convert.ToInt16(pair[1])));
					}
				}
				m_arenaList[(int)child["ArenaIndex"]] = data;
			}
			DrawArena();
		}

		void MakeLocalArena()
		{
			m_arenaList.Clear();
			AssetKnightData_Helper knightList = Singleton<AssetManager>.Instance.KnightList;
			if (knightList.GetCount() == 0) return;
			for (int step = 1; step <= MAX.ARENAINDEX; ++step)
			{
				ArenaUserData user = new ArenaUserData();
				user.nickName = "arena_" + step;
				user.guildLevel = step * ARENA_LEVEL_STEP;
				user.pvpRank = MAX.ARENAINDEX + 1 - step;
				ArenaPlayerData data = new ArenaPlayerData(user);
				int count = step <= MAX.ARENAINDEX / 2 ? MAX.GAME_KNIGHTS - 1 : MAX.GAME_KNIGHTS;
				for (int i = 0; i < count; ++i)
				{
					AssetKnightData asset = knightList[UnityEngine.Random.Range(0, knightList.GetCount())];
					data.AddKnight(new KnightPlayer(SceneControlType.Enemy, i + 1, asset._code, string.Empty, (short)(step * ARENA_LEVEL_STEP)));
				}
				m_arenaList[step] = data;
			}
		}
	}
}
