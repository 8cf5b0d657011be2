/*
 * Sends one int request type and decodes the echoed type, a NormalCount and an EpicCount, then a
 * counted array of single-int EquipCode records under Children_1.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2025 : GameAction
{
	private ActionResult actionResult = null;

	public Action2025()
		: base(2025, Singleton<EquipHistoryManager>.Instance.Recv_LoadData)
	{ }
	
	/// <summary>
	/// The caller supplies ReqType as an int, and the same key names both the parameter and the
	/// written field.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//HistoryReqType ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// HistoryReqType ReqType;
		actionResult["ReqType"] = reader.getInt();
		
		// int NormalCount;
		actionResult["NormalCount"] = reader.getInt();
		
		// int EpicCount;
		actionResult["EpicCount"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		// No check ties this count to NormalCount or EpicCount, so the array length comes only
		// from this value.
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// int EquipCode;
			result["EquipCode"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
