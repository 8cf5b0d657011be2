/// <summary>
/// Request codes of the user handler (NetUser): game data, billing, coupons and push, as
/// defActionType numbers them. Every store verification has its own code.
/// </summary>
public enum eNetSendType
{
	REQ_LOAD_GAME_DATA = defActionType.LoadUserGameData,
	REQ_BILLING_GOOGLE_VERIFY = defActionType.Billing_Android,
	REQ_COUPON_USE = defActionType.CouponUse,
	REQ_BILLING_IOS_VALIDATE = defActionType.Billing_IOS,
	REQ_BILLING_ONESTORE_VERIFY = defActionType.Billing_OneStore,
	REQ_PUSH_START = defActionType.Push_Id,
	REQ_BILLING_ZPLAY_VERIFY = defActionType.Billing_Zplay,
	REQ_BILLING_PAY3RD_VERIFY = defActionType.Billing_Pay3rd,
	REQ_BILLING_DIAMOND = defActionType.Billing_Diamond,
	REQ_SAVE_GAME_DATA = defActionType.SaveUserGameData,
}
