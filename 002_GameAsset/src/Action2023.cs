/*
 * Requests a clan rank list with no parameters and decodes the player's own clan summary of six
 * scalar fields, followed by a counted array of nine-field clan records under Children_1. The
 * summary fields come first on the wire, so the record count is the seventh value read.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2023 : GameAction
{
	private ActionResult actionResult = null;

	public Action2023()
		: base(2023, Singleton<ClanRankManager>.Instance.Recv_RankList)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int myClanID;
		actionResult["myClanID"] = reader.getInt();
		
		// string myClanName;
		actionResult["myClanName"] = reader.readString();
		
		// int myClanRank;
		actionResult["myClanRank"] = reader.getInt();
		
		// int myClanPoint;
		actionResult["myClanPoint"] = reader.getInt();
		
		// int myClanUserCount;
		actionResult["myClanUserCount"] = reader.getInt();
		
		// int myClanPvpPoint;
		actionResult["myClanPvpPoint"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		// A count of 0 gives an empty array here.
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		// Each record reads RankIdx, ClanID and ClanName, then points, member count, master id and
		// name, flag and PvpPoint, in that order, and two of the nine fields are strings.
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// int RankIdx;
			result["RankIdx"] = reader.getInt();
			
			// int ClanID;
			result["ClanID"] = reader.getInt();
			
			// string ClanName;
			result["ClanName"] = reader.readString();
			
			// int ClanPoint;
			result["ClanPoint"] = reader.getInt();
			
			// int UserCount;
			result["UserCount"] = reader.getInt();
			
			// int MasterID;
			result["MasterID"] = reader.getInt();
			
			// string MasterName;
			result["MasterName"] = reader.readString();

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
