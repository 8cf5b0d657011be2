using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Runs a clan command (join, leave, expel, hand over, raid ...) on a target; the reply echoes it
/// with two result strings.
/// </summary>
public class Action2105 : GameAction
{
	private ActionResult actionResult = null;

	public Action2105()
		: base(2105, Singleton<ClanManager>.Instance.Recv_ClanCommand)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int CmdType;
		writer.writeInt32("CmdType", actionParam.Get<int>("CmdType"));
		
		//int TargetID;
		writer.writeInt32("TargetID", actionParam.Get<int>("TargetID"));
		
		//string InputParam1;
		writer.writeString("InputParam1", actionParam.Get<string>("InputParam1"));
		
		//string InputParam2;
		writer.writeString("InputParam2", actionParam.Get<string>("InputParam2"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int CmdType;
		actionResult["CmdType"] = reader.getInt();
		
		// int TargetID;
		actionResult["TargetID"] = reader.getInt();
		
		// string InputParam1;
		actionResult["InputParam1"] = reader.readString();
		
		// string InputParam2;
		actionResult["InputParam2"] = reader.readString();
		
		// string ResultParam1;
		actionResult["ResultParam1"] = reader.readString();
		
		// string ResultParam2;
		actionResult["ResultParam2"] = reader.readString();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
