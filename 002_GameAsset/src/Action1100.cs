using UnityEngine;
using TaldatecCore;
using PrinoNia;

/// <summary>
/// Asks the account server how many accounts the device holds (LoginType 3 members, 4 guests); sent
/// and answered as JSON.
/// </summary>
public class Action1100 : GameAction
{
	private ActionResult actionResult = null;

	public Action1100()
		: base(1100, TNetPacket<NetLogin>.Instance.MyAccountCountCallback)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int LoginType;
		writer.writeInt32("LoginType", actionParam.Get<int>("LoginType"));
		
		//string deviceID;
		writer.writeString("deviceID", actionParam.Get<string>("deviceID"));
		
	}
	/// <summary>
	/// The account server answers in JSON; its Body members are read in this order.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ResultCode;
		actionResult["ResultCode"] = reader.getInt();
		
		// int MemberCount;
		actionResult["MemberCount"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
