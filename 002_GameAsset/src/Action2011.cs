using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Requests action 2011 for achievement and event data and passes the result to the AchiveManager
/// singleton's Recv_AchiveList.
/// </summary>
public class Action2011 : GameAction
{
	private ActionResult actionResult = null;

	public Action2011()
		: base(2011, Singleton<AchiveManager>.Instance.Recv_AchiveList)
	{ }
	
	/// <summary>
	/// The parameter keys here are "ReqType" and "ReqAchiveId", with upper-case first letters,
	/// unlike the lower-case keys used by action 2009.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//eReqType ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
		//eAchiveEventType ReqAchiveId;
		writer.writeInt32("ReqAchiveId", actionParam.Get<int>("ReqAchiveId"));
		
	}
	/// <summary>
	/// Unlike the mail and friend replies, this one does not begin with a resultCode; ReqType comes
	/// first.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// eReqType ReqType;
		actionResult["ReqType"] = reader.getInt();
		
		// eAchiveEventType ReqAchiveId;
		actionResult["ReqAchiveId"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// Each record holds 21 fields, mixing long dates, strings and ints, and every type
			// must match the server exactly or the later fields will be misread.
			reader.recordBegin();
			
			// int AchiveId;
			result["AchiveId"] = reader.getInt();
			
			// int EventType;
			result["EventType"] = reader.getInt();
			
			// long StartDate;
			result["StartDate"] = reader.getLong();
			
			// long EndDate;
			result["EndDate"] = reader.getLong();
			
			// eRewardType RewardType;
			result["RewardType"] = reader.getInt();
			
			// int RewardCode;
			result["RewardCode"] = reader.getInt();
			
			// int RewardCount;
			result["RewardCount"] = reader.getInt();
			
			// string RewardMsg;
			result["RewardMsg"] = reader.readString();
			
			// string EventName;
			result["EventName"] = reader.readString();
			
			// eAchiveApplyTimeType ApplyTimeType;
			result["ApplyTimeType"] = reader.getInt();
			
			// int ApplyStartTime;
			result["ApplyStartTime"] = reader.getInt();
			
			// int ApplyEndTime;
			result["ApplyEndTime"] = reader.getInt();
			
			// int ApplyWeek;
			result["ApplyWeek"] = reader.getInt();
			
			// eAchiveType AchiveType;
			result["AchiveType"] = reader.getInt();
			
			// eAchiveClearType ClearType;
			result["ClearType"] = reader.getInt();
			
			// int ConditionValue1;
			result["ConditionValue1"] = reader.getInt();
			
			// int ConditionValue2;
			result["ConditionValue2"] = reader.getInt();
			
			// eAlramType AlramType;
			result["AlramType"] = reader.getInt();
			
			// eUserCompleteType UserCompleteType;
			result["UserCompleteType"] = reader.getInt();
			
			// int UserAchiveValue1;
			result["UserAchiveValue1"] = reader.getInt();
			
			// int UserAchiveValue2;
			result["UserAchiveValue2"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
