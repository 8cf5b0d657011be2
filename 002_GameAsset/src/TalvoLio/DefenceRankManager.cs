/*
 * Fetches the defence ranking and the user's rank; the reply handler replaces both and runs the
 * callback from SetRefreshCallBack once, then drops it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;

namespace TalvoLio
{
	/// <summary> The defence ranking (2013) with the user's own rank. </summary>
	public class DefenceRankManager : Singleton<DefenceRankManager>
	{
		List<Packet_RankData> m_rankList = new List<Packet_RankData>();
		int m_myRank;
		Action m_refreshCallBack;

		public List<Packet_RankData> GetRankList() { return m_rankList; }
		public int GetRank() { return m_myRank; }

		public void SetRefreshCallBack(Action _callBack)
		{
			m_refreshCallBack = _callBack;
		}

		public void Send_RefreshRankList()
		{
			GameAction.Send(defActionType.LoadDefenceRankList, new ActionParam(), true, Recv_RankList);
		}

		public void Recv_RankList(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult body = gameAction.GetResponseData();
			m_myRank = (int)body["myRank"];
			// The list is replaced, not refilled, so a list got earlier from GetRankList keeps the
			// old entries.
			m_rankList = RankListReader.Read(body);
			Action callBack = m_refreshCallBack;
			m_refreshCallBack = null;
			if (callBack != null) callBack();
		}
	}
}
