/*
 * Requests asset data with no parameters and decodes a counted list of Key/Value string pairs into
 * Children_1. The wire layout is identical to action 2017, and only the handler passed to the base
 * differs.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2019 : GameAction
{
	private ActionResult actionResult = null;

	public Action2019()
		: base(2019, Singleton<ServerAsset>.Instance.Recv_LoadAssetData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		// A reply with a count of 2 yields two ActionResults, each with its own Key and Value
		// strings.
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// string Key;
			result["Key"] = reader.readString();
			
			// string Value;
			result["Value"] = reader.readString();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
