/*
 * Requests clan request data with no parameters and decodes the reply into the clan id plus a
 * counted array of six-field user records under Children_1, read in fixed wire order.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2016 : GameAction
{
	private ActionResult actionResult = null;

	public Action2016()
		: base(2016, Singleton<ClanManager>.Instance.Recv_LoadClanRequestData)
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
		// Zero entries give an empty array. Each record reads UserID, NickName and registTick,
		// then three ints, and the keys keep their mixed capitalisation as written.
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// int UserID;
			result["UserID"] = reader.getInt();
			
			// string NickName;
			result["NickName"] = reader.readString();
			
			// long registTick;
			result["registTick"] = reader.getLong();

			// int guildLevel;
			result["guildLevel"] = reader.getInt();

			// int knightJobType;
			result["knightJobType"] = reader.getInt();

			// int knightLevel;
			result["knightLevel"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
