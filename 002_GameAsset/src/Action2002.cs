/*
 * Decodes the reply of action 2002 into an ActionResult keyed by field name, which is handed to
 * NetGuild.Recv_LoadGuild; GetResponseData returns null until DecodePackage has run.
 */
using UnityEngine;
using TaldatecCore;

/// <summary>
/// Loads the user's guild: its level, exp and money, as GuildManager.LoadNetData reads them.
/// </summary>
public class Action2002 : GameAction
{
	private ActionResult actionResult = null;

	public Action2002()
		: base(2002, PrinoNia.NetGuild.Recv_LoadGuild)
	{ }

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Each getInt reads the next value of the reply, so these reads must keep the server's
		// field order.
		actionResult["resultCode"] = reader.getInt();
		actionResult["Level"] = reader.getInt();
		actionResult["Exp"] = reader.getInt();
		actionResult["Gold"] = reader.getInt();
		actionResult["Cash"] = reader.getInt();
		actionResult["Coin"] = reader.getInt();
		actionResult["RedCube"] = reader.getInt();
		actionResult["Diamond"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
