using UnityEngine;
using TaldatecCore;
using PrinoNia;

/// <summary>
/// Links the signed-in account to the user found by the search before it.
/// </summary>
public class Action1160 : GameAction
{
	private ActionResult actionResult = null;

	public Action1160()
		: base(1160, TNetPacket<NetLogin>.Instance.RecvAccountLink)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int resultCode;
		actionResult["resultCode"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
