// Stand-in for the Soomla store SDK's StoreEvents: the store's events. As on the device, where the billing
// service answers later through the store's event object, each event is raised on a later frame by a
// StoreEvents object that the stand-in makes when it first has something to tell.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class StoreEvents : MonoBehaviour
	{
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static event Action<int> OnUnexpectedStoreError;

		private static StoreEvents instance;
		private static readonly Queue<Action> pending = new Queue<Action>();

		internal static bool Running
		{
			get { return instance != null; }
		}

		private static void Post(Action raise)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("StoreEvents");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<StoreEvents>();
				pending.Clear();
			}
			pending.Enqueue(raise);
		}

		void Update()
		{
			while (pending.Count > 0)
				pending.Dequeue()();
		}

		internal static void PostInitialized()
		{
			Post(() => OnSoomlaStoreInitialized?.Invoke());
		}

		internal static void PostItemsRefreshFinished(List<MarketItem> items)
		{
			Post(() => OnMarketItemsRefreshFinished?.Invoke(items));
		}

		internal static void PostPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload)
		{
			Post(() => OnMarketPurchase?.Invoke(pvi, purchaseToken, payload));
		}

		internal static void PostPurchaseCancelled(PurchasableVirtualItem pvi)
		{
			Post(() => OnMarketPurchaseCancelled?.Invoke(pvi));
		}
	}
}
