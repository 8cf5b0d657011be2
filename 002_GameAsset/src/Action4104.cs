using UnityEngine;
using TaldatecCore;

/// <summary>
/// Updates a game item; IntParam is the count the user now has. The reply echoes the request and
/// lists the items the server holds.
/// </summary>
public class Action4104 : GameAction
{
	private ActionResult actionResult = null;

	public Action4104()
		: base(4104, PrinoNia.NetGameItem.Recv_UpdateGameItem)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
		//int ItemCode;
		writer.writeInt32("ItemCode", actionParam.Get<int>("ItemCode"));
		
		//int IntParam;
		writer.writeInt32("IntParam", actionParam.Get<int>("IntParam"));
		
		//long LongParam;
		writer.writeInt64("LongParam", actionParam.Get<long>("LongParam"));
		
		//string StrParam;
		writer.writeString("StrParam", actionParam.Get<string>("StrParam"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ReqType;
		actionResult["ReqType"] = reader.getInt();
		
		// int ItemCode;
		actionResult["ItemCode"] = reader.getInt();
		
		// int IntParam;
		actionResult["IntParam"] = reader.getInt();
		
		// long LongParam;
		actionResult["LongParam"] = reader.getLong();
		
		// string StrParam;
		actionResult["StrParam"] = reader.readString();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// One item with its count.
			reader.recordBegin();
			
			// int ItemCode;
			result["ItemCode"] = reader.getInt();
			
			// int ItemCount;
			result["ItemCount"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
