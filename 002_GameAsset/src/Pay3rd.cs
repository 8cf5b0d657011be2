/*
 * Wraps a native Android payment activity for the Thai and Vietnamese servers. Each Pay method and
 * QueryTrans sets processing and calls a Java method on the activity captured in Start. The native
 * side answers through PayResult with JSON. PayResult saves the transaction id and publisher
 * through Crypto prefs, re-queries pending transactions and stops on failure. On success it picks
 * the matching product, works out a payment type and requests server verification. DoubleCheck
 * replays a query for the last saved transaction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class Pay3rd : MonoBehaviour
{
    /// <summary>
    /// The JSON shape PayResult receives. Every field is a string, so cost is compared as text.
    /// </summary>
    public class CPay3rdResult
    {
        public string code;
        public string publisher;
        public string OfflinePaymentCode;
        public string getPropsName;
        public string msg;
        public string cost;
        public string transactionID;
    };

    private string countryCode = "";
    /// <summary>
    /// The Vietnam server gives VN and every other server falls back to TH. The result is also
    /// cached in countryCode.
    /// </summary>
    public string GetCountryCode()
    {
        if (GameManager.Instance.GetServer() == Server.Vietnam)
        {
            countryCode = "VN";
        }
        else
        {
            countryCode = "TH";
        }

        return countryCode;
    }

    private static Pay3rd s_instance = null;
    /// <summary>
    /// A lazy singleton. It reuses a Pay3rd found in the scene, otherwise it creates a GameObject
    /// named Pay3rd and attaches one.
    /// </summary>
    public static Pay3rd Instance
    {
        get
        {
            if (null == s_instance)
            {
                s_instance = FindObjectOfType(typeof(Pay3rd)) as Pay3rd;
                if (null == s_instance)
                {
                    GameObject go = new GameObject("Pay3rd");
                    s_instance = go.AddComponent(typeof(Pay3rd)) as Pay3rd;
                }
            }

            return s_instance;
        }
        
    }

    private void Awake()
    {
        GetCountryCode();
    }

    AndroidJavaObject _activity;
    void Start()
    {
        // AndroidJavaObject 를 가져온다 (어짜피 Activity는 1개니까)
        DontDestroyOnLoad(this);
        Debug.Log("[Pay3rd] Start1");
        // Keeps the current activity in _activity. Every Pay method and QueryTrans calls through
        // it, so Start must have run before any of them.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        Debug.Log("[Pay3rd] Start2");
        _activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("[Pay3rd] Start3");
    }

    /// <summary>
    /// Set when a payment or query is sent. A 201 reply keeps it set while re-querying. A non-200
    /// reply clears it, and so does reaching the end of PayResult.
    /// </summary>
    bool processing = false;
    public bool GetProcessing()
    {
        return processing;
    }

    public void PayResult(string inResult) // 결과 콜백
    {
        

        Debug.Log("[Pay3rd] PayResult inResult: " + inResult);

        Pay3rd.CPay3rdResult result = JsonConvert.DeserializeObject<Pay3rd.CPay3rdResult>(inResult);

        Debug.Log(result.code);
        Debug.Log(result.publisher);
        Debug.Log(result.OfflinePaymentCode);
        Debug.Log(result.getPropsName);
        Debug.Log(result.msg);
        Debug.Log(result.cost);
        Debug.Log(result.transactionID);

        // Saved before the code is checked, so DoubleCheck can later re-query this transaction.
        Crypto.SetPrefsString("bluePay_tid", result.transactionID);
        Crypto.SetPrefsString("bluePay_publisher", result.publisher);

        // Code 201 means the payment is still pending. The transaction is queried again with 6 as
        // inQueryTimes, and a new PayResult is awaited.
        if (result.code == "201") // 처리중
        {
            QueryTrans(result.transactionID, result.publisher, 6);
            return;
        }
        else if (result.code != "200") // 실패
        {
            processing = false;
            return;
        }

        GameAsset.AssetBluepay bluepayAsset = null;
        // If the BluePay shop UI is open, its selected product is the first guess. The loop below
        // replaces it when it finds a match.
        if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.Shop_Bluepay))
        {
            bluepayAsset = DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Shop_Bluepay).GetComponent<UI_BluePay>().GetSelectProduct();
        }

        int count = DordeRex.Singleton<GameAsset.AssetManager>.Instance.BluePay.GetCount();
        string countryCode = GetCountryCode();
        for (int i = 0; i < count; i++)
        {
            // Scans the BluePay assets of this country for one whose cost and platform both match
            // the reply.
            GameAsset.AssetBluepay asset = DordeRex.Singleton<GameAsset.AssetManager>.Instance.BluePay[i];
            if (asset._CountryCode != countryCode)
                continue;

            float fCost = asset._cost;
            int iCost = 0;
            if (countryCode == "TH")
            {
                // Thai costs are compared in satang, so a cost of 29 becomes 2900 and the reply
                // must carry "2900". Other costs are truncated to whole units.
                iCost = (int)(fCost * 100); // 태국은 satang.
            }
            else
            {
                iCost = (int)fCost;
            }

            if ( iCost.ToString() == result.cost && asset._platform == result.publisher)
            {
                bluepayAsset = asset;
                break;
            }
        }

        
        int paymentType = 0;
        // Vietnam always uses type 6. Elsewhere the product's platform picks the type, and a null
        // product falls to the default case, 6.
        if (GetCountryCode() == "VN")
        {
            paymentType = 6;
        }
        else
        {
            switch (bluepayAsset != null ? bluepayAsset._platform : string.Empty)
            {
                case "SMS":
                    {
                        string simOperator = GameManager.Instance.GetSimOperator();
                        // An SMS product with no known SIM operator ends the callback here,
                        // without verification.
                        if (string.IsNullOrEmpty(simOperator))
                            return;
                        simOperator = simOperator.ToLower();
                        // The operator is matched by lowercase substring in the order dtac/total,
                        // ais/advanced, true/move. Matching none leaves paymentType at 0.
                        if (simOperator.Contains("dtac") || simOperator.Contains("total") == true)
                        {
                            paymentType = 3;
                        }
                        else if (simOperator.Contains("ais") || simOperator.Contains("advanced") == true)
                        {
                            paymentType = 2;
                        }
                        else if (simOperator.Contains("true") || simOperator.Contains("move") == true)
                        {
                            paymentType = 1;
                        }
                    }
                    break;
                case "truemoney":
                    paymentType = 4;
                    break;
                case "12call":
                    paymentType = 5;
                    break;
                case "happy":
                    paymentType = 3;
                    break;
                case "line": // LINE 월렛 요청
                    paymentType = 19;
                    break;
                case "bluecoins": // 블루코인
                    paymentType = 32;
                    break;
                default:        // offline
                    paymentType = 6;
                    break;
            }
        }
        if (bluepayAsset != null)
        {
            Debug.Log("selectProduct is Success!! : asset ID = " + bluepayAsset.ID);
            // 상품ID 는 서버마다 다르게. 그 나라 상품ID 보내야 한다. bluepayID == barcodeTable(staticData)
            if (DordeRex.Singleton<TalvoLio.UserManager>.Instance.IsDevelopType()) 
            {
                PrinoNia.NetUser.ReqBillingPay3rdVerify(817, paymentType, result.transactionID, "CN", bluepayAsset.ID);
            }
            else
            {
                PrinoNia.NetUser.ReqBillingPay3rdVerify(817, paymentType, result.transactionID, bluepayAsset._CountryCode, bluepayAsset.ID);
            }
        }
        else
        {
            Debug.Log("selectProduct is Fail!!");
        }
        // Reached after any 200 reply, whether or not a product matched.
        processing = false;
    }

    // 더블 체크
    static Dictionary<string, int> alx;
    public void DoubleCheck()
    {
        string tid = Crypto.GetPrefsString("bluePay_tid", string.Empty);
        string publisher = Crypto.GetPrefsString("bluePay_publisher", string.Empty);
        // Re-queries only when an earlier PayResult saved both a transaction id and a publisher.
        if (!string.IsNullOrEmpty(tid) && !string.IsNullOrEmpty(publisher))
        {
            QueryTrans(tid, publisher, 6);
        }
    }

    public void PayByWallet(string inCustomerId, string inTransactionId, string inCurrency,
                            string inPrice, string inItemName, string inPublisher, string inScheme)
    {
        processing = true;
        // Default scheme "hideabluepay://com.evvafen.roguelife";
        _activity.Call("payByWallet", inCustomerId, inTransactionId, inCurrency, inPrice, inItemName, inPublisher, "hideabluepay://com.evvafen.roguelife");
    }

    public void PayByCashCard(string inCustomerId, string inTransactionId, string inPropsName, string inPublisher)
    {
        processing = true;
        _activity.Call("payByCashcard", inCustomerId, inTransactionId, inPropsName, inPublisher);
    }

    public void PayByOffline(string inCustomerId, string inTransactionId, string inCurrency, string inPrice, string inPropsName, string inPublisher, string inMsisdn)
    {
        processing = true;
        _activity.Call("payByOffline", inTransactionId, inCustomerId, inCurrency, inPrice, inPropsName, inPublisher, inMsisdn);
    }

    public void PayBySMS(string inTransactionId, string inCurrency, string inPrice, int inSmsID, string inPropsName)
    {
        processing = true;
        _activity.Call("payBySMS", inTransactionId, inCurrency, inPrice, inSmsID, inPropsName, true);
    }

    /// <summary>
    /// Also used for pending replies and by DoubleCheck. The answer again arrives through
    /// PayResult.
    /// </summary>
    public void QueryTrans(string inTransactionId, string inPublisher, int inQueryTimes)
    {
        processing = true;
        _activity.Call("queryTrans", inTransactionId, inPublisher, inQueryTimes);
    }
}
