using UnityEngine;
using TaldatecCore;

/// <summary>
/// A notice the game server pushes (login time, chat, a bad user, an IP block, a second login),
/// read as NetGuild.Recv_ServerNotify reads it.
/// </summary>
public class Action2502 : GameAction
{
	private ActionResult actionResult = null;

	public Action2502()
		: base(2502, PrinoNia.NetGuild.Recv_ServerNotify)
	{ }

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ServerNotifyType"] = reader.getInt();
		actionResult["nParam1"] = reader.getLong();
		actionResult["nParam2"] = reader.getLong();
		actionResult["nParam3"] = reader.getLong();
		actionResult["strParam1"] = reader.readString();
		actionResult["strParam2"] = reader.readString();
		actionResult["ServerDateTime"] = new System.DateTime(reader.getLong());
		actionResult["ServerDateTick"] = reader.getLong();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
