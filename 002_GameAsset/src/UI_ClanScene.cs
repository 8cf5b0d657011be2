/*
 * Runs the clan scene's on-screen interface. Awake looks up the player, sound and camera
 * components and the top-bar labels. Start builds one floating icon and one shortcut button per
 * building, then lays out active shortcut children by recomputing their positions. Panels such as
 * shop, clan, raid or chat are loaded from Resources on first use and registered once with
 * UI_Control; every call then opens them through StartUI. Update checks the clock each frame and,
 * once per second, refreshes hearts and server time and counts idle seconds, switching to the
 * UI-off view through UnuseUIOff when idle too long. Cached gold, cash, coin and diamond values
 * let the Refresh methods animate the change and emit particles only for gains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameAsset;
using TalvoLio;
using PrinoNia;
using DordeRex;
using UnityEngine;

/// <summary>
/// Awake needs objects tagged pack_ui, Player and sound, plus a main camera carrying
/// Camera_Main_Clan. A missing Player or sound object makes the GetComponent call throw, and the
/// scene UI is never set up.
/// </summary>
public class UI_ClanScene : MonoBehaviour
{
    public Transform topBar;
    public Transform shortCut_main_c; // 메인 메뉴(중앙)
    public Transform shortCut_main_c2; // 메인 메뉴(중앙)
    public Transform shortCut_main_r; // 메인 메뉴(우측)
    public Transform shortCut_main_l; // 메인 메뉴(좌측)
    public Transform shortCut_main_l2; // 메인 메뉴(좌측2)
    public Transform shortCut_side; // 사이드 메뉴
    public Transform bg_pattern;
    /// <summary>
    /// The top-bar labels are not serialized; Awake finds them under topBar by child path, so
    /// renaming those children breaks startup.
    /// </summary>
    UILabel txt_gold;
    UILabel txt_cash;
    UILabel txt_coin;
    UILabel txt_bread;
    TextMesh txt_breadTime;
    public Transform set_character_info;
    Transform set_levelGrade;
    Transform set_pop_detail;
    Transform set_gameMode_Explore;
    Transform set_gameMode_Pvp;
    Transform set_quest;
    Transform set_gameMode_Weekly;
    Transform set_gameMode_Defense;
    Transform set_chatting;
    Transform set_book;
    Transform set_clan;
    Transform set_clanWar;
    Transform set_notice;
    Transform set_changeNick;
    Transform set_LvUpReward;
    Transform set_shop_levelup;
    Transform set_ranking;
    Transform set_gachaShop;
    Transform set_shop;
    Transform set_guild;
    Transform set_clanRaid;
    Transform set_clanTreasure;
    Transform set_leagueGuide4;
    Transform set_teamSet;
    public Transform ui_nameCard;
    public Transform txt_speech;
    public GameObject set_areaMenu;
    public Transform buildShortCuts;
    public GameObject set_buildIcon;
    public GameObject txt_msg;
    public Transform goldEmitter;
    /// <summary>
    /// Starts at 1 and is overwritten by RefreshGuildLevel. ShowGuildLevelUp reads the reward table
    /// at guildLv - 1, and the chat openers refuse to open below level 5.
    /// </summary>
    private int guildLv = 1;
    /// <summary>
    /// Last values written to the labels. The Refresh methods animate from these values to the
    /// manager's current values, and emit particles for the difference only when it grows.
    /// </summary>
    int gold = 0, cash = 0, coin = 0, diamond = 0;
    Cha_Control_Clan script_cha;
    Camera_Main_Clan script_cam;
    Sound_manager script_sound;
    public GameObject icon_buildLV_product;
    public GameObject icon_buildLV_npc;
    public GameObject icon_unlock;
    /// <summary>
    /// Holds the floating build icons. SetBuildIcon fills the slot for each index it is given, and
    /// Start passes 0 to 4.
    /// </summary>
    GameObject[] c_icon_buildLV = new GameObject[17];
    /// <summary>
    /// Seconds left for the mini chat box. ShowChat resets it to 5 on every message, and any
    /// ShowChat loop still running reads the same value.
    /// </summary>
    float duration_chat = 3f;
    public GameObject uiRoot;
    /// <summary>
    /// True means the idle UI-off view. It starts true, so ShowMsg waits and unforced speech is
    /// refused until UnuseUIOff(false) runs.
    /// </summary>
    bool uiOff = true;
    public GameObject txt_nickName;
    bool supportsImageEffects;
    public GameObject icon_buildShortCut;
    public GameObject chat_mini;
    /// <summary>
    /// Tracks whether the side menu is slid open; SideMenuOn flips it and ResetSideMenu uses it to
    /// close.
    /// </summary>
    bool sideMenuOn = false;
    public TweenAlpha bg_black;
    public Transform bt_close;
    Transform set_guildLvUp;
    /// <summary>
    /// Countdown shared by ShowMsg calls. A new message reassigns it, so the loop already showing
    /// txt_msg keeps the box up for the new duration.
    /// </summary>
    private float delay_msg = 0;
    /// <summary>
    /// Idle seconds counted by UpdateTimeProcess while no panel is open. UnuseUIOff and
    /// WakeSleepMode reset it to 0.
    /// </summary>
    int timeCount = 0;
    /// <summary>
    /// Set only when the idle timeout switched the UI off. WakeSleepMode restores the UI only in
    /// that case, not when UI-off was requested some other way.
    /// </summary>
    bool sleepMode = false;
    public Transform set_diamond;
    public Transform set_clover;
    public Transform cam_extra;
    /// <summary>
    /// Countdown shared by DisplaySpeechOff calls, so that at most one loop hides the speech label.
    /// </summary>
    float speechDelay = 0;
    /// <summary>
    /// Transform saved by ShowNPC before it moves the NPC into view; it is put back when ShowNPC is
    /// called with false.
    /// </summary>
    Vector3 npcOriginPos = Vector3.zero;
    Quaternion npcOriginRot = Quaternion.identity;
    /// <summary>
    /// Colour written back to the NPC renderer when ShowNPC(false) restores it.
    /// </summary>
    Color npcTargetColor = Color.white;
    int areaIndex = (int)HouseArea.Common;
    /// <summary>
    /// Last local time sample, compared in UpdateTimeProcess to detect a change of second.
    /// </summary>
    DateTime saveDateTime;
    public GameObject set_nameCard;
    public GameObject nameCard;
    public Transform serverTime;
    /// <summary>
    /// Compared with the current crystal heart count in Refresh_HeartUI to decide whether to
    /// rewrite the count label; -1 differs from any non-negative count.
    /// </summary>
    int num_bread = -1;
    /// <summary>
    /// Shop tab chosen by the UIOn_Shop_* wrappers; UIOn_Shop applies it every time it opens or
    /// refreshes the shop.
    /// </summary>
    int curShopIndex = 0;

    private void Awake()
    {
        uiRoot = GameObject.FindWithTag("pack_ui");
        GameObject ObjPlayer = GameObject.FindWithTag("Player");
        script_cha = ObjPlayer.GetComponent<Cha_Control_Clan>();
        script_sound = GameObject.FindWithTag("sound").GetComponent<Sound_manager>();
        script_cam = Camera.main.GetComponent<Camera_Main_Clan>();
        txt_gold = topBar.Find("box_gold/num_gold").GetComponent<UILabel>();
        txt_cash = topBar.Find("box_cash/num_cash").GetComponent<UILabel>();
        txt_coin = topBar.Find("box_coin/num_coin").GetComponent<UILabel>();
        txt_bread = topBar.Find("gauge_bread/num_amount").GetComponent<UILabel>();
        txt_breadTime = topBar.Find("gauge_bread/txt_time").GetComponent<TextMesh>();
        // The knight info panel is registered with the same transform as both of its UI_Control
        // targets, using the OnStartUI/OnCloseUI callbacks.
        UI_Control.Instance.RegistUI(eGUISetID.KnightInfo, eTwinUI_Type.Scale, eGUILayer.Main1, set_character_info, set_character_info, "OnStartUI", "OnCloseUI");
        SceneManager.Instance.OnEnterScene(eSceneType.Clan);
        // When image effects are supported, BlurOn enables the camera blur and the black backdrop
        // fades only to 0.5 alpha. Otherwise SetBg_pattern uses a tinted pattern instead.
        if (SystemInfo.supportsImageEffects)
        {
            supportsImageEffects = true;
            bg_black.to = 0.5f;
        }
    }

    private void OnEnable()
    {
        // Refreshes without animation, so the labels jump straight to the current values and the
        // caches are reseeded on every enable.
        RefreshCashUI(false);
        RefreshCoinUI(false);
        RefreshGoldUI(false);
        RefreshDiamond(false);
        RefreshGuildLevel();
        KnightManager.Instance.CheckEnergyTime(false);
        TNetPacket<NetChat>.Instance.CheckConnectProc(ClanManager.Instance.GetID());

        // The shop's event mark shows when the sum of the three server flags is positive. For
        // example, 0 + 1 + 0 = 1 shows it, and missing keys default to 0.
        int temp1 = ServerAsset.Instance.GetInt("BillingItemEventOn", 0);
        int temp2 = ServerAsset.Instance.GetInt("GachaMileageEventOn", 0);
        int temp3 = ServerAsset.Instance.GetInt("BillingBonusCash", 0); // 보너스 캐시 기간
        int temp4 = temp1 + temp2 + temp3;
        shortCut_main_c.GetChild(0).Find("bt_shop/icon_event").gameObject.SetActive(temp4 > 0);
    }

    /// <summary>
    /// Shows the gold and exp hot-time badges from server settings. Each window is half-open in
    /// server hours: with start 18 and end 20, hours 18 and 19 match but 20 does not. The start
    /// hour must be below the end hour for any hour to match.
    /// </summary>
    void ShowHotTime()
    {
        int gold_perc = ServerAsset.Instance.GetInt("HotTime_Gold", 0);
        int gold_StHour = ServerAsset.Instance.GetInt("HotTime_Gold_StHour", 0);
        int gold_EdHour = ServerAsset.Instance.GetInt("HotTime_Gold_EdHour", 0);
        int gold_week = ServerAsset.Instance.GetInt("HotTime_Gold_Week", 0);
        int exp_perc = ServerAsset.Instance.GetInt("HotTime_Exp", 0);
        int exp_StHour = ServerAsset.Instance.GetInt("HotTime_Exp_StHour", 0);
        int exp_EdHour = ServerAsset.Instance.GetInt("HotTime_Exp_EdHour", 0);
        int exp_week = ServerAsset.Instance.GetInt("HotTime_Exp_Week", 0);

        // 시각 조건 확인
        DateTime serverTime = UserManager.Instance.GetServerTime();
        Transform icon_gold = shortCut_main_l2.GetChild(0);
        Transform icon_exp = shortCut_main_l2.GetChild(1);
        bool[] _conds = new bool[2];
        // A badge is shown only when the hour is inside its window and its percentage is positive;
        // the percentage is then formatted into the localized label.
        if (serverTime.Hour >= gold_StHour && serverTime.Hour < gold_EdHour)
        {
            if (gold_perc > 0)
            {
                string msg = string.Format(Localization.Get("Hottime Gold"), gold_perc);
                icon_gold.GetChild(0).GetComponent<UILabel>().text = msg;
                _conds[0] = true;
            }
            else
                _conds[0] = false;
        }
        else
            _conds[0]  = false;
        if (serverTime.Hour >= exp_StHour && serverTime.Hour < exp_EdHour)
        {
            if (exp_perc > 0)
            {
                string msg = string.Format(Localization.Get("Hottime Exp"), exp_perc);
                icon_exp.GetChild(0).GetComponent<UILabel>().text = msg;
                _conds[1] = true;
            }
            else
                _conds[1] = false;
        }
        else
            _conds[1] = false;

        // Only shown badges take a slot, so if the gold badge is hidden the exp badge moves into
        // the first position. Each slot is laid out among 2 with spacing 30, then shifted down
        // 310.
        int _display = 0;
        for (int i = 0; i < 2; i++)
        {
            Transform trans = shortCut_main_l2.GetChild(i);
            Debug.Log(trans.name);
            if (_conds[i])
            {
                trans.gameObject.SetActive(true);
                trans.localPosition = GameManager.Instance.SetIconArrayPosY(2, _display, 30) + Vector3.up * (-310);
                _display++;
            }
            else
                trans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens a server-configured article id; a value of 0 or a missing key opens nothing.
    /// </summary>
    public void GotoCafeEvent_HotTimeGold()
    {
        int url_id = ServerAsset.Instance.GetInt("HotTime_GoldUrl", 0);
        if (url_id > 0)
        {
            GLink.sharedInstance().executeArticle(url_id);
        }
    }
    public void GotoCafeEvent_HotTimeExp()
    {
        int url_id = ServerAsset.Instance.GetInt("HotTime_ExpUrl", 0);
        if (url_id > 0)
        {
            GLink.sharedInstance().executeArticle(url_id);
        }
    }

	/// <summary>
	/// SetInit runs before anything else here. The five build icons must exist before
	/// RefreshBuildShortCut sorts them, and the server-time colon starts blinking right away.
	/// </summary>
	void Start()
    {
        GameManager.Instance.SetInit();

        // 서버시간 표시
        RefreshServerTime();

        // 서버시간 :
        StartCoroutine(TwinkleColon());

        Transform setShortCutMain = shortCut_main_c.GetChild(0);
        int childShortCut = 5;
        // Creates a floating icon and a shortcut button for build indexes 0 to 4; see
        // SetBuildIcon.
        for(int i = 0; i < childShortCut; ++i)
        {
            SetBuildIcon(i);
        }
        RefreshBuildShortCut();

        Time.timeScale = 1;
        ClanManager.Instance.Send_LoadClanUserData();
        RefreshVipLevel();
        StageManager.Instance.SetRepeatMode(false);
        StageManager.Instance.SetDirectClearMode(false);

        // Sort
        int _display = 0;
        // Lays out the active children of the main centre shortcut set with spacing 88, always as
        // if there were 5 slots.
        int _num = 5;
        for(int i = 0; i< setShortCutMain.childCount; i++)
        {
            Transform trans = setShortCutMain.GetChild(i);
            if (trans.gameObject.activeSelf)
            {
                trans.localPosition = GameManager.Instance.SetIconArrayPosX(_num, _display, 88);
                _display++;
            }
        }
    }

    /// <summary>
    /// Orders every shortcut button, active or not, by its ButtonHelper index from largest to
    /// smallest; the comparator compares the second argument to the first. Indexes 10, -5 and 30
    /// give the order 30, 10, -5. Positions are then spread across the list count with spacing 54.
    /// </summary>
    public void RefreshBuildShortCut()
    {
        Transform setIcons = buildShortCuts.GetChild(0);
        List<Transform> listBuild = new List<Transform>();
        for (int i = 0; i < setIcons.childCount; i++)
        {
            Transform trans = setIcons.GetChild(i);
            listBuild.Add(trans);
        }

        listBuild.Sort(delegate (Transform rtObj, Transform ltObj) 
        {
            int _idx = rtObj.GetComponent<ButtonHelper>().index;
            return ltObj.GetComponent<ButtonHelper>().index.CompareTo(_idx);
            });

        int maxCount = listBuild.Count;
        for (int i = 0; i < maxCount; i++)
        {
            listBuild[i].localPosition = GameManager.Instance.SetIconArrayPosX(maxCount, i, 54);
        }
    }

    /// <summary>
    /// Shows the floating icons for build indexes 0 and 1 when their reward counts are positive;
    /// the list must hold at least two entries.
    /// </summary>
    public void Recv_LoadClanUserData(List<int> _buildReward)
    {
        for (int i = 0; i < 2; ++i)
        {
            c_icon_buildLV[i].gameObject.SetActive(_buildReward[i] > 0);
        }
    }

    /// <summary>
    /// Sets the new mark on the side menu only when either count reaches 10. The result is
    /// forwarded to the book panel only if that panel exists and is open.
    /// </summary>
    public void ShowGiftUI_CB(int _normalCount, int _epicCount, List<int> _codes)
    {
        // 10개 이상일 경우에만 EventMark
        if (_normalCount >= 10 || _epicCount >= 10)
        {
            SideShortCutNewMark(true);
        }

        if (set_book != null && UI_Control.Instance.IsOpenUI(eGUISetID.Book))
        {
            set_book.GetComponent<UI_Book>().ShowGiftUI_CB(_normalCount, _epicCount, _codes);
        }
    }

    /// <summary>
    /// Toggles both the glow on the side-menu button and the new icon on the book button.
    /// </summary>
    void SideShortCutNewMark(bool _on)
    {
        shortCut_side.parent.Find("bt_side/ef_glow_blue").gameObject.SetActive(_on);
        shortCut_side.Find("bt_book/icon_new").gameObject.SetActive(_on);
    }

    /// <summary>
    /// Returns quietly if there is no bt_vip child. VIP level 0 hides the button; any other level
    /// shows it with the level number.
    /// </summary>
    public void RefreshVipLevel()
    {
        int _vipLevel = GuildManager.Instance.GetVIPLevel();
        Transform btnVip = shortCut_main_c2.Find("bt_vip");
        if (btnVip == null)
            return;

        if (_vipLevel == 0)
        {
            btnVip.gameObject.SetActive(false);
        }
        else
        {
            btnVip.gameObject.SetActive(true);
            btnVip.GetChild(0).GetComponent<UILabel>().text = _vipLevel.ToString();
        }
    }

    /// <summary>
    /// After hiding the recommend button, the side menu is re-stacked so that no gap is left.
    /// </summary>
    public void HideRecommend()
    {
        shortCut_side.Find("bt_recommend").gameObject.SetActive(false);

        // full. shortcut array.
        ShortCut_SideArray();
    }

    /// <summary>
    /// Stacks active side buttons 80 units apart from the top; the last child is left out of the
    /// loop. The background height is 80 per visible button plus 20, so four visible buttons sit at
    /// y 0, -80, -160 and -240 on a 340-high background.
    /// </summary>
    void ShortCut_SideArray()
    {
        int _childCount = shortCut_side.childCount - 1;
        int _display = 0;
        for (int i=0;i<_childCount;i++)
        {
            Transform trans = shortCut_side.GetChild(i);
            if(trans.gameObject.activeSelf)
            {
                trans.localPosition = Vector3.up * (-80) * _display;
                _display++;
            }
        }

        shortCut_side.Find("bg").GetComponent<UISprite>().height = (_display * 80) + 20;
    }

    public void GotoHome()
    {
        script_cam.SetPosX_Direct(0, false);
    }

    /// <summary>
    /// The clicked shortcut's ButtonHelper index holds the whole-number x of its building's action
    /// point (set in SetBuildIcon). It is passed straight to the camera as the target x.
    /// </summary>
    public void GotoPoint()
    {
        int index = UIButton.current.GetComponent<ButtonHelper>().index;
        script_cam.SetPosX_Direct(index, false);
    }

    /// <summary>
    /// Coroutine; callers must start it with StartCoroutine. Returns at once when there is no chat
    /// box.
    /// </summary>
    public IEnumerator ShowChat(string _txt)
    {
        if (chat_mini == null)
        {
            yield break;
        }

        if (chat_mini.activeInHierarchy)
        {
            duration_chat = 5f;
        }
        else
        {
            duration_chat = 5f;
            chat_mini.SetActive(true);
        }

        chat_mini.transform.GetChild(0).GetComponent<UILabel>().text = _txt;
        while (duration_chat > 0)
        {
            duration_chat -= Time.deltaTime;
            yield return null;
        }
        // Checked again because the chat box can be destroyed during the countdown; Unity's null
        // comparison reports destroyed objects as null.
        if (chat_mini != null)
        {
            chat_mini.SetActive(false);
        }
    }

    public void PlaySound_click()
    {
        script_sound.Click();
    }

    public void PlaySound_open()
    {
        script_sound.OpenUI();
    }

    public void PlaySound_close()
    {
        script_sound.CloseUI();
    }

    /// <summary>
    /// Maps build indexes 0 to 4 to action-point child names under the player's actionPoint; other
    /// indexes fall through and return string.Empty.
    /// </summary>
    string GetBuildPointName(int _buildIndex)
    {
        string pointName = string.Empty;
        switch (_buildIndex)
        {
            case 0: pointName = "a_waiter"; break;
            case 1: pointName = "a_bird"; break;
            case 2: pointName = "a_hall"; break;
            case 3: pointName = "a_board"; break;
            case 4: pointName = "a_treasure"; break;
        }

        return pointName;
    }

    /// <summary>
    /// Maps build indexes 0 to 4 to sprite names. The shortcut button uses the same name with "_2"
    /// appended.
    /// </summary>
    string GetBuildSprName(int _buildIndex)
    {
        string pointName = string.Empty;
        switch (_buildIndex)
        {
            case 0: pointName = "icon_bread2"; break;
            case 1: pointName = "clearCoupon"; break;
            case 2: pointName = "icon_clanRaid"; break;
            case 3: pointName = "icon_checkStamp"; break;
            case 4: pointName = "key_treasure"; break;
        }

        return pointName;
    }

    /// <summary>
    /// Creates two objects for one building: a floating level icon stored in c_icon_buildLV, and a
    /// shortcut button under buildShortCuts. The shortcut's index is the action point's world x
    /// truncated to int, or 0 if no point is found; GotoPoint and RefreshBuildShortCut use it. The
    /// floating icon's index is the build index, which ButtonCallBack_ActionButton switches on.
    /// </summary>
    void SetBuildIcon(int _buildIndex)
    {
        string sprName = GetBuildSprName(_buildIndex);
        Transform setting = script_cha.actionPoint.Find(GetBuildPointName(_buildIndex));
        Vector3 _buildPos = Vector3.zero;

        c_icon_buildLV[_buildIndex] = NGUITools.AddChild(set_buildIcon, icon_buildLV_product);
        GameObject setShortCuts = buildShortCuts.GetChild(0).gameObject;
        GameObject _obj = NGUITools.AddChild(setShortCuts, icon_buildShortCut);
        _obj.name = _buildIndex.ToString();
        _obj.transform.GetComponent<ButtonHelper>().index = (setting != null) ? (int)setting.position.x : 0;
        EventDelegate.Add(_obj.GetComponent<UIButton>().onClick, GotoPoint);

        _obj.transform.GetChild(0).GetComponent<UISprite>().spriteName = sprName + "_2";
        Transform obj = c_icon_buildLV[_buildIndex].transform.GetChild(0);
        if (!string.IsNullOrEmpty(sprName))
        {
            UISprite spr = obj.Find("icon").GetComponent<UISprite>();
            spr.spriteName = sprName;
        }
        // The icon follows a point 3 units above the action point, and its child is raised 100
        // locally. For example, a point at (12.7, 0, 4) gives a follow target of (12.7, 3, 4) and
        // a shortcut index of 12. Without a point, the icon is parked at y 500.
        if (setting != null)
        {
            _buildPos = setting.position + Vector3.up * 3.0f;
            c_icon_buildLV[_buildIndex].transform.GetChild(0).localPosition = Vector3.up * 100;
        }
        else
        {
            _buildPos = Vector3.up * 500;
        }
        obj.transform.GetComponent<ButtonHelper>().index = _buildIndex;
        EventDelegate.Add(obj.GetComponent<UIButton>().onClick, ButtonCallBack_ActionButton);

        c_icon_buildLV[_buildIndex].GetComponent<UIFollowTarget>().targetPos = _buildPos;
    }

    /// <summary>
    /// The icon is shown only while rewards remain; the shortcuts are then re-sorted.
    /// </summary>
    public void RefreshBuildIcon(int _buildIndex, int _remainCount)
    {
        c_icon_buildLV[_buildIndex].gameObject.SetActive(_remainCount > 0);
        RefreshBuildShortCut();
    }

    /// <summary>
    /// Toggles the menu state. The panel is always activated so MoveTargetPos can slide it either
    /// way. While it is open, the parent's second child and the build icons are hidden.
    /// </summary>
    public void SideMenuOn()
    {
        sideMenuOn = !sideMenuOn;
        shortCut_side.gameObject.SetActive(true);
        shortCut_side.GetComponent<MoveTargetPos>().MoveOn(sideMenuOn);
        shortCut_side.parent.GetChild(1).gameObject.SetActive(!sideMenuOn);
        set_buildIcon.gameObject.SetActive(!sideMenuOn);
    }

    /// <summary>
    /// Closes the side menu through the toggle only when it is open; calling it when closed does
    /// nothing.
    /// </summary>
    public void ResetSideMenu()
    {
        if (sideMenuOn)
        {
            SideMenuOn();
        }
    }

    /// <summary>
    /// Turning the menu off deactivates the right menu's parent but slides the centre set away
    /// through MoveTargetPos instead of deactivating it; turning it on reactivates both.
    /// </summary>
    public void MainMenuOn(bool _on)
    {
        if (_on)
        {
            shortCut_main_r.parent.gameObject.SetActive(true);
            shortCut_main_c.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            shortCut_main_r.parent.gameObject.SetActive(false);
            shortCut_main_c.GetChild(0).GetComponent<MoveTargetPos>().MoveOn(_on);
        }
    }

    /// <summary>
    /// Fading in is skipped while the pattern backdrop is showing. Fading out only plays the tween
    /// in reverse and leaves the object active.
    /// </summary>
    void SetBg_black(bool _on)
    {
        if (_on)
        {
            if (bg_pattern.gameObject.activeInHierarchy)
                return;

            bg_black.PlayForward();
            bg_black.gameObject.SetActive(true);
        }
        else
        {
            bg_black.PlayReverse();
        }
    }

    /// <summary>
    /// Without image effects, colour index 1 to 4 picks a tint, any other index keeps the index-1
    /// tint, and the pattern is shown or hidden. With image effects, the colour index is ignored
    /// and BlurOn handles the backdrop.
    /// </summary>
    public void SetBg_pattern(bool _on, int _colorIndex)
    {
        if (!supportsImageEffects)
        {
            Color _targetColor = new Color(0.13f, 0.12f, 0.27f);
            switch (_colorIndex)
            {
                case 1: _targetColor = new Color(0.13f, 0.12f, 0.27f); break;
                case 2: _targetColor = new Color(0.3f, 0.09f, 0.15f); break;
                case 3: _targetColor = new Color(0.1f, 0.3f, 0.11f); break;
                case 4: _targetColor = new Color(0.19f, 0.07f, 0.19f); break;
            }
            bg_pattern.renderer.material.color = _targetColor;
            bg_pattern.gameObject.SetActive(_on);
        }
        else
        {
            BlurOn(_on);
        }
    }

    public void ShowCloseButton(bool _on)
    {
        bt_close.gameObject.SetActive(_on);
    }

    /// <summary>
    /// Coroutine for the guild level-up sequence. It clears the GuildLvUp pref, blurs the scene and
    /// starts the character's cinema mode. It then shows the panel and rewards, waits 0.5 s before
    /// the popup and 2 s after the sound, and removes the blur.
    /// </summary>
    IEnumerator ShowGuildLevelUp()
    {
        Crypto.SetPrefsInt("GuildLvUp", 0);
        BlurOn(true);
        script_cha.CinemaOn(true);
        if (set_guildLvUp == null)
        {
            set_guildLvUp = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_guildLvUp");
            set_guildLvUp.GetChild(0).GetChild(0).GetComponent<UILabel>().text = guildLv.ToString();
        }

        // The reward table is indexed from 0, so guild level 1 reads entry 0; guildLv must lie
        // between 1 and the table size.
        AssetGuildReward pRewardAsset = AssetManager.Instance.GuildReward[guildLv - 1];
        yield return new WaitForSeconds(0.5f);

        List<ConfirmedRewardData> rewardList = new List<ConfirmedRewardData>();

        // Cash, gold and item rewards each enter the popup only if their amount or code is
        // positive.
        if (pRewardAsset._rewardCash > 0)
        {
            ConfirmedRewardData reward = new ConfirmedRewardData();
            reward.rewardType = (int)eRewardType.Cash;
            reward.count = pRewardAsset._rewardCash;

            rewardList.Add(reward);
        }

        if (pRewardAsset._rewardGold > 0)
        {
            ConfirmedRewardData reward = new ConfirmedRewardData();
            reward.rewardType = (int)eRewardType.Gold;
            reward.count = pRewardAsset._rewardGold;

            rewardList.Add(reward);
        }

        if (pRewardAsset._rewardCode > 0)
        {
            ConfirmedRewardData reward = new ConfirmedRewardData();
            reward.rewardType = pRewardAsset._rewardItemType;
            reward.itemCode = pRewardAsset._rewardCode;
            reward.count = pRewardAsset._rewardCount;
            rewardList.Add(reward);
        }

        ItemPopupData pNewPopup = new ItemPopupData();
        pNewPopup.SetPosY(-140);
        pNewPopup.SetAutoDestroy(true);

        for (int i = 0; i < rewardList.Count; ++i)
        {
            ConfirmedRewardData pRewardItem = rewardList[i];
            pNewPopup.AddItem(pRewardItem.rewardType, pRewardItem.itemCode, pRewardItem.count.ToString());
        }
        // After the rewards, the popup always gets a top-limit entry carrying MaxHeart.
        pNewPopup.AddItem((int)eItemPopupType.TopLimit, 0, ((uint)eRewardIndex.MaxHeart).ToString());
        ItemPopupManager.Instance.NewItemPopup(pNewPopup);

        script_sound.TempSoundLoad("bgm_guildup", false);
        yield return new WaitForSeconds(2f);
        BlurOn(false);

        // A reward with a building code shows that building's level-up object; otherwise the
        // camera jumps to x -80.
        if (pRewardAsset._buildCode > 0)
        {
            int buildIndex = BuildManager.Instance.FindCode(pRewardAsset._buildCode).m_Assset._index;
            HouseManager script_houseManager = GameObject.FindWithTag("houseObjPoint").GetComponent<HouseManager>();
            script_houseManager.SetBuildLevelupObj(buildIndex, pRewardAsset._buildLevel, true);
        }
        else
        {
            script_cam.SetPosX_Direct(-80, true);
        }

        // The panel fades out and is destroyed 1 s later.
        if (set_guildLvUp != null)
        {
            GameManager.Instance.PanelFadeOut(set_guildLvUp.GetComponent<UIPanel>());
            Destroy(set_guildLvUp.gameObject, 1f);
        }
    }

    /// <summary>
    /// Clears UI_Control's data when this component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        UI_Control.Instance.ClearData();
    }

    /// <summary>
    /// Parses the string as a DateTime.ToBinary value and returns the whole seconds elapsed from
    /// then to the local now. The result is negative for future times, and Convert.ToInt64 throws
    /// on non-numeric text.
    /// </summary>
    int LoadStartTime(string _sStartTime)
    {
        long lStartTime = System.Convert.ToInt64(_sStartTime);
        DateTime _eventStartDate = DateTime.FromBinary(lStartTime);
        TimeSpan _timeSpan = DateTime.Now.Subtract(_eventStartDate);
        int playTimer = (int)_timeSpan.TotalSeconds;

        return playTimer;
    }

    /// <summary>
    /// Coroutine that waits until the UI is on, then sets the text and duration. If the box is
    /// already showing, the loop that opened it picks up the new duration and this call exits;
    /// otherwise this call shows the box and counts down.
    /// </summary>
    public IEnumerator ShowMsg(string _txt, float _duration)
    {
        if (_txt == null)
            yield break;

        while (uiOff)
            yield return null;

        delay_msg = _duration;
        txt_msg.transform.GetChild(0).GetComponent<UILabel>().text = _txt;

        yield return null;

        if (txt_msg.activeInHierarchy)
            yield break;

        txt_msg.SetActive(true);
        while (delay_msg > 0)
        {
            yield return null;
            delay_msg -= Time.deltaTime;
        }
        txt_msg.SetActive(false);
    }

    void ShowBattleGuide(bool _on)
    {
        buildShortCuts.transform.Find("icon_battle/ef_battleGuilde").gameObject.SetActive(_on);
    }

    public bool IsUiOff()
    {
        return uiOff;
    }

    /// <summary>
    /// Passing true hides the top bar.
    /// </summary>
    public void HideTopBar(bool _on)
    {
        topBar.gameObject.SetActive(!_on);
    }

    public void RefreshAreaIndex()
    {
        areaIndex = script_cam.GetTargetAreaIndex();
    }

    /// <summary>
    /// Shows the mail button only when new mail exists, then re-lays the left row so that no gap is
    /// left.
    /// </summary>
    public void MailCheck()
    {
        if (MailManager.Instance.GetNewMailCount() > 0)
        {
            shortCut_main_l.Find("bt_mail").gameObject.SetActive(true);
        }
        else
        {
            shortCut_main_l.Find("bt_mail").gameObject.SetActive(false);
        }

        ArrayShortcut_L();
    }

    void NoticeCheck()
    {
        shortCut_side.Find("bt_notice/icon_new").gameObject.SetActive(true);
    }

    /// <summary>
    /// Places active buttons at x = 44 + 64 × n, y = -230, where n counts visible buttons. The
    /// third visible button lands at x 172.
    /// </summary>
    void ArrayShortcut_L()
    {
        int _display = 0;
        for(int i = 0; i<shortCut_main_l.childCount; i++)
        {
            Transform trans = shortCut_main_l.GetChild(i);
            if(trans.gameObject.activeSelf)
            {
                trans.localPosition = new Vector3((44) + (_display * 64), -230, 0);
                _display++;
            }
        }
    }

    /// <summary>
    /// The friend new mark follows whether FriendManager reports a positive count for category 3.
    /// </summary>
    void FriendCheck()
    {
        if (FriendManager.Instance.GetCount(3) > 0)
        {
            shortCut_main_c.GetChild(0).Find("bt_friend/icon_new").gameObject.SetActive(true);
        }
        else
        {
            shortCut_main_c.GetChild(0).Find("bt_friend/icon_new").gameObject.SetActive(false);
        }
    }

    public void ShowGameMode(bool _on)
    {
        if (_on)
        {
            buildShortCuts.gameObject.SetActive(true);
            set_areaMenu.SetActive(true); 
        }
        else
        {
            buildShortCuts.gameObject.SetActive(false);
            set_areaMenu.SetActive(false);
        }
    }

    /// <summary>
    /// true switches to the UI-off view and false restores the UI. The flag is set first because
    /// ShowMsg and DisplaySpeechOn read it.
    /// </summary>
    public void UnuseUIOff(bool _on)
    {
        uiOff = _on;
        MainMenuOn(!_on);
        set_nameCard.SetActive(!_on);
        ShowGameMode(!_on);

        // Restoring the UI shows build icons only when no knight is ridden (ride code 0). It also
        // closes the side menu and hides the diamond counter.
        if (!uiOff)
        {
            // ui_on
            set_buildIcon.SetActive(KnightManager.Instance.GetRideKnightCode() == 0);
            HideTopBar(false);
            ResetSideMenu();
            ShowDiamond(false);
        }
        else
        {
            // ui_off
            StartCoroutine(DisplaySpeechOff(0));
            ui_nameCard.gameObject.SetActive(false);
            set_buildIcon.SetActive(false);
            if (GuildManager.Instance.GetDiamond() > 0)
            {
                ShowDiamond(true);
            }
            RefreshClover();
        }

        // The nickname label shows only in the UI-off view. The idle counter restarts after every
        // switch.
        txt_nickName.SetActive(uiOff);
        timeCount = 0;
    }

    private void ShowDiamond(bool _on)
    {
        set_diamond.gameObject.SetActive(_on);
    }

    /// <summary>
    /// With animation, the label counts from the cached value to the new one, and particles fire
    /// only for an increase. The cache is updated either way.
    /// </summary>
    public void RefreshDiamond(bool _animation)
    {
        UILabel _text = set_diamond.GetChild(0).GetComponent<UILabel>();
        int diamond_check = GuildManager.Instance.GetDiamond();
        if (_animation)
        {
            StartCoroutine(GameManager.Instance.PointAnimation(_text, 0, 1, diamond, diamond_check));
            if (diamond_check > diamond)
            {
                EmitOn_Diamind(diamond_check - diamond);
            }
        }
        else
        {
            _text.text = diamond_check.ToString();
        }
        diamond = diamond_check;
    }

    void RefreshClover()
    {
        set_clover.GetChild(0).GetComponent<UILabel>().text = GuildManager.Instance.GetClover().ToString();
    }

    public void BuildIconOffAll(bool _on)
    {
        set_buildIcon.SetActive(!_on);
    }

    /// <summary>
    /// Only switches the icon to night; nothing here switches it back.
    /// </summary>
    public void SetNight()
    {
        shortCut_main_c2.Find("icon_day").GetComponent<UISprite>().spriteName = "icon_night2";
    }

    /// <summary>
    /// true moves the NPC of the given build type to a fixed showcase spot (-4, 45, 0), turned 30°
    /// about y, after saving its transform. false restores the saved transform, so calls must
    /// alternate. The extra camera copies the main camera's rotation and field of view, with x
    /// zeroed and y raised by 50.
    /// </summary>
    public void ShowNPC(bool _on, int _type)
    {
        HiBuildData pBuild = BuildManager.Instance.FindNpcByBuildType(_type);
        Transform houseBase = GameObject.FindWithTag("houseBase").transform;
        Transform target = houseBase.Find(pBuild.m_Assset._objName);

        if (_on)
        {
            if (target.Find("npc") != null)
            {
                target.Find("npc").renderer.material.color = Color.white;
            }
            npcOriginPos = target.position;
            npcOriginRot = target.rotation;

            target.position = new Vector3(-4, 45, 0);
            target.rotation = Quaternion.Euler(0, 30, 0);
        }
        else
        {
            if (target.Find("npc") != null)
            {
                target.Find("npc").renderer.material.color = npcTargetColor;
            }
            target.position = npcOriginPos;
            target.rotation = npcOriginRot;
        }

        Transform _camTrans = Camera.main.transform;
        Vector3 _camPos = _camTrans.position;
        _camPos.x = 0;
        _camPos.y += 50;
        GameManager.Instance.SetExtraCam(_on, _camPos, _camTrans.rotation, (int)Camera.main.fieldOfView, true, 30);
    }

    /// <summary>
    /// Stops the camera's own extra-camera movement before sliding cam_extra along x to the value.
    /// </summary>
    public void MoveCam_chaInfo(float _value)
    {
        MoveTargetPos move = cam_extra.GetComponent<MoveTargetPos>();
        script_cam.StopExtraCamPos();
        move.SetTargetPosAxis(0, _value);
        move.MoveOn(true);
    }

    public void MoveCam_chaInfoDirect(float _value)
    {
        cam_extra.localPosition = new Vector3(_value, cam_extra.localPosition.y, cam_extra.localPosition.z);
    }

    public void CloseLastUI()
    {
        UI_Control.Instance.CloseLastUI();
    }

    /// <summary>
    /// Blur is used only when image effects are supported, but the black backdrop fade follows the
    /// flag on every device.
    /// </summary>
    public void BlurOn(bool _on)
    {
        if (supportsImageEffects)
        {
            Camera.main.GetComponent<BlurSimple>().enabled = _on;
        }
        SetBg_black(_on);
    }

    /// <summary>
    /// Does nothing for a null player. Otherwise writes the energy gauge and count, level and name,
    /// and shows the upgrade alert under the name when the knight can be upgraded.
    /// </summary>
    public void RefreshNameCard(KnightPlayer _knightPlayer)
    {
        if (_knightPlayer != null)
        {
            Transform setBar = ui_nameCard.Find("gauge_energy");
            int _energy = _knightPlayer.GetActionEnergy();

            GameManager.Instance.SetEnergyGauge(_energy, setBar);

            ui_nameCard.Find("num_level").GetComponent<UILabel>().text = _knightPlayer.level.ToString();

            Transform setName = ui_nameCard.Find("txt_name");
            ui_nameCard.Find("txt_name").GetComponent<UILabel>().text = _knightPlayer.GetCharName();

            setBar.Find("num_count").GetComponent<UILabel>().text = _energy.ToString();
            bool alert = _knightPlayer.CheckUpgradeKnight();
            setName.GetChild(0).gameObject.SetActive(alert);
        }
    }

    /// <summary>
    /// If a countdown is already running, this call only replaces its remaining time and exits, so
    /// a single loop hides the label. Example: speech for 3 s, then after 1 s a new speech for 2 s
    /// leaves the first loop running with 2 s left.
    /// </summary>
    public IEnumerator DisplaySpeechOff(float _delay)
    {
        if(speechDelay > 0)
        {
            speechDelay = _delay;
            yield break;
        }

        speechDelay = _delay;
        while(speechDelay > 0)
        {
            speechDelay -= Time.deltaTime;
            yield return null;
        }

        txt_speech.gameObject.SetActive(false);
    }

    /// <summary>
    /// Refused in the UI-off view unless forced. Durations under 1 s are raised to 1 s; returns
    /// whether the text was shown.
    /// </summary>
    public bool DisplaySpeechOn(string strMsg, float _duration, bool _force)
    {
        if (uiOff && !_force)
            return false;

        txt_speech.GetComponent<UILabel>().text = strMsg;
        _duration = Mathf.Max(_duration, 1f);
        txt_speech.gameObject.SetActive(true);
        StartCoroutine(DisplaySpeechOff(_duration));
        return true;
    }
    
    /// <summary>
    /// Example: a cache of 100 and a current value of 250 animate the label from 100 to 250 and
    /// request 150 particles, which EmitOn_Gold caps at 10.
    /// </summary>
    public void RefreshGoldUI(bool _animation)
    {
        int gold_check = GuildManager.Instance.GetGold();
        if (_animation)
        {
            StartCoroutine(GameManager.Instance.PointAnimation(txt_gold, 0, 1, gold, gold_check));
            if (gold_check > gold)
            {
                EmitOn_Gold(gold_check - gold);
            }
        }
        else
        {
            txt_gold.text = gold_check.ToString();
        }
        gold = gold_check;
    }

    public void RefreshCashUI(bool _animation)
    {
        int cash_check = GuildManager.Instance.GetCash();
        if (_animation)
        {
            StartCoroutine(GameManager.Instance.PointAnimation(txt_cash, 0, 1, cash, cash_check));
            if (cash_check > cash)
            {
                EmitOn_Cash(cash_check - cash);
            }
        }
        else
        {
            txt_cash.text = cash_check.ToString();
        }
        cash = cash_check;
    }

    public void RefreshCoinUI(bool _animation)
    {
        int coin_check = GuildManager.Instance.GetCoin();
        if (_animation)
        {
            StartCoroutine(GameManager.Instance.PointAnimation(txt_coin, 0, 1, coin, coin_check));
            if (coin_check > coin)
            {
                EmitOn_Coin(coin_check - coin);
            }
        }
        else
        {
            txt_coin.text = coin_check.ToString();
        }
        coin = coin_check;
    }

    /// <summary>
    /// Caches the guild level, which the chat gate and the level-up reward index use. Fills the
    /// level, nickname and clan name, falling back to the localized "Free Member" when there is no
    /// clan name.
    /// </summary>
    public void RefreshGuildLevel()
    {
        guildLv = GuildManager.Instance.GetLevel();
        Transform btnGuild = shortCut_main_c.Find("bt_guild");
        shortCut_main_c2.Find("num_LV").GetComponent<UILabel>().text = guildLv.ToString();
        Transform trans = shortCut_main_c2.Find("txt_name");
        trans.GetComponent<UILabel>().text = UserManager.Instance.NickName;
        string clanName = ClanManager.Instance.GetName();
        if (string.IsNullOrEmpty(clanName))
        {
            clanName = Localization.Get("Free Member");
        }
        trans.GetChild(0).GetComponent<UILabel>().text = clanName;
        txt_nickName.GetComponent<UILabel>().text = UserManager.Instance.NickName;
    }

    /// <summary>
    /// The emitter moves to the y of the last item popup, so particles start there; the particle
    /// count is capped at 10.
    /// </summary>
    public void EmitOn_Gold(int _amount)
    {
        Vector3 _buyPos = TalvoLio.ItemPopupManager.Instance.GetLastPosY() *  Vector3.up;
        goldEmitter.localPosition = _buyPos;
        _amount = Mathf.Min(_amount, 10);
        goldEmitter.GetComponent<Emitter_mesh>().EmitOn_Gold(_amount);
    }

    public void EmitOn_Cash(int _amount)
    {
        Vector3 _buyPos = TalvoLio.ItemPopupManager.Instance.GetLastPosY() *  Vector3.up;
        goldEmitter.localPosition = _buyPos;
        _amount = Mathf.Min(_amount, 10);
        goldEmitter.GetComponent<Emitter_mesh>().EmitOn_Cash(_amount);
    }

    public void EmitOn_Coin(int _amount)
    {
        Vector3 _buyPos = TalvoLio.ItemPopupManager.Instance.GetLastPosY() *  Vector3.up;
        goldEmitter.localPosition = _buyPos;
        _amount = Mathf.Min(_amount, 10);
        goldEmitter.GetComponent<Emitter_mesh>().EmitOn_Coin(_amount);
    }

    public void EmitOn_Stone(int _type, int _amount)
    {
        Vector3 _buyPos = TalvoLio.ItemPopupManager.Instance.GetLastPosY() *  Vector3.up;
        goldEmitter.localPosition = _buyPos;
        _amount = Mathf.Min(_amount, 10);
        goldEmitter.GetComponent<Emitter_mesh>().EmitOn_Stone(_type, _amount);
    }

    public void EmitOn_Diamind(int _amount)
    {
        Vector3 _buyPos = TalvoLio.ItemPopupManager.Instance.GetLastPosY() *  Vector3.up;
        goldEmitter.localPosition = _buyPos;
        _amount = Mathf.Min(_amount, 10);
        goldEmitter.GetComponent<Emitter_mesh>().EmitOn_Diamond(_amount);
    }

    /// <summary>
    /// Always emits a single particle, with no amount argument.
    /// </summary>
    public void EmitOn_HappyPoint()
    {
        Vector3 _buyPos = TalvoLio.ItemPopupManager.Instance.GetLastPosY() *  Vector3.up;
        goldEmitter.localPosition = _buyPos;
        goldEmitter.GetComponent<Emitter_mesh>().EmitOn_HappyPoint(1);
    }

    /// <summary>
    /// Stores the area index.
    /// </summary>
    public void SetArea(int _index)
    {
        areaIndex = _index;
        if (!uiOff)
        {
            switch (areaIndex)
            {
                case (int)HouseArea.Hall: break;
                case (int)HouseArea.Common: break;
                case (int)HouseArea.Exterior: break;
            }
        }
    }

    /// <summary>
    /// Looks up the weapon asset for the current weapon level plus the offset; returns grade 0 when
    /// no asset exists.
    /// </summary>
    public int GetWeaponEquipGrade(KnightPlayer _knightPlayer, int _plusLevel)
    {
        int _equipLevel = (int)_knightPlayer.weaponLevel + _plusLevel;
        AssetKnightWeapon _asset = AssetManager.Instance.KnightWeapon.Find(_equipLevel);

        if (_asset == null)
            return 0;

        return _asset._equipGrade;
    }

    /// <summary>
    /// The sprite suffix is (level + offset) / 10 + 1 in integer division. Levels 0 to 9 give 1,
    /// and level 23 with offset 2 gives 25 / 10 + 1 = 3.
    /// </summary>
    public string GetWeaponSprName(KnightPlayer _knightPlayer, int _plusLevel)
    {
        int _equipGrade = (int)_knightPlayer.weaponLevel + _plusLevel;
        string _sprName = "weapon_" + _knightPlayer.assetData._resName + (_equipGrade / 10 + 1).ToString();

        return _sprName;
    }

    public void ButtonCallBack_ActionButton()
    {
        // The index comes from the floating build icon and equals the build index set in
        // SetBuildIcon; indexes not listed do nothing.
        int _index = UIButton.current.GetComponent<ButtonHelper>().index;
        switch((eBuildIndex)_index)
        {
            case eBuildIndex.DailyReward:
            case eBuildIndex.AutoRaid:
                // DailyReward and AutoRaid send the same reward request type 71 with the index as
                // its parameter. RefreshBuildShortCut runs as the callback so the shortcuts are
                // re-sorted afterwards.
                PacketModel.CUserRewardPacket _rewardPacket = new PacketModel.CUserRewardPacket();
                RewardManager.Instance.SetCallbackAction(RefreshBuildShortCut);
                _rewardPacket.reqType = 71;
                _rewardPacket.isSave = true;
                _rewardPacket.showUI = true;
                _rewardPacket.paramStr = _index.ToString();
                RewardManager.Instance.Create(_rewardPacket, RefreshBuildShortCut, null);
                break;
            case eBuildIndex.ClanRaid:
                UIOn_ClanRaid();
                break;
            case eBuildIndex.Clan:
                UIOn_Clan();
                break;
            case eBuildIndex.ClanTreasure:
                UIOn_ClanTreasure();
                break;
        }
    }

    /// <summary>
    /// Adds a new card on every call; it follows the player's body and shows the clan member
    /// nickname for the player's userID.
    /// </summary>
    public void SetNameCard(KnightPlayer _player)
    {
        Transform setNew = NGUITools.AddChild(set_nameCard, nameCard).transform;
        setNew.GetComponent<UIFollowTarget>().target = _player.body;
        setNew.GetChild(0).GetChild(0).GetComponent<UILabel>().text = ClanManager.Instance.FindClanMemberNickName((int)_player.userID);
    }

    /// <summary>
    /// Runs every frame but acts only when the local second changes. A frame where the minute
    /// changes only records the time, and per-second work resumes at the next second change.
    /// </summary>
    void UpdateTimeProcess()
    {
        // 강제 UI 갱신 처리
        DateTime _curDateTime = DateTime.Now;
        if (_curDateTime.Minute != saveDateTime.Minute)
        {
            saveDateTime = _curDateTime;
        }
        else if (_curDateTime.Second != saveDateTime.Second)
        {
            saveDateTime = _curDateTime;
            GuildManager.Instance.UpdateHeartData();
            Refresh_HeartUI();
            RefreshServerTime();

            // The counter rises only while no panel is open. Once it passes 60, the next tick
            // switches to the UI-off view, and UnuseUIOff resets the counter.
            if (timeCount > 60)
            {
                // 다른 UI가 없을때 처리
                // 유휴화면 처리
                sleepMode = true;
                UnuseUIOff(true);
            }
            else
            {
                // 일단 시간만 증가
                if (UI_Control.Instance.GetOpenUICount() == 0)
                {
                    timeCount++;
                }
            }
        }
    }

    /// <summary>
    /// Any wake resets the idle count. The UI is restored only if the idle timeout caused the
    /// UI-off view and no panel is open, and the sleep flag is cleared either way.
    /// </summary>
    public void WakeSleepMode()
    {
        timeCount = 0;
        if (sleepMode)
        {
            sleepMode = false;
            if (UI_Control.Instance.GetOpenUICount() == 0)
            {
                UnuseUIOff(false);
            }
        }
    }

    /// <summary>
    /// Blinks the server-time colon on for 0.4 s and off for 0.6 s, a 1 s cycle. It loops until the
    /// GameObject is deactivated or destroyed, which stops its coroutines.
    /// </summary>
    IEnumerator TwinkleColon()
    {
        GameObject obj = serverTime.GetChild(2).gameObject;
        while(true)
        {
            obj.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.4f);
            obj.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.6f);
        }
    }

    /// <summary>
    /// Children 0 and 1 get the server time's 24-hour hour and minute, each formatted to two
    /// digits.
    /// </summary>
    void RefreshServerTime()
    {
        serverTime.GetChild(0).GetComponent<UILabel>().text = UserManager.Instance.GetServerTime().ToString("HH");
        serverTime.GetChild(1).GetComponent<UILabel>().text = UserManager.Instance.GetServerTime().ToString("mm");
    }

    void Update()
    {
        UpdateTimeProcess();
    }

    /// <summary>
    /// The count label is rewritten only when it differs from num_bread; the remaining-time text is
    /// rewritten on every call.
    /// </summary>
    void Refresh_HeartUI()
    {
        int _crystal = GuildManager.Instance.GetHeartCount((int)ePotionType.Crystal);

        if (num_bread != _crystal)
        {
            txt_bread.text = GuildManager.Instance.GetHeartCount((int)ePotionType.Crystal).ToString();
        }
        txt_breadTime.text = GuildManager.Instance.GetHeartRemainTimeString((int)ePotionType.Crystal);
    }

    public void UIOn_Chatting()
    {
        // Chat needs guild level 5; below that, a localized error with 5 in it is shown and
        // nothing opens.
        if (guildLv < 5)
        {
            string errorMsg = string.Format(Localization.Get("errorMsg_100"), 5.ToString());
            GameManager.Instance.SimpleError_Direct(errorMsg);
            return;
        }
        if (set_chatting == null)
        {
            set_chatting = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_chatting");
            // The chat panel is registered with its first child as the second target; loading and
            // registering happen once, while set_chatting is null.
            UI_Control.Instance.RegistUI(eGUISetID.Chatting, eTwinUI_Type.Scale, eGUILayer.Main1, set_chatting, set_chatting.GetChild(0), "OnStartUI", "OnCloseUI");
        }
        UI_Control.Instance.StartUI(eGUISetID.Chatting);
    }

    public void UIOn_Chatting_Clan()
    {
        if (guildLv < 5)
        {
            string errorMsg = string.Format(Localization.Get("errorMsg_100"), 5.ToString());
            GameManager.Instance.SimpleError_Direct(errorMsg);
            return;
        }
        if (set_chatting == null)
        {
            set_chatting = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_chatting");
            UI_Control.Instance.RegistUI(eGUISetID.Chatting, eTwinUI_Type.Scale, eGUILayer.Main1, set_chatting, set_chatting.GetChild(0), "OnStartUI", "OnCloseUI");
        }
        UI_Control.Instance.StartUI(eGUISetID.Chatting);
        // Same gate and opening as UIOn_Chatting, then switches the console straight to clan chat.
        set_chatting.GetChild(0).GetComponent<UI_ConsoleWindow>().SetMode_Direct((int)UI_ConsoleWindow.eCHAT_MODE.MODE_CLANCHAT);
    }

    public void UIOn_Clan()
    {
        Debug.Log("aaa");
        // Shows the panel pattern used by each UIOn_* method. The first call loads the prefab
        // under uiRoot and registers it; later calls only StartUI, because the cached field is no
        // longer null.
        if (set_clan == null)
        {
            set_clan = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_clan");
            UI_Control.Instance.RegistUI(eGUISetID.Clan, eTwinUI_Type.Scale, eGUILayer.Main1, set_clan, set_clan, "OnStartUI", "OnCloseUI");
        }
        UI_Control.Instance.StartUI(eGUISetID.Clan);
    }

    public void UIOn_Ranking()
    {
        if (set_ranking == null)
        {
            set_ranking = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_RankingRaid");
            // The ranking panel is registered on layer Main2, unlike most panels here, which use
            // Main1.
            UI_Control.Instance.RegistUI(eGUISetID.RankingRaid, eTwinUI_Type.Scale, eGUILayer.Main2, set_ranking, set_ranking, "OnStartUI", "OnCloseUI");
        }
        UI_Control.Instance.StartUI(eGUISetID.RankingRaid);
    }

    public void UIOn_Guide_ClanWar(int _type)
    {
        if (set_leagueGuide4 == null)
        {
            set_leagueGuide4 = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_leagueGuide4");
            // Registered on layer Sub1 with empty callback names. The transform returned by
            // StartUI is used to set the guide type each time it opens.
            UI_Control.Instance.RegistUI(eGUISetID.Popup_Guide_ClanWar, eTwinUI_Type.Scale, eGUILayer.Sub1, set_leagueGuide4, set_leagueGuide4, "", "");
        }
        Transform setUI = UI_Control.Instance.StartUI(eGUISetID.Popup_Guide_ClanWar);
        setUI.GetComponent<UI_Guide>().SetType(_type);
    }

    public void UIOn_Shop_Event()
    {
        curShopIndex = (int)ShopTabIndex.Event;
        UIOn_Shop();
    }

    public void UIOn_Shop_Gold()
    {
        curShopIndex = (int)ShopTabIndex.Gold;
        UIOn_Shop();
    }

    public void UIOn_Shop_Cash()
    {
        curShopIndex = (int)ShopTabIndex.Cash;
        UIOn_Shop();
    }

    public void UIOn_Shop_Gacha()
    {
        UIOn_GachaShop();
    }

    /// <summary>
    /// Opens the gacha shop one frame later, through a coroutine.
    /// </summary>
    public void UIOn_GachaShop_Delay()
    {
        StartCoroutine(UIOn_GachaShop_Loop());
    }

    IEnumerator UIOn_GachaShop_Loop()
    {
        yield return null;
        UIOn_GachaShop();
    }

    public void UIOn_GachaShop()
    {
        if (set_gachaShop == null)
        {
            set_gachaShop = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gachaShop");
            // The gacha shop uses position-based transitions and has its blur disabled at
            // registration.
            UI_Control.Instance.RegistUI(eGUISetID.GachaShop, eTwinUI_Type.Position, eGUILayer.Main1, set_gachaShop, set_gachaShop, "OnStartUI", "OnCloseUI");
            UI_Control.Instance.SetBlur(eGUISetID.GachaShop,false);
        }
        UI_Control.Instance.StartUI(eGUISetID.GachaShop);
    }
    public void UIOn_Shop()
    {
        if (set_shop == null)
        {
            set_shop = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_shop");
            UI_Control.Instance.RegistUI(eGUISetID.Shop, eTwinUI_Type.Position, eGUILayer.Main1, set_shop, set_shop, "OnStartUI", "OnCloseUI");
        }
        // The tab is applied before opening. If the shop is already open, StartUI is skipped and
        // OnStartUI is called directly, so the new tab takes effect.
        set_shop.GetComponent<UI_Shop>().SelectTab_Init(curShopIndex);
        if (!UI_Control.Instance.IsOpenUI(eGUISetID.Shop))
        {
            UI_Control.Instance.StartUI(eGUISetID.Shop);
        }
        else
        {
            set_shop.GetComponent<UI_Shop>().OnStartUI();
        }
    }

    public void UIOn_Guild()
    {
        if (set_guild == null)
        {
            set_guild = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_guild");
            // Registered with the OnStartGuildUI/OnCloseGuildUI callbacks instead of the common
            // names.
            UI_Control.Instance.RegistUI(eGUISetID.GuildlReward, eTwinUI_Type.Scale, eGUILayer.Main1, set_guild, set_guild, "OnStartGuildUI", "OnCloseGuildUI");
        }
        UI_Control.Instance.StartUI(eGUISetID.GuildlReward);
    }

    /// <summary>
    /// Opens the guild panel first, so GetUIObj returns a registered object, then switches it to
    /// the VIP tab.
    /// </summary>
    public void UIOn_Vip()
    {
        UIOn_Guild();
        UI_Control.Instance.GetUIObj(eGUISetID.GuildlReward).GetComponent<UI_GuildLevelReward>().RefreshTabs((int)GuildRewardTabType.VIP, true);
    }

    public void UIOn_ClanRaid()
    {
        if (set_clanRaid == null)
        {
            set_clanRaid = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_clanRaid");
            UI_Control.Instance.RegistUI(eGUISetID.ClanRaid, eTwinUI_Type.Scale, eGUILayer.Main1, set_clanRaid, set_clanRaid, "OnStartUI", "OnCloseUI");
        }
        UI_Control.Instance.StartUI(eGUISetID.ClanRaid);
    }

    public void UIOn_ClanTreasure()
    {
        if (set_clanTreasure == null)
        {
            set_clanTreasure = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_clanTreasure");
            UI_Control.Instance.RegistUI(eGUISetID.ClanTreasure, eTwinUI_Type.Scale, eGUILayer.Main1, set_clanTreasure, set_clanTreasure, "OnStartUI", "OnCloseUI");
        }
        UI_Control.Instance.StartUI(eGUISetID.ClanTreasure);
    }

    public void UIOn_TeamSet()
    {
        if (set_teamSet == null)
        {
            set_teamSet = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_teamSet");
            // The team set panel sits on layer Sub1 with its blur disabled at registration.
            UI_Control.Instance.RegistUI(eGUISetID.TeamSet, eTwinUI_Type.Scale, eGUILayer.Sub1, set_teamSet, set_teamSet, "OnStartUI", "OnCloseUI");
            UI_Control.Instance.SetBlur(eGUISetID.TeamSet, false);
        }
        UI_Control.Instance.StartUI(eGUISetID.TeamSet);
    }
}
