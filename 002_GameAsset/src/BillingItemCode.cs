/// <summary>
/// Innate numbers of the billing goods that the shop looks up by name
/// (AssetManager.BillingItem.FindItem(platform, innate number)). The same number names the same
/// goods on every platform.
/// </summary>
public static class BillingItemCode
{
	// The gems one user buys for another (gift_100).
	public const int cutomGift = 1005001;
	// The 30-day gem subscription (30days_1).
	public const int cash30 = 2100002;
	// The 30-day pet and skin subscriptions; the tables hold no goods for them yet, so the shop
	// leaves their slots out.
	public const int cash30pet = 2100009;
	public const int cash30skin = 2100010;
}
