/*
 * Fetches the clan pvp ranking from the server and keeps it with the user's clan standing.
 * Send_RefreshRankList sends the request with Recv_RankList as the reply handler, which rebuilds
 * the info and the list and then runs the callback from SetRefreshCallBack once, so a caller sets
 * the callback before each send.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;

namespace TalvoLio
{
	/// <summary> The user's clan in the clan pvp ranking. </summary>
	public class ClanPvpRankInfo
	{
		public int myClanID;
		public string myClanName = string.Empty;
		public int myClanRank;
		public int myClanPoint;
		public int myClanUserCount;
		public int myClanPvpPoint;
	}

	/// <summary> The clan pvp ranking (2023) with the user's clan. </summary>
	public class ClanRankManager : Singleton<ClanRankManager>
	{
		List<Packet_ClanRankData> m_rankList = new List<Packet_ClanRankData>();
		public ClanPvpRankInfo m_pvpRankInfo { get; private set; }
		Action m_refreshCallBack;

		public ClanRankManager()
		{
			m_pvpRankInfo = new ClanPvpRankInfo();
		}

		/// <summary>
		/// The live list is returned; Recv_RankList clears and refills this same list in place.
		/// </summary>
		public List<Packet_ClanRankData> GetRankList() { return m_rankList; }
		public int GetPvpRank() { return m_pvpRankInfo.myClanRank; }

		public void SetRefreshCallBack(Action _callBack)
		{
			m_refreshCallBack = _callBack;
		}

		public void Send_RefreshRankList()
		{
			GameAction.Send(defActionType.LoadClanPvpRankList, new ActionParam(), true, Recv_RankList);
		}

		public void Recv_RankList(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult body = gameAction.GetResponseData();
			// Fields go into a fresh object assigned only after all six reads, so a failing cast
			// leaves the previous info in place.
			ClanPvpRankInfo info = new ClanPvpRankInfo();
			info.myClanID = (int)body["myClanID"];
			info.myClanName = (string)body["myClanName"];
			info.myClanRank = (int)body["myClanRank"];
			info.myClanPoint = (int)body["myClanPoint"];
			info.myClanUserCount = (int)body["myClanUserCount"];
			info.myClanPvpPoint = (int)body["myClanPvpPoint"];
			m_pvpRankInfo = info;
			m_rankList.Clear();
			// Without a "Children_1" entry the list stays empty after the Clear above.
			ActionResult[] childList = body.IsExist("Children_1") ? (ActionResult[])body["Children_1"] : null;
			if (childList != null)
			{
				foreach (ActionResult child in childList)
				{
					Packet_ClanRankData data = new Packet_ClanRankData();
					data.ClanName = (string)child["ClanName"];
					data.ClanPoint = (int)child["ClanPoint"];
					data.UserCount = (int)child["UserCount"];
					data.FlagIndex = (int)child["FlagIndex"];
					data.PvpPoint = (int)child["PvpPoint"];
					m_rankList.Add(data);
				}
			}
			// The callback is taken and cleared before it runs, so it fires once per reply, and
			// one set inside it waits for the next refresh.
			Action callBack = m_refreshCallBack;
			m_refreshCallBack = null;
			if (callBack != null) callBack();
		}
	}
}
