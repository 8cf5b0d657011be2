using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Requests the clan raid: the clan's raid state, the raid monster and each member's raid points.
/// </summary>
public class Action2028 : GameAction
{
	private ActionResult actionResult = null;

	public Action2028()
		: base(2028, Singleton<ClanManager>.Instance.Recv_LoadClanRaidData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ClanID;
		actionResult["ClanID"] = reader.getInt();
		
		// int RaidLevel;
		actionResult["RaidLevel"] = reader.getInt();
		
		// long RaidPoint;
		actionResult["RaidPoint"] = reader.getLong();
		
		// long RaidTotalPoint;
		actionResult["RaidTotalPoint"] = reader.getLong();
		
		// int RaidStateCount;
		actionResult["RaidStateCount"] = reader.getInt();
		
		// int RaidAttackID;
		actionResult["RaidAttackID"] = reader.getInt();
		
		// long RaidClearTick;
		actionResult["RaidClearTick"] = reader.getLong();
		
		// long RaidAttackTick;
		actionResult["RaidAttackTick"] = reader.getLong();
		
		// int RewardType;
		actionResult["RewardType"] = reader.getInt();
		
		// int RewardCode;
		actionResult["RewardCode"] = reader.getInt();
		
		// int RewardValue;
		actionResult["RewardValue"] = reader.getInt();
		
		// int MonCode;
		actionResult["MonCode"] = reader.getInt();
		
		// int MonLV;
		actionResult["MonLV"] = reader.getInt();
		
		// int MonHP;
		actionResult["MonHP"] = reader.getInt();
		
		// long RegTick;
		actionResult["RegTick"] = reader.getLong();
		
		// int RegUserID;
		actionResult["RegUserID"] = reader.getInt();
		
		// int ClearType;
		actionResult["ClearType"] = reader.getInt();
		
		// long LongParam1;
		actionResult["LongParam1"] = reader.getLong();
		
		// long LongParam2;
		actionResult["LongParam2"] = reader.getLong();
		
		// long LongParam3;
		actionResult["LongParam3"] = reader.getLong();
		
		// int Children_2Cnt;
		int Children_2Cnt_C = reader.getInt();
		ActionResult[] Children_2_C = new ActionResult[Children_2Cnt_C];
		
		for (int i=0; i<Children_2Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// One member's raid points and attack counts.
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
