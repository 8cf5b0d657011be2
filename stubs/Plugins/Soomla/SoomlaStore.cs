// Stand-in for the Soomla store SDK's SoomlaStore: keeps the catalogue that the game hands it and starts
// the stand-in market, which quotes every good of the catalogue.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		private static readonly Dictionary<string, PurchasableVirtualItem> items = new Dictionary<string, PurchasableVirtualItem>();

		private static bool initialized;

		// The store runs while its event object lives; when the engine ends every object, it starts anew.
		public static bool Initialized
		{
			get { return initialized && StoreEvents.Running; }
		}

		// Whether the market takes payment. Nothing in the program sets it: every purchase ends unpaid
		// (cancelled) unless a test's own call sets it.
		public static bool PaidForTest;

		public static void Initialize(IStoreAssets storeAssets)
		{
			items.Clear();
			foreach (VirtualGood good in storeAssets.GetGoods())
				items[good.ItemId] = good;
			StoreEvents.PostInitialized();
			initialized = true;
		}

		public static void StartIabServiceInBg()
		{
			List<MarketItem> marketItems = new List<MarketItem>();
			foreach (PurchasableVirtualItem item in items.Values)
			{
				item.PurchaseType.MarketItem.Quote();
				marketItems.Add(item.PurchaseType.MarketItem);
			}
			StoreEvents.PostItemsRefreshFinished(marketItems);
		}

		// The catalogue's item; an id the catalogue does not hold throws, as the store does.
		internal static PurchasableVirtualItem GetItem(string itemId)
		{
			return items[itemId];
		}
	}
}
