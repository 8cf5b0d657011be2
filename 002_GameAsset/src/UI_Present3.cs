/*
 * Runs a relay of timed rewards: each table entry becomes claimable once its wait, in minutes, has
 * passed since the previous claim. A purchase can collect all remaining entries at once. Awake
 * builds one button per entry in a grid, and Start waits for store data to price the purchase
 * button. OnStartUI loads the reward multiplier and reset schedule from server settings and sends
 * a guild update. ShowUI takes the current index and last claim time and paints each slot as
 * claimed, current or upcoming. Update then counts down once a second and claims the current entry
 * when its time is reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DordeRex;
using PrinoNia;
using PacketModel;
using TalvoLio;
using GameAsset;
using UnityEngine;

public class UI_Present3 : MonoBehaviour
{
    public UILabel txt_time;
    public GameObject bt_present;
    Transform items;
    public Transform ef_next;

    /// <summary>
    /// Relay position being waited on; -1 stops Update and GetItem. A value at or past the table
    /// count means every entry is claimed.
    /// </summary>
    int curIndex = -1;
    int initWeek;
    int initTime;
    /// <summary>
    /// Server time of the last claim in milliseconds, measured against GetServerTimeTick in GetItem
    /// and Update.
    /// </summary>
    long lastRewardTime;
    /// <summary>
    /// Last wall-clock time the countdown was refreshed; only its seconds field is compared.
    /// </summary>
    DateTime saveDateTime;
    AssetBillingItem billingItem;
    /// <summary>
    /// Multiplier applied to displayed and popup reward values, taken from the server's percentage
    /// setting.
    /// </summary>
    float rewardRate = 1.0f;
    
    /// <summary>
    /// Entry being claimed by GetItem, read back by GetItem_CB for its popup.
    /// </summary>
    AssetRelayReward curReward = null;

	void Awake()
    {
        int count = Singleton<AssetManager>.Instance.RelayItem.GetCount();

        Debug.Log(count);

        items = transform.GetChild(0);

        // Adds one button per relay entry; the next loop addresses them as items.GetChild(i), so
        // the container must start empty.
        for (int i = 0; i < count; i++)
        {
            NGUITools.AddChild(items.gameObject, bt_present);
        }

        for (int i = 0; i < count; i++)
        {
            var tran = items.GetChild(i);
            tran.localPosition = GameManager.Instance.SetIconArrayPosXY(25, 5, i, 140, 140);
            tran.GetComponent<ButtonHelper>().index = i;
            // Each button carries its own index so OnButtonClick can find its entry.
            EventDelegate.Add(tran.GetComponent<UIButton>().onClick, this.OnButtonClick);
        }
    }
	
    void Start()
    {
        StartCoroutine(SetButtonDirectBuy());
    }

    IEnumerator SetButtonDirectBuy()
    {
        // IsMarketDataComplete returns 0 while store data is pending. A positive value then
        // selects live prices, and any other non-zero value selects the fixed fallback.
        while( ShopManager.Instance.IsMarketDataComplete() == 0 )
            yield return null;

        billingItem = Singleton<AssetManager>.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), 3000001);

        {
            Transform set_cost = transform.Find("set_present/bt_buyNow/txt_price2");
            Transform icon_currency = set_cost.Find("icon_currency");
            Transform txt_currency = set_cost.Find("txt_currency");

            if( ShopManager.Instance.IsMarketDataComplete() > 0 )
            {
                string currency = ShopManager.Instance.GetCurrency(billingItem._ProductID);
                string cost = ShopManager.Instance.GetCost(billingItem._ProductID);

                Debug.Log(currency);

                set_cost.GetComponent<UILabel>().text = cost;
                icon_currency.GetComponent<UISprite>().spriteName = string.Empty;
                txt_currency.GetComponent<UILabel>().text = Localization.Get(currency);
            }
            else
            {
                // Fallback pricing: the fixed cost from the billing item, the platform currency
                // icon, and no currency text.
                set_cost.GetComponent<UILabel>().text = ShopManager.Instance.GetCostFix(billingItem);
                icon_currency.GetComponent<UISprite>().spriteName = ShopManager.Instance.GetCurrencyIcon();
                txt_currency.GetComponent<UILabel>().text = string.Empty;
            }
        }

        {
            Transform set_rewardValue = transform.Find("set_present/bt_buyNow/txt_point");
            // Shows the VIP points the purchase grants, prefixed with a plus sign.
            set_rewardValue.GetComponent<UILabel>().text = "+" + billingItem._vipPoint.ToString();
        }
    }

    void OnButtonClick()
    {
        int index = UIButton.current.GetComponent<ButtonHelper>().index;
        AssetRelayReward assetRelay = Singleton<AssetManager>.Instance.RelayItem[index];

        Transform txt_title = transform.Find("infobox/txt_title");
        // The value is scaled and truncated to an int, so 15 at rate 1.5 reads x 22.
        txt_title.GetComponent<UILabel>().text = Singleton<RewardManager>.Instance.GetName(assetRelay._rewardType, assetRelay._rewardCode) + " (x " + (int)(assetRelay._rewardValue * rewardRate) + ")";
    }

    void OnStartUI()
    {
        int iRate = Singleton<ServerAsset>.Instance.GetInt("RelayRewardRate", "100");
        // Converts a percentage to a multiplier: a setting of 150 gives 1.5, and the default 100
        // gives 1.
        rewardRate = iRate / 100f;
        // ShowUI casts initWeek to DayOfWeek, where 0 is Sunday, so the default 1 is Monday;
        // initTime is displayed as given.
        initWeek = Singleton<ServerAsset>.Instance.GetInt("RelayInitWeek", "1");
        initTime = Singleton<ServerAsset>.Instance.GetInt("RelayInitTime", "5");
        NetGuild.Send_UpdateGuild(3, 0, 0, string.Empty);

        transform.Find("infobox/txt_title").GetComponent<UILabel>().text = Localization.Get("relay reward guide");
    }

    public void ShowUI(int _index, long _time)
    {
        curIndex = _index;
        lastRewardTime = _time;

        bool checkEnd = false;

        int count = Singleton<AssetManager>.Instance.RelayItem.GetCount();

        string week = string.Format(Localization.Get("relay limit"), Localization.Get( ((DayOfWeek)initWeek).ToString() ), initTime);
        transform.Find("txt_resetTime").GetComponent<UILabel>().text = week;

        // An index at or past the table end means every entry is claimed, so the completed panel
        // replaces the purchase panel.
        if (curIndex >= count)
        {
            transform.Find("set_present").gameObject.SetActive( false );
            transform.Find("set_present_completed").gameObject.SetActive(true); 
        }
        else
        {
            transform.Find("set_present").gameObject.SetActive(true);
            transform.Find("set_present_completed").gameObject.SetActive(false);
        }

        for (int i = 0; i < items.childCount; i++)
        {
            var tran = items.GetChild(i);
            AssetRelayReward assetRelay = Singleton<AssetManager>.Instance.RelayItem[i];
            tran.GetChild(0).GetComponent<UISprite>().spriteName = Singleton<RewardManager>.Instance.GetIconName_Big(assetRelay._rewardType, assetRelay._rewardCode);
            tran.GetChild(1).GetComponent<UISprite>().spriteName = "star_circle_" + Singleton<RewardManager>.Instance.GetGrade(assetRelay._rewardType, assetRelay._rewardCode);
            // The scaled value is shown as computed, so 15 at rate 1.5 reads x 22.5.
            tran.GetChild(2).GetComponent<UILabel>().text = "x " + (assetRelay._rewardValue * rewardRate);
            tran.GetChild(3).GetComponent<UILabel>().text = (i+1).ToString();

            // On the current slot, the ef_next marker moves onto it and child 4, which only
            // claimed slots show, is hidden.
            if (i == _index)
            {
                checkEnd = true;
                ef_next.gameObject.SetActive(true);
                ef_next.position = tran.position;
                tran.GetChild(4).gameObject.SetActive(false);
                tran.GetChild(5).GetComponent<UISprite>().color = new Color(0.2f, 0.4f, 0.6f, 1.0f);
            }
            else if (i > _index)
            {
                tran.GetChild(4).gameObject.SetActive(false);
                tran.GetChild(5).GetComponent<UISprite>().color = new Color(0.14f, 0.17f, 0.27f, 0.78f);
            }
            else
            {
                tran.GetChild(4).gameObject.SetActive(true);
                tran.GetChild(5).GetComponent<UISprite>().color = new Color(0.46f, 0.28f, 0.2f, 0.78f);
            }

            // ef_next is hidden on each pass until the current slot is reached; when _index lies
            // outside the slots, such as -1 or past the end, it ends hidden.
            if (checkEnd == false)
            {
                ef_next.gameObject.SetActive(false);
            }
        }
    }

    void OnCloseUI()
    {
        GameObject.FindWithTag("ui").GetComponent<UI_House>().RelayEventCheck_CB(curIndex, lastRewardTime);
    }
    
    public void DirectBuy()
    {
        int count = Singleton<AssetManager>.Instance.RelayItem.GetCount();

        // Does nothing once every entry is claimed, or before the store coroutine has found the
        // billing item.
        if (curIndex >= count)
            return;

        if (billingItem != null)
        {
            ShopManager.Instance.RequestBuy(billingItem);
        }
    }

    public void DirectBuy_CB()
    {
        ItemPopupData popData = new ItemPopupData();
        popData.SetEvent(0);
        popData.SetAutoDestroy(true);

        int count = Singleton<AssetManager>.Instance.RelayItem.GetCount();
        // Every entry from curIndex to the end goes into one popup, scaled and truncated, and its
        // slot is repainted as claimed; with curIndex -1 this covers all entries.
        for (int i = 0; i < count; i++)
        {
            if (i >= this.curIndex)
            {
                AssetRelayReward assetRelay = Singleton<AssetManager>.Instance.RelayItem[i];
                popData.AddItem(assetRelay._rewardType, assetRelay._rewardCode, ((int)(assetRelay._rewardValue * rewardRate)).ToString());

                var tran = items.GetChild(i);
                tran.GetChild(4).gameObject.SetActive(true);
                tran.GetChild(5).GetComponent<UISprite>().color = new Color(0.46f, 0.28f, 0.2f, 0.78f);
            }
        }

        ItemPopupManager.Instance.NewItemPopup(popData);
        
        
        // Sends the same guild update request as OnStartUI again after the purchase.
        NetGuild.Send_UpdateGuild(3, 0, 0, string.Empty);
    }

    void GetItem()
    {
        if (curIndex < 0)
            return;

        curReward = Singleton<AssetManager>.Instance.RelayItem[curIndex];

        long lastTime = lastRewardTime;
        long checkTime = Singleton<UserManager>.Instance.GetServerTimeTick();

        // Elapsed server milliseconds must reach the entry's wait in minutes; a _time of 30 needs
        // 1,800,000 ms.
        if (checkTime - lastTime < curReward._time * 60 * 1000)
            return;

        CUserRewardPacket packet = new CUserRewardPacket();

        // GetItem_CB is registered twice: as RewardManager's callback action and as the callback
        // argument to Create.
        Singleton<RewardManager>.Instance.SetCallbackAction(GetItem_CB);
        packet.reqType = 65;
        packet.isSave = true;
        packet.showUI = false;
        Singleton<RewardManager>.Instance.Create(packet, GetItem_CB);
    }

    void GetItem_CB()
    {
        if (curReward == null)
            return;

        ItemPopupData popData = new ItemPopupData();
        popData.SetEvent(0);

        popData.SetAutoDestroy(true);
        popData.SetPosY(100);
        // Scaled and truncated like the other popups, so 15 at rate 1.5 pops up as 22.
        int v = (int)(curReward._rewardValue * rewardRate);
        popData.AddItem(curReward._rewardType, curReward._rewardCode, v.ToString());

        ItemPopupManager.Instance.NewItemPopup(popData);
    }

    void Update()
    {
        if (curIndex < 0 || curIndex >= Singleton<AssetManager>.Instance.RelayItem.GetCount())
            return;

        DateTime r = DateTime.Now;

        // Because only the seconds field is compared, the countdown refreshes once per wall-clock
        // second, not every frame.
        if (r.Second != saveDateTime.Second)
        {
            saveDateTime = r;
            AssetRelayReward assetRelay = Singleton<AssetManager>.Instance.RelayItem[curIndex];

            long checkTime = Singleton<UserManager>.Instance.GetServerTimeTick();
            long overTime = checkTime - lastRewardTime;
            // Remaining seconds: with _time 30 and 1,000,000 ms elapsed, 1800 - 1000 leaves 800
            // seconds to show.
            txt_time.text = DordeRex.HiStdUtil.TimeFormatedPastStringSmall(assetRelay._time * 60 - overTime / 1000);

            // Once the entry is due, the claim is sent and curIndex is set to -1, so Update stops
            // until ShowUI supplies a new index.
            if (assetRelay._time * 60 * 1000 <= overTime)
            {
                GetItem();
                curIndex = -1;
            }
        }
    }

}
