using UnityEngine;
using TaldatecCore;

/// <summary>
/// Saves game data entries; the request is the CUserDataPacket.
/// </summary>
public class Action4007 : GameAction
{
	private ActionResult actionResult = null;

	public Action4007()
		: base(4007, PrinoNia.NetUser.Recv_SaveGameData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		// CUserDataPacket packet;
		writer.writePacket("Packet", actionParam.GetValue<PacketModel.CUserDataPacket>());
		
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
