using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Starts a stage (StageModeStart); the request is the CStageStartPacket. The reply gives the
/// result, the seed that the stage's result (5001) sends back and, when the server refuses the
/// start, the key of its message.
/// </summary>
public class Action5000 : GameAction
{
	private ActionResult actionResult = null;

	public Action5000()
		: base(5000, Singleton<StageManager>.Instance.Recv_StageModeStart)
	{ }

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// CStageStartPacket packet;
		writer.writePacket("Packet", actionParam.GetValue<PacketModel.CStageStartPacket>());
	}
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// int resultCode;
		actionResult["resultCode"] = reader.getInt();

		// int StageSeed;
		actionResult["StageSeed"] = reader.getInt();

		// string langKey;
		actionResult["langKey"] = reader.readString();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
