using UnityEngine;
using TaldatecCore;

/// <summary>
/// Asks the server to verify a third-party payment for diamonds.
/// </summary>
public class Action3009 : GameAction
{
	private ActionResult actionResult = null;

	public Action3009()
		: base(3009, PrinoNia.NetUser.ResDiamondPay)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int ProductId;
		writer.writeInt32("ProductId", actionParam.Get<int>("ProductId"));
		
		//int OperatorId;
		writer.writeInt32("OperatorId", actionParam.Get<int>("OperatorId"));
		
		//string TransactionId;
		writer.writeString("TransactionId", actionParam.Get<string>("TransactionId"));
		
		//string CountryCode;
		writer.writeString("CountryCode", actionParam.Get<string>("CountryCode"));
		
		//int AssetId;
		writer.writeInt32("AssetId", actionParam.Get<int>("AssetId"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int Result;
		actionResult["Result"] = reader.getInt();
		
		// int Diamond;
		actionResult["Diamond"] = reader.getInt();
		
		// string ProductID;
		actionResult["ProductID"] = reader.readString();
		
		// DateTime BuyDate;
		actionResult["BuyDate"] = new System.DateTime(reader.getLong());
		
		// int AssetId;
		actionResult["AssetId"] = reader.getInt();
		
		// string OrderId;
		actionResult["OrderId"] = reader.readString();
		
		// int UserDiamond;
		actionResult["UserDiamond"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
