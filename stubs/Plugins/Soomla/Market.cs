// Stand-in for the Soomla store SDK's market types: a product of the platform market and its price.
// The stand-in market quotes each product at the catalogue's price, in US dollars.
using System.Globalization;

namespace Soomla.Store
{
	public class PurchaseWithMarket
	{
		public readonly MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem(productId, price);
		}
	}

	public class MarketItem
	{
		public readonly string ProductId;
		public readonly double Price;
		public string MarketPriceAndCurrency { get; internal set; }
		public string MarketCurrencyCode { get; internal set; }

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
			MarketPriceAndCurrency = string.Empty;
			MarketCurrencyCode = string.Empty;
		}

		// What a market refresh fills in: the quoted price with its currency.
		internal void Quote()
		{
			MarketPriceAndCurrency = "$" + Price.ToString("0.00", CultureInfo.InvariantCulture);
			MarketCurrencyCode = "USD";
		}
	}
}
