using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;

namespace TalvoLio
{
	/// <summary> Reads the ranked user entries that the rank list replies share. </summary>
	public static class RankListReader
	{
		public static List<Packet_RankData> Read(ActionResult _body)
		{
			List<Packet_RankData> list = new List<Packet_RankData>();
			ActionResult[] childList = _body.IsExist("Children_1") ? (ActionResult[])_body["Children_1"] : null;
			if (childList == null) return list;
			foreach (ActionResult child in childList)
			{
				Packet_RankData data = new Packet_RankData();
				data.UserId = (int)child["UserId"];
				data.PvpPoint = (int)child["PvpPoint"];
				data.GuildLevel = (int)child["GuildLevel"];
				data.Nickname = (string)child["Nickname"];
				data.BestJobType = (int)child["BestJobType"];
				data.BestKnightLevel = (int)child["BestKnightLevel"];
				data.KnightCount = (int)child["KnightCount"];
				data.ClanName = (string)child["ClanName"];
				list.Add(data);
			}
			return list;
		}
	}

	/// <summary>
	/// The pvp rankings the server sends: the whole ranking (2012) and the user's league (2022),
	/// each with the user's own rank. The callback set before a request runs when its reply came.
	/// </summary>
	public class PvpRankManager : Singleton<PvpRankManager>
	{
		List<Packet_RankData> m_rankList = new List<Packet_RankData>();
		List<Packet_RankData> m_leagueRankList = new List<Packet_RankData>();
		int m_myRank;
		int m_myLeagueRank;
		int m_myPvpPoint;
		Action m_refreshCallBack;

		public List<Packet_RankData> GetRankList() { return m_rankList; }
		public List<Packet_RankData> GetLeagueRankList() { return m_leagueRankList; }
		public int GetMyRank() { return m_myRank; }
		public int GetMyLeagueRank() { return m_myLeagueRank; }

		public void SetRefreshCallBack(Action _callBack)
		{
			m_refreshCallBack = _callBack;
		}

		void RunCallBack()
		{
			Action callBack = m_refreshCallBack;
			m_refreshCallBack = null;
			if (callBack != null) callBack();
		}

		/// <summary> Pvp is open once the user has a pvp team (BALANCE.GuildLV_Quest guild level) and a heart. </summary>
		public bool IsPossiblePvpGame()
		{
			GuildManager guild = Singleton<GuildManager>.Instance;
			return guild.GetLevel() >= BALANCE.GuildLV_Quest && guild.GetPvpHeart() > 0;
		}

		public void Send_RefreshPvpRankList()
		{
			GameAction.Send(defActionType.LoadPvpRankList, new ActionParam(), true, Recv_PvpRankList);
		}

		public void Send_RefreshPvpLeagueRankList()
		{
			GameAction.Send(defActionType.LoadPvpLeagueRankList, new ActionParam(), true, Recv_PvpLeagueRankList);
		}

		public void Recv_PvpRankList(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult body = gameAction.GetResponseData();
			m_myRank = (int)body["myRank"];
			m_rankList = RankListReader.Read(body);
			RunCallBack();
		}

		public void Recv_PvpLeagueRankList(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult body = gameAction.GetResponseData();
			m_myPvpPoint = (int)body["myPvpPoint"];
			m_myLeagueRank = (int)body["myRank"];
			m_leagueRankList = RankListReader.Read(body);
			RunCallBack();
		}
	}
}
