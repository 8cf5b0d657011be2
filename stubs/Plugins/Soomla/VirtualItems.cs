// Stand-in for the Soomla store SDK's catalogue items: the goods the game lists, each with the market
// product that buys it. The game lists no currencies, currency packs or categories, so those hold nothing.
namespace Soomla.Store
{
	public class PurchasableVirtualItem
	{
		public readonly string Name;
		public readonly string Description;
		public readonly string ItemId;
		public readonly PurchaseWithMarket PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCurrency
	{
	}

	public class VirtualCurrencyPack
	{
	}

	public class VirtualCategory
	{
	}
}
