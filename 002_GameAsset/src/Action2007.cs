using UnityEngine;
using TaldatecCore;

/// <summary>
/// Loads the user's game data entries (code, prefs key and value) that were saved with action 4007.
/// </summary>
public class Action2007 : GameAction
{
	private ActionResult actionResult = null;

	public Action2007()
		: base(2007, PrinoNia.NetUser.Recv_LoadGameData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int GameDataCode;
		writer.writeInt32("GameDataCode", actionParam.Get<int>("GameDataCode"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int resultCode;
		actionResult["resultCode"] = reader.getInt();
		
		// int gameDataCode;
		actionResult["gameDataCode"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// One saved entry.
			reader.recordBegin();
			
			// int Code;
			result["Code"] = reader.getInt();
			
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
