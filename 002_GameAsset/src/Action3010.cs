using UnityEngine;
using TaldatecCore;

/// <summary>
/// Buys a billing item with diamonds; the reply has the layout of action 3000 followed by the
/// diamonds left.
/// </summary>
public class Action3010 : GameAction
{
	private ActionResult actionResult = null;

	public Action3010()
		: base(3010, PrinoNia.NetUser.ResAndroidBillingVerify)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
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
		
		// int UserDiamond;
		actionResult["UserDiamond"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
