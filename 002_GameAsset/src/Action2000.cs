using UnityEngine;
using TaldatecCore;

/// <summary>
/// Creates the user with the nickname typed on the login screen; the reply echoes the nickname and
/// reward code.
/// </summary>
public class Action2000 : GameAction
{
	private ActionResult actionResult = null;

	public Action2000()
		: base(2000, PrinoNia.NetGuild.Recv_CreateUser)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ServerID;
		writer.writeInt32("ServerID", actionParam.Get<int>("ServerID"));
		
		//string NickName;
		writer.writeString("NickName", actionParam.Get<string>("NickName"));
		
		//int RewardCode;
		writer.writeInt32("RewardCode", actionParam.Get<int>("RewardCode"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int resultCode;
		actionResult["resultCode"] = reader.getInt();
		
		// string resNickName;
		actionResult["resNickName"] = reader.readString();
		
		// int resRewardCode;
		actionResult["resRewardCode"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
