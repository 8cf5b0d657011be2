using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;

namespace TalvoLio
{
	/// <summary> One line of an item popup: reward type, code and the text shown (the count). </summary>
	public class ItemPopupItem
	{
		public int type;
		public int code;
		public string text;

		public ItemPopupItem(int _type, int _code, string _text)
		{
			type = _type;
			code = _code;
			text = _text;
		}
	}

	/// <summary>
	/// What a reward popup shows: its lines, its height on screen and whether it closes itself.
	/// </summary>
	public class ItemPopupData
	{
		public List<ItemPopupItem> m_ltRewardItem { get; private set; }
		public float m_PosY { get; private set; }
		public bool m_AutoDestroy { get; private set; }
		/// <summary> The event look of the popup (0 the plain one). </summary>
		public int m_Event { get; private set; }
		/// <summary> A direct popup opens at once, ahead of the ones waiting. </summary>
		public bool m_DirectOpen { get; private set; }

		public ItemPopupData()
		{
			m_ltRewardItem = new List<ItemPopupItem>();
			m_PosY = 0f;
			m_AutoDestroy = true;
		}

		public void SetPosY(float _posY)
		{
			m_PosY = _posY;
		}

		public void SetAutoDestroy(bool bAuto)
		{
			m_AutoDestroy = bAuto;
		}

		public void SetEvent(int _event)
		{
			m_Event = _event;
		}

		public void SetDirectOpen(bool _on)
		{
			m_DirectOpen = _on;
		}

		public void AddItem(int _type, int _code, string _text)
		{
			m_ltRewardItem.Add(new ItemPopupItem(_type, _code, _text));
		}
	}

	/// <summary>
	/// Queue of reward popups: each new popup waits until the ones before it are shown and
	/// closed.
	/// </summary>
	public class ItemPopupManager : Singleton<ItemPopupManager>
	{
		Queue<ItemPopupData> m_popupQueue = new Queue<ItemPopupData>();
		ItemPopupData m_current;
		Action m_closeAction;

		public void NewItemPopup(ItemPopupData _popupData)
		{
			if (_popupData == null) return;
			if (_popupData.m_DirectOpen)
			{
				if (m_current != null)
				{
					Queue<ItemPopupData> waiting = new Queue<ItemPopupData>();
					waiting.Enqueue(m_current);
					foreach (ItemPopupData data in m_popupQueue) waiting.Enqueue(data);
					m_popupQueue = waiting;
				}
				m_current = _popupData;
				return;
			}
			m_popupQueue.Enqueue(_popupData);
			if (m_current == null)
				ShowNext();
		}

		void ShowNext()
		{
			m_current = m_popupQueue.Count > 0 ? m_popupQueue.Dequeue() : null;
		}

		/// <summary> The popup on screen, or null. </summary>
		public ItemPopupData GetItemPopup()
		{
			return m_current;
		}

		public bool IsExistPopupData()
		{
			return m_current != null || m_popupQueue.Count > 0;
		}

		public float GetLastPosY()
		{
			return m_current != null ? m_current.m_PosY : 0f;
		}

		/// <summary> Runs once when the popup on screen closes. </summary>
		public void SetCloseButtonAction(Action _action)
		{
			m_closeAction = _action;
		}

		/// <summary> The popup on screen is done: its close action runs and the next one shows. </summary>
		public void FinishReady()
		{
			Action action = m_closeAction;
			m_closeAction = null;
			ShowNext();
			if (action != null) action();
		}
	}
}
