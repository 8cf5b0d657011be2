using UnityEngine;
using TaldatecCore;

/// <summary>
/// Updates the guild; what IntParam, LongParam and StrParam mean depends on ReqType. The reply
/// echoes them with a list of value strings.
/// </summary>
public class Action4102 : GameAction
{
	private ActionResult actionResult = null;

	public Action4102()
		: base(4102, PrinoNia.NetGuild.Recv_UpdateGuild)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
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
			// One value string.
			reader.recordBegin();
			
			// string Value;
			result["Value"] = reader.readString();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
