using UnityEngine;
using TaldatecCore;
using PrinoNia;

/// <summary>
/// Signs in again with the login token of an earlier sign-in; the reply has the layout of action
/// 1101.
/// </summary>
public class Action1102 : GameAction
{
	private ActionResult actionResult = null;

	public Action1102()
		: base(1102, TNetPacket<NetLogin>.Instance.RegistAuthCallback)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int AccountType;
		writer.writeInt32("AccountType", actionParam.Get<int>("AccountType"));
		
		//string LoginToken;
		writer.writeString("LoginToken", actionParam.Get<string>("LoginToken"));
		
		//string deviceID;
		writer.writeString("deviceID", actionParam.Get<string>("deviceID"));
		
		//string MarketName;
		writer.writeString("MarketName", actionParam.Get<string>("MarketName"));
		
	}
	/// <summary>
	/// The account server answers in JSON; its Body members are read in this order.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ResultCode;
		actionResult["ResultCode"] = reader.getInt();
		
		// string AccountId;
		actionResult["AccountId"] = reader.readString();
		
		// string DeviceId;
		actionResult["DeviceId"] = reader.readString();
		
		// int EvvafenId;
		actionResult["EvvafenId"] = reader.getInt();
		
		// string NickName;
		actionResult["NickName"] = reader.readString();
		
		// string LoginToken;
		actionResult["LoginToken"] = reader.readString();
		
		// string GameToken;
		actionResult["GameToken"] = reader.readString();
		
		// string GameServerUrl;
		actionResult["GameServerUrl"] = reader.readString();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
