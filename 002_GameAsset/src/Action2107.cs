using UnityEngine;
using TaldatecCore;

/// <summary>
/// Sends a friend request or gift (ReqType 0 to 5) to a friend id; the reply has the counts left
/// and the friend ids of the list the request changed.
/// </summary>
public class Action2107 : GameAction
{
	private ActionResult actionResult = null;

	public Action2107()
		: base(2107, TalvoLio.BBMFriendManager.Recv_RequestBBMFriend)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
		//string ReqFriendID;
		writer.writeString("ReqFriendID", actionParam.Get<string>("ReqFriendID"));
		
		//int IntParam;
		writer.writeInt32("IntParam", actionParam.Get<int>("IntParam"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ReqType;
		actionResult["ReqType"] = reader.getInt();
		
		// string ReqFriendID;
		actionResult["ReqFriendID"] = reader.readString();
		
		// int ResultCode;
		actionResult["ResultCode"] = reader.getInt();
		
		// int ResInviteCount;
		actionResult["ResInviteCount"] = reader.getInt();
		
		// int ResHeartCount;
		actionResult["ResHeartCount"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// One friend id.
			reader.recordBegin();
			
			// string FriendUserId;
			result["FriendUserId"] = reader.readString();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
