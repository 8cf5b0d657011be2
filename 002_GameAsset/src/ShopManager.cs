/*
 * Wraps the Soomla in-app store as one scene-persistent shop object. Awake subscribes to the store
 * events and initializes the store. When the store reports ready, the billing service starts, and
 * the refreshed market list is cached as CashInfo entries that GetCost and GetCurrency search by
 * product ID. RequestBuy records the pending product and billing asset ID and locks further
 * requests. The purchase callback fills in a missing asset ID from the receipt, sends the receipt
 * fields to the server for verification and releases the lock; cancel and error callbacks also
 * release it. The class also keeps a capped counter of delayed verify calls and a list of gacha
 * result codes.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Soomla.Store;
using GameAsset;
using DordeRex;
using PrinoNia;

public class ShopManager : MonoBehaviour
{
    private static ShopManager s_instance = null;

    /// <summary>
    /// Set by RequestBuy and cleared by the purchase, cancel and error callbacks; while it is true,
    /// further RequestBuy calls are ignored.
    /// </summary>
    private bool onRequest = false;

    private string buyID = string.Empty;
    /// <summary>
    /// -1 means no pending billing asset, so the purchase callback looks the asset up from the
    /// product ID in the receipt.
    /// </summary>
    private int buyBillingItemAssetID = -1;
    private string nationCode = string.Empty;		//국가 코드
    private float costFactor = 1f;					//cost의 환율 변환 수치
    private string platformCode = string.Empty;		//현재 구매처
    private List<CashInfo> cashInfo = new List<CashInfo>();
    /// <summary>
    /// 0 until OnMarketItemsRefreshFinished sets it to 1; ClearCashInfo sets it back to 0, and
    /// SetTaiwanCost can set any value.
    /// </summary>
    private int marketDataComplete = 0;
    private string currencyIconName = string.Empty;
    /// <summary>
    /// Counts the verify calls made by the delayed coroutine; once it reaches 10, no more are sent
    /// until SetPayCallCount resets it.
    /// </summary>
    private short payCallCount = 0;

    public List<int> item_gacha = new List<int>();


    /// <summary>
    /// Receives only the productId field of the receipt's originalJson.
    /// </summary>
    class AndroidBillingExtraInfo
    {
        public string productId;
    }

    public static ShopManager Instance
    {
        get
        {
            // First looks for an existing component in the scene. If there is none, it creates a
            // new GameObject with an inactive copy of the Resources prefab loadingObj as a child.
            if (null == s_instance)
            {
                s_instance = FindObjectOfType(typeof(ShopManager)) as ShopManager;
                if (null == s_instance)
                {
                    GameObject go = new GameObject("ShopManager");
                    s_instance = go.AddComponent(typeof(ShopManager)) as ShopManager;
                    Transform loading = (Transform)Transform.Instantiate((Resources.Load("loadingObj") as GameObject).transform);
                    loading.gameObject.SetActive(false);
                    loading.parent = go.transform;
                }
            }

            return s_instance;
        }
    }

    public string GetNationCode()
    {
        // nationCode is filled only as a side effect of GetPlatformCode, so that lazy setup has to
        // run first.
        if (string.IsNullOrEmpty(nationCode))
        {
            GetPlatformCode();
        }

        return nationCode;
    }
    public float GetCostFactor()
    {
        return costFactor;
    }

    public string GetPlatformCode()
    {
        // Built once from fixed values: platformCode becomes kor_android, nationCode becomes kor,
        // and the icon name that GetCurrencyIcon returns is set.
        if (string.IsNullOrEmpty(platformCode))
        {
            platformCode = "android";
            nationCode = "kor";
            currencyIconName = "icon_won";

            platformCode = nationCode + "_" + platformCode;
        }

        return platformCode;
    }

    /// <summary>
    /// Coroutine, so it runs only through StartCoroutine; it sets the market-data flag to _value
    /// one frame later.
    /// </summary>
    public IEnumerator SetTaiwanCost(int _value)
    {
        yield return null;
        Instance.SetMarketDataComplete(_value);
    }

    void Awake()
    {
        GetPlatformCode();

        // Keeps the store event subscriptions alive across scene loads.
        DontDestroyOnLoad(gameObject);

        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
        StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinished;
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;

        // Skipped when the store is already initialized, so the store assets are registered only
        // once.
        if (!SoomlaStore.Initialized)
        {
            InAppGemAsset storeAssets = new InAppGemAsset();
            SoomlaStore.Initialize(storeAssets);
        }
    }

    public void SetMarketDataComplete(int _value)
    {
        marketDataComplete = _value;
    }

    public int IsMarketDataComplete()
    {
        return marketDataComplete;
    }

    public CashInfo GetCashInfo(int _index)
    {
        return cashInfo[_index];
    }

    public int GetCashInfoCount()
    {
        return cashInfo.Count;
    }

    public void AddCashInfo(CashInfo _item)
    {
        cashInfo.Add(_item);
    }

    public void ClearCashInfo()
    {
        SetMarketDataComplete(0);
        cashInfo.Clear();
    }

    public void LogOut()
    {
    }

    /// <summary>
    /// Produces key='value' pairs joined by commas; for example {a:1, b:2} becomes a='1',b='2' once
    /// the trailing comma is removed. An empty dictionary makes Remove get start index -1 and throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    private string ConvertDictionaryToString<DKey, DValue>(Dictionary<DKey, DValue> dict)
    {
        string format = "{0}='{1}',";
        StringBuilder sb = new StringBuilder();

        foreach (KeyValuePair<DKey, DValue> kvp in dict)
        {
            sb.AppendFormat(format, kvp.Key, kvp.Value);
        }
        sb.Remove(sb.Length - 1, 1);
        return sb.ToString();
    }

    /// <summary>
    /// Splits on commas, then on '='. Values keep any quotes, so a='1' gives key a with value '1'
    /// quotes included. A piece without '=' throws IndexOutOfRangeException, and a repeated key
    /// throws ArgumentException.
    /// </summary>
    public Dictionary<string, string> ConvertStringToDictionary(string dictString)
    {
        char splitKeyValue = '=';
        return dictString.Split(',')
            .Select(p => p.Trim().Split(splitKeyValue))
            .ToDictionary(pp => pp[0], pp => pp[1]);
    }

    public void OnMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload)
    {
        OnMarketPurchaseString(pvi.ItemId, purchaseToken, payload);
    }

    void BBMGuestBillingAccept()
    {
        PlayerPrefs.SetInt("bbmShopWarning", 1);
    }

    //----------------------------------------------------
    public void RequestBuy(AssetBillingItem inAsset)
    {
        // onRequest stays true until a purchase, cancel or store-error callback clears it, so
        // calls made in between do nothing.
        if (onRequest)
            return;

        try
        {
            GameManager.Instance.SetNetworkToggle(true);
			Debug.Log("[UI_Shop] Request productID : " + inAsset._ProductID);
            onRequest = true;
            Debug.Log("[UI_Shop] Request - 1");
			buyID = inAsset._ProductID;
            Debug.Log("[UI_Shop] Request - 2");
            buyBillingItemAssetID = inAsset.ID;
            Debug.Log("[UI_Shop] Request - 3");
            // The outcome arrives later through the StoreEvents handlers subscribed in Awake, not
            // as a return value.
            StoreInventory.BuyItem(buyID);
            Debug.Log("[UI_Shop] Request - 4");
        }
        catch (Exception e)
        {
            // Clears the pending state when BuyItem throws, so a later RequestBuy is accepted.
            onRequest = false;
            buyBillingItemAssetID = -1;
            Debug.Log("[UI_Shop] Request Exception : " + e.Message);
        }
    }

    public void OnMarketPurchaseString(string pviItemId, string purchaseToken, System.Collections.Generic.Dictionary<string, string> payload)
    {
        // The item ID and serialized payload are stored before the verify attempt, so they stay
        // saved even if the steps below throw.
        Crypto.SetPrefsString("pviItemId", pviItemId);
        string str_dic = ConvertDictionaryToString(payload);
        Crypto.SetPrefsString("payload", str_dic);
        int buyType = 0;

        try
        {
            Debug.Log("[UI_Shop] OnMarketPurchase - Success!" + buyID);

            // No asset ID came from RequestBuy, so the product ID is read from the receipt's
            // originalJson and matched against the billing items listed for this platform code.
            if (buyBillingItemAssetID == -1)
            {
                List<AssetBillingItem> list = null;
                list = Singleton<AssetManager>.Instance.BillingItem.FindList( platformCode );
                if (list == null || list.Count == 0)
                {
                    Debug.Log("[UI_Shop] OnMarketPurchase - BillingItem.GetLIst null or empty!");
                    return;
                }
                AndroidBillingExtraInfo androidExtraInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<AndroidBillingExtraInfo>(payload["originalJson"]);
                foreach (AssetBillingItem item in list)
                {
                  if (item._ProductID != androidExtraInfo.productId)
                        continue;
                    buyID = item._ProductID;
                    buyBillingItemAssetID = item.ID;
                    buyType = item._rewardType;
                    break;
                }
                if (buyBillingItemAssetID == -1)
                {
                    Debug.Log("[UI_Shop] OnMarketPurchase - not found!");
                }
            }

            // The vendor transaction ID and billing currency are sent empty. The currency code
            // comes from the cached market data and is empty if prices were never loaded.
            string vendorTransactionID = string.Empty;
            string billingCurrency = string.Empty;
            // 구매 시 통화코드 적용하기
            string costFixedWithCode = GetCurrency(buyID);

            // Needs originalJson, orderId, token and signature in the payload; a missing key
            // throws KeyNotFoundException, which is only logged.
            NetUser.ReqBillingAndroidVerify(buyID, payload["originalJson"], payload["orderId"], payload["token"], payload["signature"], buyBillingItemAssetID, vendorTransactionID, billingCurrency, costFixedWithCode);
        }
        catch (Exception e)
        {
            Debug.Log("[UI_Shop] OnMarketPurchase Exception : " + e.Message);
        }
        finally
        {
            // Runs on every exit from the try, including the early return when no billing items
            // are found.
            GameManager.Instance.SetNetworkToggle(false);
            Debug.Log("[UI_Shop] OnMarketPurchase  finally : ");
        }

        // Reached only when the try did not return early; clears the lock and asset ID for the
        // next purchase.
        onRequest = false;
        buyBillingItemAssetID = -1;
    }

    public void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        Debug.Log("Cancel" + buyID);

        onRequest = false;
        buyBillingItemAssetID = -1;

        GameManager.Instance.SetNetworkToggle(false);
    }

    public void OnMarketPurchaseCancelled_OneStore()
    {
    }

    void OnMarketItemsRefreshFinished(List<MarketItem> listData)
    {
        Debug.Log("[UI_Shop] OnMarketItemsRefreshFinished ()!");
        // Ascending by price, so the cheapest product comes first in cashInfo.
        listData.Sort(delegate(MarketItem x, MarketItem y)
        {
            return x.Price.CompareTo(y.Price);
        });
        foreach (MarketItem asset in listData)
        {
            CashInfo info;
            info = new CashInfo();
            info.pID = asset.ProductId;
            // Keeps only digits, dots and commas; for example $1,099.00 becomes 1,099.00.
            info.Cost = System.Text.RegularExpressions.Regex.Replace(asset.MarketPriceAndCurrency, "[^0-9.,]", "");
            info.CurrencyCode = asset.MarketCurrencyCode;
            // Entries are appended, so without ClearCashInfo a repeated refresh adds duplicates,
            // and lookups return the first match.
            ShopManager.Instance.AddCashInfo(info);
        }

        // From here on, GetCost and GetCurrency can find prices.
        ShopManager.Instance.SetMarketDataComplete(1);
    }

    public void OnSoomlaStoreInitialized()
    {
        // Starts the billing service only after the store reports it is initialized.
        SoomlaStore.StartIabServiceInBg();
    }

    public void OnUnexpectedStoreError(int inCode)
    {
        Debug.Log("[UI_Shop] OnUnexpectedStoreError ()!" + inCode);

        onRequest = false;
        buyBillingItemAssetID = -1;

        GameManager.Instance.SetNetworkToggle(false);
    }

    public string GetCurrencyIcon()
    {
        return currencyIconName;
    }

    public string GetCurrency(string _productID)
    {
        // Linear search by product ID. Returns the first match's currency code, or an empty string
        // when the market data has not arrived or lacks the product.
        int iCashInfoCount = Instance.GetCashInfoCount();
        for (int idx = 0; idx < iCashInfoCount; idx++)
        {
            if (Instance.GetCashInfo(idx).pID == _productID)
            {
                return Instance.GetCashInfo(idx).CurrencyCode;
            }
        }

        return string.Empty;
    }

    public String GetCostFix(AssetBillingItem _billingItem)
    {
        // n0 adds group separators and drops decimals; for example, cost 1200 with factor 1 gives
        // 1,200 under a comma-grouping culture.
        return (_billingItem._cost * GetCostFactor()).ToString("n0");
    }

    public String GetCost(string _productID)
    {
        int iCashInfoCount = Instance.GetCashInfoCount();
		
        // Same lookup as GetCurrency, but returns the digits-only price string.
        for (int idx = 0; idx < iCashInfoCount; idx++)
        {
            if (Instance.GetCashInfo(idx).pID == _productID)
            {
                return Instance.GetCashInfo(idx).Cost;
            }
        }
		
        return string.Empty;
    }
    public void ZplayIapBillingReward( String inResult )
    {
        StartCoroutine(AlvaraIapBillingReward_Delay(inResult));
    }
    IEnumerator  AlvaraIapBillingReward_Delay(string inResult)
    {
        // Each run shows the network indicator for one second, then hides it and sends one verify
        // request. Once payCallCount reaches 10, it hides the indicator at once and sends nothing.
        int finishCount = 10;
        GameManager.Instance.SetNetworkToggle(true);
        if (payCallCount < finishCount)
        {
            yield return new WaitForSeconds(1);
            GameManager.Instance.SetNetworkToggle(false);
            payCallCount++;
            NetUser.ReqBillingZpayVerify(2, inResult, GetNationCode());
        }
        else
        {
            GameManager.Instance.SetNetworkToggle(false);
        }
    }
    public void SetPayCallCount(short _count)
    {
        payCallCount = _count;
    }

    public void ClearGachaResultItem()
    {
        //초기화
        item_gacha.Clear();
    }

    public void AddGachaResultItem(long _assetCode)
    {
        // Codes are narrowed to int; a long outside the int range wraps, since the default context
        // is unchecked.
        item_gacha.Add((int)_assetCode);
    }
}
