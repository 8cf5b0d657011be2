/*
 * Keeps friend-invite state from the server: an invite count and three user-id lists. Send methods
 * post numbered game actions. The static Recv callbacks write the results into the singleton
 * instance, not into any other constructed instance, and then run the action set by
 * SetCallbackAction. Set that action before sending so the UI can refresh when the data arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;

namespace TalvoLio
{
	public class BBMFriendManager : Singleton<BBMFriendManager>
	{
		/// <summary>
		/// Only server responses or ClearData set this value; the setter is private, so outside
		/// code can only read it.
		/// </summary>
		public int m_inviteCount { get; private set; }
		public List<string>	m_sendUserIdList;
		public List<string>	m_recvUserIdList;
		public List<string> m_recvItemIdList;
		
		/// <summary>
		/// There is a single slot: each SetCallbackAction replaces the previous action, and
		/// ClearData leaves it in place.
		/// </summary>
		Action action_cb;
		
		public BBMFriendManager()
		{
			m_inviteCount = 0;
			m_sendUserIdList = new List<string>();
			m_recvUserIdList = new List<string>();
			m_recvItemIdList = new List<string>();
		}
		
		public void ClearData()
		{
			m_inviteCount = 0;
			// New list instances are created instead of clearing the old ones, so any caller still
			// holding an old list keeps its old contents.
			m_sendUserIdList = new List<string>();
			m_recvUserIdList = new List<string>();
			m_recvItemIdList = new List<string>();			
		}
		
		
		public void SetCallbackAction(Action _action)
		{
			action_cb = _action;
		}		

		// client → server : 친구 로딩(요청)
		public void	Send_LoadFriendData()
		{
			Debug.Log("Send_LoadFriendData Start");
			ActionParam param = new ActionParam();
			// Action 2024 carries no parameters, and its reply is routed to Recv_LoadFriendData.
			GameAction.Send(2024, param, true, Recv_LoadFriendData);			
		}

		// server → client : 친구 로딩(결과)
		public static void	Recv_LoadFriendData(eNetReceiveType type, GameAction gameAction)
		{
			Debug.Log("Recv_LoadFriendData Start");
			ActionResult responseData = gameAction.GetResponseData();
			
			// The three lists are filled from Children_1, Children_2 and Children_3 in turn. Each
			// list is cleared first, so the reply fully replaces its previous contents. All three
			// read the FriendUserId field, including the item list.
			int pFriendCount = (int)responseData["InviteFriend"];
			DordeRex.Singleton<BBMFriendManager>.Instance.m_inviteCount = pFriendCount;
		
			ActionResult[] responseArr1 = (ActionResult[])responseData["Children_1"];
			DordeRex.Singleton<BBMFriendManager>.Instance.m_sendUserIdList.Clear();
			for (int i = 0; i < responseArr1.Length; i++)
			{
				ActionResult ar = responseArr1[i];
				
				string item_userid = (string)ar["FriendUserId"];
				
				DordeRex.Singleton<BBMFriendManager>.Instance.m_sendUserIdList.Add(item_userid);
			}
			Debug.Log("m_sendUserIdList");
						
			
			ActionResult[] responseArr2 = (ActionResult[])responseData["Children_2"];
			DordeRex.Singleton<BBMFriendManager>.Instance.m_recvUserIdList.Clear();
			for (int i = 0; i < responseArr2.Length; i++)
			{
				ActionResult ar = responseArr2[i];
				
				string item_userid = (string)ar["FriendUserId"];
				
				DordeRex.Singleton<BBMFriendManager>.Instance.m_recvUserIdList.Add(item_userid);
				
			}
			Debug.Log("m_recvUserIdList");
			
			
			ActionResult[] responseArr3 = (ActionResult[])responseData["Children_3"];
			DordeRex.Singleton<BBMFriendManager>.Instance.m_recvItemIdList.Clear();
			for (int i = 0; i < responseArr3.Length; i++)
			{
				ActionResult ar = responseArr3[i];
				
				string item_userid = (string)ar["FriendUserId"];
				
				DordeRex.Singleton<BBMFriendManager>.Instance.m_recvItemIdList.Add(item_userid);
				
			}
			Debug.Log("m_recvItemIdList");
			
			Debug.Log("Recv_LoadFriendData Complete");
			
			// Runs only after all three lists are rebuilt, so the callback sees a complete state.
			if (DordeRex.Singleton<BBMFriendManager>.Instance.action_cb != null)
				DordeRex.Singleton<BBMFriendManager>.Instance.action_cb();			
		}	
		

		// server ← client : 친구 요청을 하는 경우
		//	state = 0 - 초대 카운트 변경, item_type은 유효하지 않음
		//	state = 1 - 친구 요청 발송
		//	state = 2 - 요청, 요청중 취소
		//	state = 3 - 요청 수락, 거절
		//	state = 4 - 알림 목록에 있는 친구 선물 아이템 보내기
		//	state = 5 - 알림 목록에 있는 친구 선물 아이템 받기
		// 구분 : 0 - 초대 카운트 소비, 1 - 친구 요청, 2 - 요청, 요청중 취소, 3 - 요청 수락, 거절, 4 - 보내기, 5 - 받 
		public void	Send_RequestBBMFriend(int _reqType, string _friendUserID, int _intParam)
		{
			ActionParam param = new ActionParam();
			param["ReqType"] = _reqType;
			param["ReqFriendID"] = _friendUserID;
			param["IntParam"] = _intParam;
			// Action 2107; the reply handler uses ReqType to decide which list to replace.
			GameAction.Send(2107, param, true, Recv_RequestBBMFriend);
		}

		// server → client : 친구 요청을 하는 경우
		public static void	Recv_RequestBBMFriend(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult responseData = gameAction.GetResponseData();
			
			int pReqType = (int)responseData["ReqType"];
			string pReqFriendID = (string)responseData["ReqFriendID"];
			int pResultCode = (int)responseData["ResultCode"];
			
			if ( pResultCode == 1 ) // 이미 요청을 보낸 친구입니다.
			{}
			else if ( pResultCode == 2 ) // 요청할 수 있는 카운트가 없습니다.
			{}
			else if ( pResultCode == 3 ) // 보낼 수 있는 카운트가 없습니다.
			{}
			else
			{}
			
			// The invite and heart counts are applied whatever ResultCode says.
			int pFriendCount = (int)responseData["ResInviteCount"];
			DordeRex.Singleton<BBMFriendManager>.Instance.m_inviteCount = pFriendCount;			
			
			int pHeartCount = (int)responseData["ResHeartCount"];
			
			// The heart count goes to slot 0 of the GuildManager data, not to this class.
			DordeRex.Singleton<GuildManager>.Instance.GetData().SetHeartCount(0, pHeartCount);
						
			List<string> result_list = new List<string>();
			
			ActionResult[] responseArr = (ActionResult[])responseData["Children_1"];			
			foreach (ActionResult ar in responseArr)
			{	
				string item_userid = (string)ar["FriendUserId"];
				
				result_list.Add(item_userid);					
			}
			
			// Only request types 2 and 3 keep the returned list, replacing the reference held in
			// m_sendUserIdList or m_recvItemIdList. For any other type the built list is
			// discarded.
			if ( pReqType == 2 ) {
				DordeRex.Singleton<BBMFriendManager>.Instance.m_sendUserIdList = result_list;
			}
			else if ( pReqType == 3 ) {
				DordeRex.Singleton<BBMFriendManager>.Instance.m_recvItemIdList = result_list;
			}	
			
			if (DordeRex.Singleton<BBMFriendManager>.Instance.action_cb != null)
				DordeRex.Singleton<BBMFriendManager>.Instance.action_cb();
		}	
	}
}
