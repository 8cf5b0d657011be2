/*
 * Shows a login-reward calendar split into weeks of seven slots, and claims the current day's
 * reward once. Awake builds six cloned slots plus one special seventh slot. It also enables one
 * tab per full week of the reward table, up to four. OnStartUI reads the claimed-day counter
 * (guild param 16) and the claimed-today flag (param 15), then selects that day's week tab. When
 * online and unclaimed, it also highlights today's slot and, after a short delay, sends a reward
 * packet. The packet callback sets the flag, advances the counter, saves, redraws and shows the
 * item popup.
 */
using System.Collections;
using System.Collections.Generic;
using DordeRex;
using PrinoNia;
using PacketModel;
using TalvoLio;
using GameAsset;
using UnityEngine;

public class UI_Present2 : MonoBehaviour
{
    public GameObject bt_item;

    Transform tabs;
    /// <summary>
    /// Zero-based week being shown; slot i of the calendar displays reward i + tabIndex * 7.
    /// </summary>
    int tabIndex;
    /// <summary>
    /// Number of days already claimed; every reward index below it is drawn as completed.
    /// </summary>
    int day;
    List<Transform> ltPresentItem = new List<Transform>();
    /// <summary>
    /// Highlight sprite that OnStartUI moves onto today's slot background and EfOn fades out.
    /// </summary>
    Transform ef;
    ItemPopupData pNewPopup;

    void Awake()
    {
        Transform set_item = transform.GetChild(0);
        var go_items = set_item.gameObject;

        // Six cloned slots cover days one to six of a week; the seventh slot is the existing
        // second child, moved under the same parent below.
        for (int i = 0; i < 6; i++)
        {
            var obj = NGUITools.AddChild(go_items, bt_item);
            var objTran = obj.transform;
            objTran.localPosition = GameManager.Instance.SetIconArrayPosY(6, i, -90);
            ltPresentItem.Add(objTran);
        }

        tabs = transform.Find("tabs");
        // Only whole weeks get a tab: a 28-entry table gives 4 and a 20-entry table gives 2, and
        // the rest of the four tabs are hidden.
        int weekCount = Singleton<AssetManager>.Instance.LoginReward.GetCount() / 7;
        
        for (int i = 0; i < 4; i++)
        {
            if( i < weekCount )
            {
                tabs.GetChild(i).Find("bg/txt_title").GetComponent<UILabel>().text = string.Format(Localization.Get("weekCount"), (i + 1));
            }
            else
            {
                tabs.GetChild(i).gameObject.SetActive(false);
            }
        }

        // Reparenting puts this child after the six clones, so ShowUI reaches it as GetChild(6),
        // the large end-of-week slot.
        transform.GetChild(1).parent = transform.GetChild(0);
        ltPresentItem.Add(transform.GetChild(1));
        ef = transform.Find("ef");
    }

    /// <summary>
    /// Redraws the seven slots of the selected week from the login reward table and marks each one
    /// as claimed or pending against day.
    /// </summary>
    void ShowUI()
    {
        Transform set_item = transform.GetChild(0);
        for (int i = 0; i < 7; i++)
        {
            // Example: tabIndex 2 and i 3 give reward index 17, which is labelled as day 4 of that
            // week.
            int index = (i + tabIndex * 7);
            var assetReward = Singleton<AssetManager>.Instance.LoginReward[index];

            string iconName = Singleton<RewardManager>.Instance.GetIconName(assetReward._rewardType, assetReward._rewardCode);
            string name = Singleton<RewardManager>.Instance.GetName(assetReward._rewardType, assetReward._rewardCode);
            string count = assetReward._rewardValue.ToString();
            int grade = Singleton<RewardManager>.Instance.GetGrade(assetReward._rewardType, assetReward._rewardCode);

            var tran = set_item.GetChild(i);
            var txt_complete = tran.GetChild(1);
            tran.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = iconName;
            tran.GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "star_circle_" + grade.ToString();
            tran.GetChild(0).GetComponent<UILabel>().text = count.ToString();

            // The end-of-week slot shows the reward name through its subtitle labels, not through
            // the pending text's child.
            if (i == 6)
            {
                var txt_subTitle = tran.Find("txt_subTitle");
                txt_subTitle.GetComponent<UILabel>().text = name;
                txt_subTitle.GetChild(0).GetComponent<UILabel>().text = name;
                txt_subTitle.GetChild(1).GetComponent<UILabel>().text = name;
            }

            // Claimed days show the object named txt_complete and hide the second child; these are
            // separate objects, toggled opposite each other. Regular slots turn orange, and slot 6
            // keeps its background colour.
            if (index < day)
            {
                tran.Find("txt_complete").gameObject.SetActive(true);
                txt_complete.gameObject.SetActive(false);
                if (i != 6)
                {
                    tran.Find("bg").GetComponent<UISprite>().color = new Color(1f, 0.6f, 0f);
                }
            }
            else
            {
                tran.Find("txt_complete").gameObject.SetActive(false);
                txt_complete.gameObject.SetActive(true);
                
                string day = string.Format(Localization.Get("daily check reward"), ((index % 7) + 1));
                txt_complete.GetComponent<UILabel>().text = day;

                if (i != 6)
                {
                    tran.Find("bg").GetComponent<UISprite>().color = Color.white;
                    txt_complete.GetChild(0).GetComponent<UILabel>().text = name;
                }
            }
        }
    }

    /// <summary>
    /// Tab button handler: the pressed button's ButtonHelper index becomes the week to show.
    /// </summary>
    public void SetTabs()
    {
        tabIndex = UIButton.current.GetComponent<ButtonHelper>().index;
        RefreshTabUI();
    }

    /// <summary>
    /// Raises, enlarges and draws the selected tab's sprite above the others, then redraws the
    /// slots for that week.
    /// </summary>
    void RefreshTabUI()
    {
        for (int i = 0; i < tabs.childCount; i++)
        {
            var tr = tabs.GetChild(i);
            var sprite = tr.GetChild(0).GetComponent<UISprite>();
            if (tabIndex == i)
            {
                sprite.transform.localPosition = Vector3.up * 18;
                sprite.height = 48;
                sprite.spriteName = "bg_tab2";
                sprite.depth = 4;
            }
            else
            {
                sprite.transform.localPosition = Vector3.up * 14;
                sprite.height = 40;
                sprite.spriteName = "bg_tab3";
                sprite.depth = 1;
            }
        }
        ShowUI();
    }

    void OnStartUI()
    {
        // The claimed-day count is clamped to the table size, so at most every slot is marked
        // claimed.
        day = Singleton<GuildManager>.Instance.GetParam(16);
        day = Mathf.Clamp(day, 0, Singleton<AssetManager>.Instance.LoginReward.GetCount());

        // The second clamp, to count - 1, keeps the tab in range: with 28 rewards and day 28, d is
        // 27 and the tab is 3; with day 10 the tab is 1.
        int d = Mathf.Clamp(day, 0, Singleton<AssetManager>.Instance.LoginReward.GetCount() - 1);
        tabIndex = d / 7;
        RefreshTabUI();

        // Offline play only shows the calendar; the claim and the highlight need the network.
        if( false == Singleton<NetManager>.Instance.IsNetworkPlay() )
            return;

        // Param 15 is zero while today's reward is unclaimed; the callback sets it to 1.
        if (Singleton<GuildManager>.Instance.GetParam(15) == 0 )
        {
            StartCoroutine(GetPresent());

            {
                int day = Singleton<GuildManager>.Instance.GetParam(16);
                ef.gameObject.SetActive(true);
                var set_item = transform.GetChild(0);
                // day % 7 picks today's slot inside the tab chosen above; for example, day 10
                // highlights slot 3 of tab 1.
                var tr = set_item.GetChild(day % 7).Find("bg");
                ef.parent = tr;
                // The effect is resized to the slot background's height and centred on it before
                // fading.
                ef.GetComponent<UISprite>().height = tr.GetComponent<UISprite>().height;
                ef.localPosition = Vector3.zero;
                StartCoroutine(EfOn());
            }
        }
    }

    /// <summary>
    /// Fades the highlight from full alpha at two units per second, so it lasts about half a
    /// second, then hides it.
    /// </summary>
    IEnumerator EfOn()
    {
        if (ef == null)
            yield break;

        float alpha = 1.0f;
        UISprite spr = ef.GetComponent<UISprite>();
        while (alpha > 0f)
        {
            spr.alpha = alpha;
            alpha -= Time.deltaTime * 2.0f;
            yield return null;
        }
        ef.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closing hands control back to the shop view of the house UI, found through the ui tag.
    /// </summary>
    void OnCloseUI()
    {
        GameObject.FindWithTag("ui").GetComponent<UI_House>().ShowShop();
    }
    
    

    /// <summary>
    /// Waits 0.6 seconds, overlapping the highlight fade, before requesting the claim.
    /// </summary>
    IEnumerator GetPresent()
    {
        yield return new WaitForSeconds(0.6f);

        SetTodayRewardReceive();
    }

    bool SetTodayRewardReceive()
    {
        // Re-checking the flag stops a second claim if it was set between OnStartUI and this
        // delayed call.
        if (Singleton<GuildManager>.Instance.GetParam(15) != 0)
            return false;

        int day = Singleton<GuildManager>.Instance.GetParam(16);
        // Looks up the reward for the current counter value; false is returned when the table has
        // no entry for it.
        var assetReward = Singleton<AssetManager>.Instance.LoginReward.FindIndex(day);
        if (assetReward == null )
        {
            return false;
        }
        else
        {
            CUserRewardPacket packet = new CUserRewardPacket();
            packet.reqType = 59;

            int _rewardType = assetReward._rewardType;
            int _rewardCode = assetReward._rewardCode;
            int _rewardValue = assetReward._rewardValue;

            // The popup holds the same reward as the packet but is only shown from the callback.
            pNewPopup = new ItemPopupData();
            pNewPopup.SetAutoDestroy(true);
            pNewPopup.SetPosY(0);

            packet.AddReward(_rewardType, _rewardCode, _rewardValue, 0, string.Empty);
            pNewPopup.AddItem(_rewardType, _rewardCode, _rewardValue.ToString());

            // Returns whatever RewardManager.Create reports; SetTodayRewardReceive_CB is handed to
            // it as the completion callback.
            return Singleton<RewardManager>.Instance.Create(packet, SetTodayRewardReceive_CB);
        }
    }

    /// <summary>
    /// Marks today as claimed and advances the counter, then saves before redrawing so later reads
    /// see the new values.
    /// </summary>
    void SetTodayRewardReceive_CB()
    {
        int day = Singleton<GuildManager>.Instance.GetParam(16);

        Singleton<GuildManager>.Instance.SetParam(15, 1);
        Singleton<GuildManager>.Instance.SetParam(16, (day + 1));

        // After the 28th claim, or the last reward in a shorter table, the counter wraps to 0 and the
        // calendar starts again from week one.
        if( (day + 1) >= 28 || (day + 1) >= Singleton<AssetManager>.Instance.LoginReward.GetCount())
        {
            Singleton<GuildManager>.Instance.SetParam(16, 0);
        }

        Singleton<GuildManager>.Instance.SaveGameData();

        // The field is reloaded from the saved param so a wrap to 0 shows up; the selected tab is
        // left unchanged.
        this.day = Singleton<GuildManager>.Instance.GetParam(16);
        ShowUI();

        ItemPopupManager.Instance.NewItemPopup(pNewPopup);
    }

    IEnumerator Finish()
    {
        yield return new WaitForSeconds(1.5f);
        Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Present);
    }
    
}
