/*
 * Builds a mail-list request of three ints from the caller's parameters and decodes the reply, in
 * strict wire order, into one ActionResult. That result holds a result code, the echoed request
 * type, a total count and an array of per-mail records. GetResponseData returns whatever the last
 * DecodePackage call built.
 */
using UnityEngine;
using TaldatecCore;

public class Action2009 : GameAction
{
	private ActionResult actionResult = null;

	public Action2009()
		: base(2009, PrinoNia.NetGuild.Recv_LoadMail)
	{ }
	
	/// <summary>
	/// The parameter keys are lower camel case while the written field names are capitalised, so
	/// both must be used exactly as spelled.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//eReqType ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("reqType"));
		
		//int StartIndex;
		writer.writeInt32("StartIndex", actionParam.Get<int>("startIndex"));
		
		//int MailCount;
		writer.writeInt32("MailCount", actionParam.Get<int>("mailCount"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// enEventCode resultCode;
		actionResult["resultCode"] = reader.getInt();
		
		// eReqType ReqType;
		actionResult["ReqType"] = reader.getInt();
		
		// int TotalMailCount;
		actionResult["TotalMailCount"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		// A count of 0 gives an empty array, and a negative count makes this array allocation
		// throw.
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// long UniqueId;
			result["UniqueId"] = reader.getLong();
			
			// eSendType SendType;
			result["SendType"] = reader.getInt();
			
			// int MailType;
			result["MailType"] = reader.getInt();
			
			// string strBody;
			result["strBody"] = reader.readString();
			
			// long ReceiveTime;
			result["ReceiveTime"] = reader.getLong();
			
			// eRewardType RewardType;
			result["RewardType"] = reader.getInt();
			
			// int ItemCode;
			result["ItemCode"] = reader.getInt();
			
			// int ItemCount;
			result["ItemCount"] = reader.getInt();
			
			// long KeepTime;
			result["KeepTime"] = reader.getLong();
			
			// Nine fields are read for each record, so adding or reordering one shifts every later
			// read.
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
