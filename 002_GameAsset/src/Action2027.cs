/*
 * Sends one int request type and decodes a flat reply of four ints: the echoed ReqType and three
 * generic results, ResultInt1 to ResultInt3, with no arrays.
 */
using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

public class Action2027 : GameAction
{
	private ActionResult actionResult = null;

	public Action2027()
		: base(2027, Singleton<RewardManager>.Instance.Recv_EventUserData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//EventUserDataReqType ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// EventUserDataReqType ReqType;
		actionResult["ReqType"] = reader.getInt();
		
		// int ResultInt1;
		actionResult["ResultInt1"] = reader.getInt();
		
		// int ResultInt2;
		actionResult["ResultInt2"] = reader.getInt();
		
		// int ResultInt3;
		actionResult["ResultInt3"] = reader.getInt();
	}
	/// <summary>
	/// Returns null until DecodePackage has run, and each decode replaces the previous result
	/// object.
	/// </summary>
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
