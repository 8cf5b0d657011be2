using UnityEngine;
using TaldatecCore;
using PrinoNia;

/// <summary>
/// Registers or signs in an account on the account server; sent and answered as JSON. The reply
/// names the user and the tokens of the session.
/// </summary>
public class Action1101 : GameAction
{
	private ActionResult actionResult = null;

	public Action1101()
		: base(1101, TNetPacket<NetLogin>.Instance.RegistAuthCallback)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int LoginType;
		writer.writeInt32("LoginType", actionParam.Get<int>("LoginType"));
		
		//int AccountType;
		writer.writeInt32("AccountType", actionParam.Get<int>("AccountType"));
		
		//string accountID;
		writer.writeString("accountID", actionParam.Get<string>("accountID"));
		
		//string AccountPwd;
		writer.writeString("AccountPwd", actionParam.Get<string>("AccountPwd"));
		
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
