using UnityEngine;
using TaldatecCore;

/// <summary>
/// Updates an equipment item (ReqType 1 locks it, 2 unlocks it). The reply echoes the request and
/// gives the updated item.
/// </summary>
public class Action4105 : GameAction
{
	private ActionResult actionResult = null;

	public Action4105()
		: base(4105, PrinoNia.NetEquipItem.Recv_UpdateEquipItem)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
		//long EquipID;
		writer.writeInt64("EquipID", actionParam.Get<long>("EquipID"));
		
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
		
		// long EquipID;
		actionResult["EquipID"] = reader.getLong();
		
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
			// One item with its lock flag (Param1 1 = locked).
			reader.recordBegin();
			
			// long EquipID;
			result["EquipID"] = reader.getLong();
			
			// int Param1;
			result["Param1"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
