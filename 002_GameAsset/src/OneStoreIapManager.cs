/*
 * Bridges in-app purchases between Unity and a native Android RequestAdapter object. Start renames
 * this GameObject, keeps it across scenes, and builds the adapter from the current activity,
 * passing it this object's name. CallPaymentRequest records the product id in static state and
 * asks the adapter to pay. The adapter's string replies come back through PaymentResponse,
 * PaymentError and CommandComplete. PaymentResponse maps the stored product id to a billing item
 * id and sends the transaction id and receipt for server verification.
 */
using UnityEngine;
using Newtonsoft.Json;

public class OneStoreIapManager : MonoBehaviour 
{
    /// <summary>
    /// Passed to the adapter constructor as its last argument.
    /// </summary>
    private bool DEBUG_MODE = false;

    private string strLabelQuery = "";

    //------------------------------------------------
    // Unity에서는 Bridge 생성한다.
    static private AndroidJavaObject unityPlayerClass;
    static private AndroidJavaObject currentActivity;
    static private AndroidJavaObject onestoreIapManager;
    static private string appId = "YOUR_ONESTORE_APP_ID";
    /// <summary>
    /// Set by CallPaymentRequest and read by PaymentResponse. Because it is a single static value,
    /// only the most recent request is remembered.
    /// </summary>
    static private string buyItemId = ""; // 페이먼츠 결제 시 파라미터 필요.

    void Start() 
    {
        Debug.Log("[OneStoreIapManager] Start");

        // Do not change this name
        gameObject.name = "OneStoreIapManager";

        // If you uses two or more scene for purchase,  
        // you can make one OneStoreIapManager.cs in Example 
        DontDestroyOnLoad(gameObject);

        // Please initialize OneStore IAP client like 'RequestAdapter' class on AOS.
        AndroidJNI.AttachCurrentThread();
        // The adapter is created only when a current activity exists. Otherwise onestoreIapManager
        // stays null and CallPaymentRequest does nothing.
        unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        if (null != currentActivity)
        {
            // Call the constructor to initialize IAP client (original RequestAdapter class of OneStore Sample)
            onestoreIapManager = new AndroidJavaObject("com.onestore.iap.unity.RequestAdapter", "OneStoreIapManager", currentActivity, DEBUG_MODE);
        }
    }

    /// <summary>
    /// Disposes whichever of the three static Java handles exist, skipping nulls.
    /// </summary>
    private void Destroy()
    {
        if (null != unityPlayerClass)
        {
            unityPlayerClass.Dispose();
        }

        if (null != currentActivity)
        {
            currentActivity.Dispose();
        }

        if (null != onestoreIapManager)
        {
            onestoreIapManager.Dispose();
        }
    }

    //------------------------------------------------
    // Unity<->Android 공통에서 사용


    // 결제, 검증 완료 콜백 - onestore_unity_player.aar,IapUnityAdapter.java 에서 호출
    public void CommandComplete(string strParam)
    {
        // The reply is kept in strLabelQuery, which is only logged here.
        strLabelQuery = "Result of command request = " + strParam;

        Debug.Log("[OneStoreIapManager] CommandComplete:" + strLabelQuery);
    }


    public void PaymentResponse(string response)
    {
        Debug.Log("--------------------------------------------------------");
        Debug.Log("[UNITY] PaymentResponse >>> " + response);
        Debug.Log("--------------------------------------------------------");

        // The JSON reply is parsed with Json.NET into IapResponse.Response. Its result supplies
        // the txid and receipt used below.
        IapResponse.Response paymentResponse = JsonConvert.DeserializeObject<IapResponse.Response>(response);
        Debug.Log(">>> " + paymentResponse.ToString());
        Debug.Log("--------------------------------------------------------");



        // 서버에서 원스토어 서버에 결제 요청, 성공시 결제요청 처리 완료
        try
        {
            if (paymentResponse != null)
            {
                // Looks up the billing items stored under the key onestore_android. A missing or
                // empty list ends the callback without any verification request.
                System.Collections.Generic.List<GameAsset.AssetBillingItem> list = DordeRex.Singleton<GameAsset.AssetManager>.Instance.BillingItem.FindList("onestore_android");
                if (list == null || 0 == list.Count)
                {
                    Debug.Log("[OneStoreIapManager] PurchaseComplete - BillingItem.GetLIst null or empty!");
                    return;
                }

                // A linear search for the item whose _ProductID equals buyItemId. If nothing
                // matches, iPid stays -1; this is logged, but the request below is still sent with
                // -1.
                int iPid = -1;
                foreach (GameAsset.AssetBillingItem obj in list)
                {
                    if (obj._ProductID != buyItemId)
                        continue;

                    iPid = obj.ID;
                    break;
                }

                if ( iPid == -1 )
                {
                    Debug.Log("[OneStoreIapManager] PurchaseComplete - not found!");
                }

                // The barcode id is always sent as an empty string.
                string strBarcodeId = string.Empty;

                // Sends the product id, transaction id, receipt and matched item id for
                // server-side verification.
                PrinoNia.NetUser.ReqBillingOneStoreVerify(buyItemId, paymentResponse.result.txid, paymentResponse.result.receipt, iPid, strBarcodeId);
            }
        }
        catch (System.Exception e)
        {
            // Any exception during the lookup or the request is logged together with the raw reply
            // and then swallowed.
            Debug.Log("[OneStoreIapManager] PurchaseComplete message:" + response);
        }
    }

    public void PaymentError(string message)
    {
        Debug.Log("--------------------------------------------------------");
        Debug.Log("[UNITY] PaymentError >>> " + message);
        Debug.Log("--------------------------------------------------------");
        // Error replies are parsed into IapError.Error and only logged. buyItemId keeps its value.
        IapError.Error paymentError = JsonConvert.DeserializeObject<IapError.Error>(message);
        Debug.Log(">>> " + paymentError.ToString());
        Debug.Log("--------------------------------------------------------");
    }

    //------------------------------------------------
    //  Unity에서 호출
    public static void CallPaymentRequest(string pid, string pname = "", string tid = "", string bpInfo = "")
    {
        // Unity를 통해 AOS 네이티브 가져와서 결제 처리
        if (null != onestoreIapManager)
        {
            // The id is stored before the native call so the later PaymentResponse can match it.
            // When the adapter is null, both the id update and the call are skipped.
            buyItemId = pid;
            // OneStoreIapManager 을 파라메터로 보내서 requestPayment() 에서 사용한다. 다 처리되면 콜백한다.
            onestoreIapManager.Call("requestPayment", appId, pid, pname, tid, bpInfo);
        }
    }
}
