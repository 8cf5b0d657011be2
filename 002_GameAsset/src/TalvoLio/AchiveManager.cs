/*
 * Keeps the event achievement list from the server's reply, rebuilt in full on each reply. Each
 * child row of the reply becomes one CAchiveData, read field by field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;

namespace TalvoLio
{
	/// <summary>
	/// The server's achievements (2011) of the running events, with the user's progress in each.
	/// </summary>
	public class AchiveManager : Singleton<AchiveManager>
	{
		/// <summary>
		/// Only Recv_AchiveList fills this list. The private setter stops callers from replacing
		/// the list, but they can still change its entries.
		/// </summary>
		public List<CAchiveData> m_eventAchiveList { get; private set; }

		public AchiveManager()
		{
			m_eventAchiveList = new List<CAchiveData>();
		}

		public void Recv_AchiveList(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult body = gameAction.GetResponseData();
			ActionResult[] childList = body.IsExist("Children_1") ? (ActionResult[])body["Children_1"] : null;
			// The list is cleared before the null check, so a reply without Children_1 leaves it
			// empty rather than holding the old entries.
			m_eventAchiveList.Clear();
			if (childList == null) return;
			foreach (ActionResult child in childList)
			{
				CAchiveData data = new CAchiveData();
				data.AchiveID = (int)child["AchiveId"];
				data.EventType = (int)child["EventType"];
				// StartDate and EndDate arrive as long timestamps and are turned into times by
				// NetTimeUtil; the other fields are cast directly.
				data.StartDate = NetTimeUtil.TimeFromTimestamp((long)child["StartDate"]);
				data.EndDate = NetTimeUtil.TimeFromTimestamp((long)child["EndDate"]);
				data.RewardType = (int)child["RewardType"];
				data.RewardCode = (int)child["RewardCode"];
				data.RewardCount = (int)child["RewardCount"];
				data.RewardMsg = (string)child["RewardMsg"];
				data.EventName = (string)child["EventName"];
				data.ApplyTimeType = (int)child["ApplyTimeType"];
				data.ApplyStartTime = (int)child["ApplyStartTime"];
				data.ApplyEndTime = (int)child["ApplyEndTime"];
				data.ApplyWeek = (int)child["ApplyWeek"];
				data.AchiveType = (int)child["AchiveType"];
				data.ClearType = (int)child["ClearType"];
				data.ConditionValue1 = (int)child["ConditionValue1"];
				data.ConditionValue2 = (int)child["ConditionValue2"];
				data.AlramType = (int)child["AlramType"];
				data.UserCompleteType = (int)child["UserCompleteType"];
				data.UserAchiveValue1 = (int)child["UserAchiveValue1"];
				data.UserAchiveValue2 = (int)child["UserAchiveValue2"];
				m_eventAchiveList.Add(data);
			}
		}
	}
}
