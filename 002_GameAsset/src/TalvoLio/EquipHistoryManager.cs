using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;

namespace TalvoLio
{
	/// <summary>
	/// The equipment the user got from gacha boxes (2025): how many normal and epic boxes were
	/// opened and the codes got. The book (ReqType 0) and the gacha shop (1) ask for it.
	/// </summary>
	public class EquipHistoryManager : Singleton<EquipHistoryManager>
	{
		public int m_reqType { get; private set; }
		public int m_normalCount { get; private set; }
		public int m_epicCount { get; private set; }
		public List<int> m_equipCodeList { get; private set; }

		public EquipHistoryManager()
		{
			m_equipCodeList = new List<int>();
		}

		public void Send_LoadData(int _reqType)
		{
			ActionParam param = new ActionParam();
			param["ReqType"] = _reqType;
			GameAction.Send(defActionType.LoadEquipHistory, param, true, Recv_LoadData);
		}

		/// <summary> Keeps the history and hands it to the scene's screen (UI_ClanScene.ShowGiftUI_CB), or in the house to the open book. </summary>
		public void Recv_LoadData(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult body = gameAction.GetResponseData();
			m_reqType = (int)body["ReqType"];
			m_normalCount = (int)body["NormalCount"];
			m_epicCount = (int)body["EpicCount"];
			ActionResult[] childList = body.IsExist("Children_1") ? (ActionResult[])body["Children_1"] : null;
			if (childList != null && childList.Length > 0)
			{
				m_equipCodeList = new List<int>();
				foreach (ActionResult child in childList)
					m_equipCodeList.Add((int)child["EquipCode"]);
			}
			GameObject ui = GameObject.FindWithTag("ui");
			UI_ClanScene scene = ui != null ? ui.GetComponent<UI_ClanScene>() : null;
			if (scene != null)
				scene.ShowGiftUI_CB(m_normalCount, m_epicCount, m_equipCodeList);
			else if (UI_Control.Instance.IsOpenUI(eGUISetID.Book))
				UI_Control.Instance.GetScriptObj(eGUISetID.Book).GetComponent<UI_Book>().ShowGiftUI_CB(m_normalCount, m_epicCount, m_equipCodeList);
		}
	}
}
