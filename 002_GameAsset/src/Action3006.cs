using UnityEngine;
using TaldatecCore;

/// <summary>
/// Asks the server to verify a OneStore purchase; the reply has the layout of action 3000.
/// </summary>
public class Action3006 : GameAction
{
	private ActionResult actionResult = null;

	public Action3006()
		: base(3006, PrinoNia.NetUser.ResAndroidBillingVerify)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//string ProductID;
		writer.writeString("ProductID", actionParam.Get<string>("ProductID"));
		
		//string TxId;
		writer.writeString("TxId", actionParam.Get<string>("TxId"));
		
		//string SignData;
		writer.writeString("SignData", actionParam.Get<string>("SignData"));
		
		//int AssetId;
		writer.writeInt32("AssetId", actionParam.Get<int>("AssetId"));
		
		//string PresentUserName;
		writer.writeString("PresentUserName", actionParam.Get<string>("PresentUserName"));
		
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
