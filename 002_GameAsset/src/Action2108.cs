using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Requests the knights of the listed clan members (StrUserIdList is a JSON array of user ids).
/// </summary>
public class Action2108 : GameAction
{
	private ActionResult actionResult = null;

	public Action2108()
		: base(2108, Singleton<ClanManager>.Instance.Recv_ClanKnightList)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
		//int ClanID;
		writer.writeInt32("ClanID", actionParam.Get<int>("ClanID"));
		
		//string StrUserIdList;
		writer.writeString("StrUserIdList", actionParam.Get<string>("StrUserIdList"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ReqType;
		actionResult["ReqType"] = reader.getInt();
		
		// int ClanID;
		actionResult["ClanID"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// One member's knight with its equipment and costume codes.
			reader.recordBegin();
			
			// int UserID;
			result["UserID"] = reader.getInt();
			
			// int Code;
			result["Code"] = reader.getInt();
			
			// int knightLevel;
			result["knightLevel"] = reader.getInt();
			
			// int weaponLevel;
			result["weaponLevel"] = reader.getInt();
			
			// int equipCode1;
			result["equipCode1"] = reader.getInt();
			
			// int equipCode2;
			result["equipCode2"] = reader.getInt();
			
			// int equipCode3;
			result["equipCode3"] = reader.getInt();
			
			// int equipCode4;
			result["equipCode4"] = reader.getInt();
			
			// int equipCode5;
			result["equipCode5"] = reader.getInt();
			
			// int costumeCode1;
			result["costumeCode1"] = reader.getInt();
			
			// int costumeCode2;
			result["costumeCode2"] = reader.getInt();
			
			// int costumeCode3;
			result["costumeCode3"] = reader.getInt();
			
			// int costumeCode4;
			result["costumeCode4"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
