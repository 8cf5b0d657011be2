using UnityEngine;
using TaldatecCore;

/// <summary>
/// Asks the server to validate an App Store receipt; the reply has the layout of action 3000.
/// </summary>
public class Action3005 : GameAction
{
	private ActionResult actionResult = null;

	public Action3005()
		: base(3005, PrinoNia.NetUser.ResAndroidBillingVerify)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//string ProductID;
		writer.writeString("ProductID", actionParam.Get<string>("ProductID"));
		
		//string PurchaseData;
		writer.writeString("PurchaseData", actionParam.Get<string>("PurchaseData"));
		
		//int AssetId;
		writer.writeInt32("AssetId", actionParam.Get<int>("AssetId"));
		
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
