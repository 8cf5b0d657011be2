using UnityEngine;
using TaldatecCore;

/// <summary>
/// Redeems a coupon; the reply lists the rewards it gives.
/// </summary>
public class Action3002 : GameAction
{
	private ActionResult actionResult = null;

	public Action3002()
		: base(3002, PrinoNia.NetUser.ResCouponUse)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//string couponid;
		writer.writeString("couponid", actionParam.Get<string>("couponid"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int CouponListCnt;
		int CouponListCnt_C = reader.getInt();
		ActionResult[] CouponList_C = new ActionResult[CouponListCnt_C];
		
		for (int i=0; i<CouponListCnt_C; ++i) {
			ActionResult result = new ActionResult();
			// One reward of the coupon.
			reader.recordBegin();
			
			// int RewardType;
			result["RewardType"] = reader.getInt();
			
			// int ItemIndex;
			result["ItemIndex"] = reader.getInt();
			
			// int ItemCount;
			result["ItemCount"] = reader.getInt();
			
			reader.recordEnd();
			CouponList_C[i] = result;
		}
		actionResult["CouponList"] = CouponList_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
