using UnityEngine;
using TaldatecCore;

/// <summary>
/// Saves stage scores; the request is the CStageScorePacket.
/// </summary>
public class Action4008 : GameAction
{
	private ActionResult actionResult = null;

	public Action4008()
		: base(4008, PrinoNia.NetStage.Recv_SaveStageScore)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		// CStageScorePacket packet;
		writer.writePacket("Packet", actionParam.GetValue<PacketModel.CStageScorePacket>());
		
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
