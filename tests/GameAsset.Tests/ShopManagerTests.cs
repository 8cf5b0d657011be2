/*
 * Starts ShopManager against a store that reports no payment, then checks the catalogue prices and
 * that a purchase is abandoned without verification. StartShop resets the engine and clears the
 * saved "pviItemId", so no purchase pending from an earlier test is resumed.
 */
using System.Collections.Generic;
using DordeRex;
using GameAsset;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The shop's purchases through ShopManager and the store it starts with the game's catalogue.
public class ShopManagerTests
{
	static ShopManager StartShop()
	{
		EngineHost.Reset();
		Host.SceneTable.Register();
		// With PaidForTest false, the store never reports a paid purchase.
		SoomlaStore.PaidForTest = false;
		Crypto.SetPrefsString("pviItemId", string.Empty);
		ShopManager shop = ShopManager.Instance;
		// The Step lets the shop load the store catalogue before it is queried.
		EngineHost.Step();
		return shop;
	}

	[Fact]
	public void StoreStartListsTheCatalogueProductsWithTheirPrices()
	{
		ShopManager shop = StartShop();

		// IsMarketDataComplete returns an int; 1 is what a fully loaded catalogue reports here.
		Assert.Equal(1, shop.IsMarketDataComplete());
		Assert.Equal("0.99", shop.GetCost(InAppGemAsset.CASH_GEM30_ID));
	}

	[Fact]
	public void PurchaseEndsUnpaidWithoutVerification()
	{
		ShopManager shop = StartShop();
		List<AssetBillingItem> items = Singleton<AssetManager>.Instance.BillingItem.FindList(shop.GetPlatformCode());

		shop.RequestBuy(items[0]);
		// While the request is open, the network toggle is on. After a frame without payment it is
		// off again, and no item id is left saved for a later retry.
		Assert.True(GameManager.Instance.GetNetWorkToggle());
		EngineHost.Step();

		Assert.False(GameManager.Instance.GetNetWorkToggle());
		Assert.Equal(string.Empty, Crypto.GetPrefsString("pviItemId", string.Empty));
	}
}
