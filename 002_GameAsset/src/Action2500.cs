/*
 * Builds action 2500, which writes a client code and a server code and decodes the reply's two
 * ints into an ActionResult; the constructor registers NetGuild.Recv_UserTask as its callback.
 */
using UnityEngine;
using TaldatecCore;

/// <summary>
/// Requests the user's mission codes.
/// </summary>
public class Action2500 : GameAction
{
	private ActionResult actionResult = null;

	public Action2500()
		: base(2500, PrinoNia.NetGuild.Recv_UserTask)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int clientCode;
		writer.writeInt32("clientCode", actionParam.Get<int>("clientCode"));
		
		//int serverCode;
		writer.writeInt32("serverCode", actionParam.Get<int>("serverCode"));
		
	}
	/// <summary>
	/// Reads ClientCode before ServerCode in wire order, keyed with capitals unlike the request's
	/// keys.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ClientCode;
		actionResult["ClientCode"] = reader.getInt();
		
		// int ServerCode;
		actionResult["ServerCode"] = reader.getInt();
	}
	/// <summary>
	/// Null until DecodePackage has run.
	/// </summary>
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
