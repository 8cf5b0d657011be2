using UnityEngine;
using TaldatecCore;

/// <summary>
/// Checks the game login: the last and the current login time and whether this is the first login
/// of the day.
/// </summary>
public class Action2099 : GameAction
{
	private ActionResult actionResult = null;

	public Action2099()
		: base(2099, PrinoNia.NetGuild.Recv_GameLoginCheck)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int reqType;
		writer.writeInt32("reqType", actionParam.Get<int>("reqType"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int reqCode;
		actionResult["reqCode"] = reader.getInt();
		
		// DateTime lastLoginTime;
		actionResult["lastLoginTime"] = new System.DateTime(reader.getLong());
		
		// DateTime gameLoginTime;
		actionResult["gameLoginTime"] = new System.DateTime(reader.getLong());
		
		// bool todayFirstLogin;
		actionResult["todayFirstLogin"] = reader.getByte() == (byte)0 ? false : true;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
