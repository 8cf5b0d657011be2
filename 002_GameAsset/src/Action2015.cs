/*
 * Requests clan member data without parameters and decodes two counted arrays from one reply.
 * Children_1 holds full member records, and Children_2 holds per-user raid tallies keyed by
 * UserID. The arrays are read back to back, so the second count is found only after the whole
 * first array has been consumed. Both arrays are stored in the single ActionResult that
 * GetResponseData returns.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2015 : GameAction
{
	private ActionResult actionResult = null;

	public Action2015()
		: base(2015, Singleton<ClanManager>.Instance.Recv_LoadClanMemberData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ClanID;
		actionResult["ClanID"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		// Each member record has fifteen fields, read in the same sequence action 2021 uses for
		// its members and ending with PvpPoint.
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// int UserID;
			result["UserID"] = reader.getInt();
			
			// string NickName;
			result["NickName"] = reader.readString();
			
			// int MemberType;
			result["MemberType"] = reader.getInt();
			
			// int Point;
			result["Point"] = reader.getInt();
			
			// long LongParam1;
			result["LongParam1"] = reader.getLong();
			
			// long LongParam2;
			result["LongParam2"] = reader.getLong();
			
			// long LongParam3;
			result["LongParam3"] = reader.getLong();
			
			// string StrParam1;
			result["StrParam1"] = reader.readString();
			
			// string StrParam2;
			result["StrParam2"] = reader.readString();
			
			// string StrParam3;
			result["StrParam3"] = reader.readString();

			// int guildLevel;
			result["guildLevel"] = reader.getInt();

			// int knightJobType;
			result["knightJobType"] = reader.getInt();

			// int knightLevel;
			result["knightLevel"] = reader.getInt();

			// long loginTick;
			result["loginTick"] = reader.getLong();

			// int PvpPoint;
			result["PvpPoint"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
		// int Children_2Cnt;
		int Children_2Cnt_C = reader.getInt();
		// This second count is read only after the first loop ends, so with zero members it
		// directly follows the first count.
		ActionResult[] Children_2_C = new ActionResult[Children_2Cnt_C];
		
		// Each raid record reads UserID, then a long RaidPoint and two int attack counts, in that
		// order.
		for (int i=0; i<Children_2Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// int UserID;
			result["UserID"] = reader.getInt();
			
			// long RaidPoint;
			result["RaidPoint"] = reader.getLong();
			
			// int RaidAttackCount;
			result["RaidAttackCount"] = reader.getInt();
			
			// int RaidTotalAtkCount;
			result["RaidTotalAtkCount"] = reader.getInt();
			
			reader.recordEnd();
			Children_2_C[i] = result;
		}
		actionResult["Children_2"] = Children_2_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
