/*
 * Sends a ClanID and decodes the echoed ClanID, a RaidCount, a counted array of single-int
 * BuildReward records, and finally a LoginReward int read after the array.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2026 : GameAction
{
	private ActionResult actionResult = null;

	public Action2026()
		: base(2026, Singleton<ClanManager>.Instance.Recv_LoadClanUserData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ClanID;
		writer.writeInt32("ClanID", actionParam.Get<int>("ClanID"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ClanID;
		actionResult["ClanID"] = reader.getInt();
		
		// int RaidCount;
		actionResult["RaidCount"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		// A count of 2 yields Children_1[0] and Children_1[1], each holding one BuildReward.
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// int BuildReward;
			result["BuildReward"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		// LoginReward follows the array on the wire, so it can be read only once every BuildReward
		// record has been consumed.
		actionResult["Children_1"] = Children_1_C;
		
		// int LoginReward;
		actionResult["LoginReward"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
