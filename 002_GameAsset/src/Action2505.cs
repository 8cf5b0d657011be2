using UnityEngine;
using TaldatecCore;

/// <summary>
/// A chat line (ChatType, Text, the whisper's Target) to the server, which answers it to the sender and
/// pushes it to its receivers; both are read as NetChat.Recv_Chat reads them.
/// </summary>
public class Action2505 : GameAction
{
	private ActionResult actionResult = null;

	public Action2505()
		: base(PrinoNia.NetChat.ChatMessage, PrinoNia.NetChat.Recv_Chat)
	{ }

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ChatType", actionParam.Get<int>("ChatType"));
		writer.writeString("Text", actionParam.Get<string>("Text"));
		writer.writeString("Target", actionParam.Get<string>("Target"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ChatType"] = reader.getInt();
		actionResult["NickName"] = reader.readString();
		actionResult["Target"] = reader.readString();
		actionResult["Text"] = reader.readString();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
