/*
 * Requests server asset data with no parameters and decodes a counted list of Key/Value string
 * pairs into Children_1, one ActionResult per pair. Action 2019 uses the same layout.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2017 : GameAction
{
	private ActionResult actionResult = null;

	public Action2017()
		: base(2017, Singleton<ServerAsset>.Instance.Recv_ServerAssetData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		// Duplicate keys stay as separate entries, because the pairs are kept in an array rather
		// than a map.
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
