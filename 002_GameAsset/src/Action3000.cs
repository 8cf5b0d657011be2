using UnityEngine;
using TaldatecCore;

/// <summary>
/// Asks the server to verify a store purchase receipt; Result 0 means verified.
/// </summary>
public class Action3000 : GameAction
{
	private ActionResult actionResult = null;

	public Action3000()
		: base(3000, PrinoNia.NetUser.ResAndroidBillingVerify)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//string OriginalJson;
		writer.writeString("OriginalJson", actionParam.Get<string>("OriginalJson"));
		
		//string ProductID;
		writer.writeString("ProductID", actionParam.Get<string>("ProductID"));
		
		//string OrderID;
		writer.writeString("OrderID", actionParam.Get<string>("OrderID"));
		
		//string PurchaseData;
		writer.writeString("PurchaseData", actionParam.Get<string>("PurchaseData"));
		
		//string Signature;
		writer.writeString("Signature", actionParam.Get<string>("Signature"));
		
		//int AssetId;
		writer.writeInt32("AssetId", actionParam.Get<int>("AssetId"));
		
		//string PresentUserName;
		writer.writeString("PresentUserName", actionParam.Get<string>("PresentUserName"));
		
		//string UserSessionKey;
		writer.writeString("UserSessionKey", actionParam.Get<string>("UserSessionKey"));
		
		//string Currency;
		writer.writeString("Currency", actionParam.Get<string>("Currency"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int Result;
		actionResult["Result"] = reader.getInt();
		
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
