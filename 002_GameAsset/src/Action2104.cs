using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Searches clans (CmdType 0 recommends ClanCount clans, 1 finds one by id or name); the reply
/// echoes the request and lists the clans.
/// </summary>
public class Action2104 : GameAction
{
	private ActionResult actionResult = null;

	public Action2104()
		: base(2104, Singleton<ClanManager>.Instance.Recv_SearchClans)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int CmdType;
		writer.writeInt32("CmdType", actionParam.Get<int>("CmdType"));
		
		//int ClanCount;
		writer.writeInt32("ClanCount", actionParam.Get<int>("ClanCount"));
		
		//int ClanID;
		writer.writeInt32("ClanID", actionParam.Get<int>("ClanID"));
		
		//string ClanName;
		writer.writeString("ClanName", actionParam.Get<string>("ClanName"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int CmdType;
		actionResult["CmdType"] = reader.getInt();
		
		// int ClanCount;
		actionResult["ClanCount"] = reader.getInt();
		
		// int ClanID;
		actionResult["ClanID"] = reader.getInt();
		
		// string ClanName;
		actionResult["ClanName"] = reader.readString();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// One clan found.
			reader.recordBegin();
			
			// int ClanID;
			result["ClanID"] = reader.getInt();
			
			// string ClanName;
			result["ClanName"] = reader.readString();
			
			// int Level;
			result["Level"] = reader.getInt();
			
			// int Exp;
			result["Exp"] = reader.getInt();
			
			// int Point;
			result["Point"] = reader.getInt();
			
			// int UserCount;
			result["UserCount"] = reader.getInt();
			
			// int SlotCount;
			result["SlotCount"] = reader.getInt();
			
			// string MasterName;
			result["MasterName"] = reader.readString();
			
			// int RequestFlag;
			result["RequestFlag"] = reader.getInt();
			
			// int FlagIndex;
			result["FlagIndex"] = reader.getInt();
			
			// int PvpPoint;
			result["PvpPoint"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
