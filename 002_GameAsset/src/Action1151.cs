using UnityEngine;
using TaldatecCore;
using PrinoNia;

/// <summary>
/// Logs in to the game server with the session of the account sign-in; the user id comes back in
/// the reply head (NetWriter.UserID).
/// </summary>
public class Action1151 : GameAction
{
	private ActionResult actionResult = null;

	public Action1151()
		: base(1151, TNetPacket<NetLogin>.Instance.GameLoginAuthCallback)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int resultCode;
		actionResult["resultCode"] = reader.getInt();
		
		// int GmLevel;
		actionResult["GmLevel"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
