using UnityEngine;
using TaldatecCore;

/// <summary>
/// Asks the server to verify a Zplay order; the reply has the layout of action 3000 with the
/// request type after Result.
/// </summary>
public class Action3008 : GameAction
{
	private ActionResult actionResult = null;

	public Action3008()
		: base(3008, PrinoNia.NetUser.ResAndroidBillingVerify)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ReqType;
		writer.writeInt32("ReqType", actionParam.Get<int>("ReqType"));
		
		//string ReqOrderId;
		writer.writeString("ReqOrderId", actionParam.Get<string>("ReqOrderId"));
		
		//string ReqNationCode;
		writer.writeString("ReqNationCode", actionParam.Get<string>("ReqNationCode"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int Result;
		actionResult["Result"] = reader.getInt();
		
		// int ReqType;
		actionResult["ReqType"] = reader.getInt();
		
		// int AssetId;
		actionResult["AssetId"] = reader.getInt();
		
		// int UserVipPoint;
		actionResult["UserVipPoint"] = reader.getInt();
		
		// DateTime BuyDate;
		actionResult["BuyDate"] = new System.DateTime(reader.getLong());
		
		// int OpenCharacterCode;
		actionResult["OpenCharacterCode"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
