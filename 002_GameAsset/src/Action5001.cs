using UnityEngine;
using TaldatecCore;
using PrinoNia;

/// <summary>
/// Sends a stage's result (StageModeClear); the request is the CStageClearPacket. What the server
/// gives for it comes as its asset updates (4102, 4104).
/// </summary>
public class Action5001 : GameAction
{
	private ActionResult actionResult = null;

	public Action5001()
		: base(5001, NetStage.Recv_SaveStageScore)
	{ }

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// CStageClearPacket packet;
		writer.writePacket("Packet", actionParam.GetValue<PacketModel.CStageClearPacket>());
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
