/*
 * Requests a PVP league rank list with no parameters and decodes two leading ints, the player's
 * own PvpPoint and then rank, followed by a counted array of ranked-player records under
 * Children_1. The record layout matches actions 2012 and 2013. Only the extra leading myPvpPoint
 * differs, and it must be read before myRank.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2022 : GameAction
{
	private ActionResult actionResult = null;

	public Action2022()
		: base(2022, Singleton<PvpRankManager>.Instance.Recv_PvpLeagueRankList)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int myPvpPoint;
		actionResult["myPvpPoint"] = reader.getInt();
		
		// int myRank;
		actionResult["myRank"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		// Each record reads eleven fields ending with ClanName, and with a count of 0 the loop is
		// skipped and Children_1 is an empty array.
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
