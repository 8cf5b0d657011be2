/*
 * Requests a defence rank list with no parameters and decodes the reply: one int for the player's
 * own rank, then a counted array of player records stored under Children_1. The record layout
 * matches action 2012 field for field, including the PvpPoint key, so a change to one wire format
 * may need mirroring in the other.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2013 : GameAction
{
	private ActionResult actionResult = null;

	public Action2013()
		: base(2013, Singleton<DefenceRankManager>.Instance.Recv_RankList)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int myRank;
		actionResult["myRank"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		// Each pass builds a new ActionResult, so records share no state, and the eleven reads per
		// record must stay in this order.
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// int RankIdx;
			result["RankIdx"] = reader.getInt();
			
			// int UserId;
			result["UserId"] = reader.getInt();
			
			// int PvpPoint;
			result["PvpPoint"] = reader.getInt();
			
			// int GuildLevel;
			result["GuildLevel"] = reader.getInt();
			
			// string Nickname;
			result["Nickname"] = reader.readString();
			
			// int BestJobType;
			result["BestJobType"] = reader.getInt();
			
			// int BestKnightLevel;
			result["BestKnightLevel"] = reader.getInt();
			
			// int VipPoint;
			result["VipPoint"] = reader.getInt();
			
			// int KnightCount;
			result["KnightCount"] = reader.getInt();
			
			// int KnightTotalAttack;
			result["KnightTotalAttack"] = reader.getInt();
			
			// string ClanName;
			result["ClanName"] = reader.readString();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
