/*
 * Requests the user's clan request list with no parameters and decodes a counted array of
 * four-field clan records (ClanID, ClanName, RegistTick, FlagIndex) into Children_1.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2018 : GameAction
{
	private ActionResult actionResult = null;

	public Action2018()
		: base(2018, Singleton<ClanManager>.Instance.Recv_LoadUserRequestClan)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		// Unlike action 2016, the reply has no leading clan id, so the count is the first value
		// read.
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// int ClanID;
			result["ClanID"] = reader.getInt();
			
			// string ClanName;
			result["ClanName"] = reader.readString();
			
			// long RegistTick;
			result["RegistTick"] = reader.getLong();
			
			// int FlagIndex;
			result["FlagIndex"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
