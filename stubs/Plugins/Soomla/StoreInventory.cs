// Stand-in for the Soomla store SDK's StoreInventory: buying an item of the catalogue through the market.
// The stand-in market takes no payment: the purchase ends cancelled, unless a test set
// SoomlaStore.PaidForTest, when it ends paid with a new order.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem pvi = SoomlaStore.GetItem(itemId);
			if (!SoomlaStore.PaidForTest)
			{
				StoreEvents.PostPurchaseCancelled(pvi);
				return;
			}

			string orderId = Guid.NewGuid().ToString("N");
			string token = Guid.NewGuid().ToString("N");
			Dictionary<string, string> payload = new Dictionary<string, string>();
			payload["originalJson"] = JsonConvert.SerializeObject(new Dictionary<string, string>
			{
				{ "orderId", orderId },
				{ "productId", pvi.PurchaseType.MarketItem.ProductId },
				{ "purchaseToken", token },
			});
			payload["orderId"] = orderId;
			payload["token"] = token;
			payload["signature"] = string.Empty;
			StoreEvents.PostPurchase(pvi, token, payload);
		}
	}
}
