/*
 * Drives the clan window: it shows the player's clan card or an empty-state panel, and a five-tab
 * list of members, recommended clans, the player's own join requests, incoming requests and search
 * results. Tab clicks and command results both go through SetTab. SetTab picks the visible tabs,
 * clears the list, and then either asks ClanManager for fresh data or redraws what ClanManager
 * already holds. The Show*List methods feed the populator with row indexes, and RefreshItem fills
 * each row from the ClanManager list that matches tabIndex. Row buttons send numbered clan
 * commands, and the handlers share tabIndex, existClan, curDataIndex and the two refresh flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DordeRex;
using Facebook.MiniJSON;
using TalvoLio;
using PacketModel;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;

public class UI_Clan : MonoBehaviour {

    /// <summary>
    /// Number of tab children under "tabs"; their order matches eClanListType, so a tab's child
    /// index and its enum value are the same number.
    /// </summary>
    const int MAXTAB = 5;
    Transform clanInfo, clanInfo_empty;
    Transform tabs;
    /// <summary>
    /// Row list that RefreshItem fills; InitNew gets a list of row indexes into whichever
    /// ClanManager list the current tab uses.
    /// </summary>
    public InfiniteListPopulator populator;
	/// <summary>
	/// Selected tab, used both as a child index of "tabs" and cast to eClanListType; JudgeShowTab
	/// may move it when the tab it names is hidden.
	/// </summary>
	int tabIndex;

	/// <summary>
	/// When set, the recommend tab fetches again instead of redrawing the cached m_searchList.
	/// ShowRecommendClanList clears it, and ShowSearchClanList and cancel results set it.
	/// </summary>
	bool refresh_Recommend = false;
    /// <summary>
    /// When set, the member tab fetches the member list instead of redrawing the cached one;
    /// ShowMemberList clears it.
    /// </summary>
    bool refresh_ClanMember = false;

    /// <summary>
    /// True when ClanManager reports a non-zero clan ID; ShowClanInfo sets it before SetTab runs,
    /// because tab visibility and the Join buttons depend on it.
    /// </summary>
    bool existClan = false;
    /// <summary>
    /// Flag sprite number picked for a new clan, sent as resultStr1 by CreatClan.
    /// </summary>
    int cur_flagIndex;

    /// <summary>
    /// Realtime of the last accepted recommend refresh; RefreshRecommend measures its 10-second
    /// wait from here.
    /// </summary>
    float refreshTime;

    /// <summary>
    /// Row index of the last first- or second-button click; SetTab case 1 and KickConfirm read it
    /// after the server answers or the popup closes.
    /// </summary>
    int curDataIndex;

    private enum eClanListType { CLAN_MEMBER = 0, RECOMMEND_CLAN, REQUEST_JOIN, JOIN_CONFIRM, SEARCH }

	void Awake()
	{
        clanInfo = transform.Find("ClanInfo");
        clanInfo_empty = transform.Find("ClanInfo_empty");
        tabs = transform.Find("tabs");
	}
	
	// Use this for initialization
	void Start () {

	}

    /// <summary>
    /// Runs each time the window opens. Setting refresh_ClanMember first makes the next member-tab
    /// draw fetch fresh data, and tossID is reset so an earlier lookup cannot be sent again.
    /// </summary>
    void OnStartUI()
    {
        refresh_ClanMember = true;
        CloseCreatClan();

        ClanManager.Instance.Send_RequestClanData();

        CloseTossUI();
        tossID = 0;
    }
    /// <summary>
    /// Asks the object tagged "ui" to refresh its guild level, and does nothing if no receiver has
    /// that method.
    /// </summary>
    void OnCloseUI()
    {
        GameObject.FindWithTag("ui").SendMessage("RefreshGuildLevel", SendMessageOptions.DontRequireReceiver);
    }

	/// <summary>
	/// Tab button handler: the tab number comes from the clicked button's ButtonHelper index, and 0
	/// is passed because no command result is being handled.
	/// </summary>
	public void SetTabButton()
	{
		tabIndex = UIButton.current.GetComponent<ButtonHelper>().index;
        SetTab(0);
	}

    /// <summary>
    /// Shows tabs by membership: Members for clan members, Recommend and My Requests for players
    /// without a clan, Confirm for the master only, and Search always. If the selected tab is
    /// hidden, the first visible tab is used. For example, a non-master member with tabIndex 1 sees
    /// only tabs 0 and 4, so tabIndex becomes 0. If no tab is active in the hierarchy, tabIndex
    /// stays as it was.
    /// </summary>
    void JudgeShowTab()
    {
        tabs.GetChild((int)eClanListType.CLAN_MEMBER).gameObject.SetActive(existClan);

        tabs.GetChild((int)eClanListType.RECOMMEND_CLAN).gameObject.SetActive(!existClan);
        tabs.GetChild((int)eClanListType.REQUEST_JOIN).gameObject.SetActive(!existClan);

        tabs.GetChild((int)eClanListType.JOIN_CONFIRM).gameObject.SetActive(ClanManager.Instance.IsMaster());

        tabs.GetChild((int)eClanListType.SEARCH).gameObject.SetActive(true);

        if(!tabs.GetChild(tabIndex).gameObject.activeInHierarchy)
        {
            for(int i=0; i<MAXTAB; i++)
            {
                if(tabs.GetChild(i).gameObject.activeInHierarchy)
                {
                    tabIndex = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// _cmdType is 0 for a plain tab change, or a clan command number whose result just arrived.
    /// Codes 10, 12, 3 and 1000 ask for clan data again and return before the list is rebuilt.
    /// Codes 1, 2 and 11 fall through and redraw the current tab.
    /// </summary>
    void SetTab(int _cmdType)
	{
        JudgeShowTab();

        switch (_cmdType) //tab data refresh
        {
            case 1: //가입 요청
                // Marks the clan the player just applied to, so RefreshItem hides its Join button
                // without another fetch.
                ClanManager.Instance.m_searchList[curDataIndex].RequestFlag = 1;
                GameManager.Instance.SimpleError("Request Complete");
                break;
            case 2: //가입 요청 취소
                refresh_Recommend = true;
                GameManager.Instance.SimpleError("Cancel Join");
                break;
            case 10: //승인
                refresh_ClanMember = true;
                ClanManager.Instance.Send_RequestClanData();
                GameManager.Instance.SimpleError("Approve Complete");
                return;
            case 11: //거절
                GameManager.Instance.SimpleError("Deny Complete");
                break;
            case 12: //추방
                refresh_ClanMember = true;
                ClanManager.Instance.Send_RequestClanData();
                GameManager.Instance.SimpleError("Kick Complete");
                return;
            case 3: //탈퇴
                ClanManager.Instance.Send_RequestClanData();
                GameManager.Instance.SimpleError("Leave Clan Complete");
                return;
            case 1000: //파기
                ClanManager.Instance.Send_RequestClanData();
                GameManager.Instance.SimpleError("Disband Clan Complete");
                return;
        }

		// Empties the list first so the old tab's rows are not shown while a request is pending.
		populator.InitNew (new List<int>(), gameObject);

		switch((eClanListType)tabIndex)
		{
            case eClanListType.CLAN_MEMBER:
                // The tall clip region fills the list area; Confirm and Search below lower the top
                // edge by 68 units (center -34, height 510) while the bottom stays at -289. Those
                // are the two tabs that show the set_find input bar.
                populator.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 640, 578);
                // An empty cache or a pending refresh leads to a server request; otherwise the
                // cached members are redrawn at once.
                if (ClanManager.Instance.m_memberList.Count == 0 || refresh_ClanMember)
                {
                    ClanManager.Instance.Send_RequestClanMemberData();
                }
                else
                {
                    ShowMemberList();
                }
            break;
            case eClanListType.RECOMMEND_CLAN:
                populator.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 640, 578);
                if (ClanManager.Instance.m_searchList.Count == 0 || refresh_Recommend)
                {
                    ClanManager.Instance.Send_RecommandClans(10, null);
                }
                else
                {
                    ShowRecommendClanList();
                }
			break;
            case eClanListType.REQUEST_JOIN:
                populator.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 640, 578);
                {
                    populator.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 640, 578);
                    ClanManager.Instance.Send_UserRequestClan();
                }
			break;
            case eClanListType.JOIN_CONFIRM:
                populator.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -34, 640, 510);
                // Incoming requests are fetched on every visit to this tab, with no cache check.
                ClanManager.Instance.Send_RequestClanRequestData();
			break;
            case eClanListType.SEARCH:
                // Search only resizes the list and waits for SearchClan, so the list stays empty
                // until the player submits a name.
                populator.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -34, 640, 510);
			break;
		}

        // The shared input bar is reused: on Search it queries clan names on the server, and on
        // Confirm it finds an applicant by nickname among the loaded rows.
        Transform f = transform.Find("set_find");
        switch ((eClanListType)tabIndex)
        {
            case eClanListType.SEARCH:
                f.gameObject.SetActive(true);
                f.Find("title").GetComponent<UILabel>().text = Localization.Get("Find Clan");
                f.GetChild(0).GetComponent<UIInput>().label.text = Localization.Get("Find Clan Name");
                break;
            case eClanListType.JOIN_CONFIRM:
                f.gameObject.SetActive(true);
                f.Find("title").GetComponent<UILabel>().text = Localization.Get("Search");
                f.GetChild(0).GetComponent<UIInput>().label.text = Localization.Get("input Nick");
                break;
            default:
                f.gameObject.SetActive(false);
                break;
        }

		// The refresh button on the empty-state panel is shown only on the Recommend tab (index
		// 1).
		if (tabIndex == 1) {
			clanInfo_empty.Find("bt_Refresh").gameObject.SetActive(true);
		} else {
			clanInfo_empty.Find("bt_Refresh").gameObject.SetActive(false);
		}

        // Visible tabs are packed left to right 200 units apart, starting at -200. With Members
        // and Search visible, they sit at -200 and 0, and hidden tabs take no slot.
        int curPos = -200;
        for(int i=0; i<MAXTAB; i++)
        {
            var tab = tabs.GetChild(i);
            var tabSprite = tabs.GetChild(i).GetChild(0);

            if(tab.gameObject.activeInHierarchy)
            {
                tab.localPosition = Vector3.right * curPos;
                curPos += 200;
            }
            else continue;

            // The selected tab uses the taller bg_tab2 sprite (height 50) at its origin. The
            // others use bg_tab3 (height 42) moved down 2 units, so their bottom edges line up.
            if (i == tabIndex)
            {
                tabSprite.GetComponent<UISprite>().spriteName = "bg_tab2";
                tabSprite.GetComponent<UISprite>().height = 50;
                tabSprite.localPosition = Vector3.zero;
            }
            else
            {
                tabSprite.GetComponent<UISprite>().spriteName = "bg_tab3";
                tabSprite.GetComponent<UISprite>().height = 42;
                tabSprite.localPosition = Vector3.up * (-2);
            }
        }
	}

	public void ClanChat()
	{
        GameObject.FindWithTag("ui").SendMessage("UIOn_Chatting_Clan", SendMessageOptions.DontRequireReceiver);
	}

    /// <summary>
    /// Entry point for clan-data results: _cmdType is the command whose result is being shown, or
    /// 0. existClan must be set before SetTab, because JudgeShowTab and the row buttons read it.
    /// </summary>
    public void ShowClanInfo(int _cmdType) //_cmdType : refresire client data
    {
        int id = ClanManager.Instance.GetID();
        existClan = id == 0 ? false : true;

        CloseTossUI();

        SetTab(_cmdType);

        if (!existClan)
        {
            clanInfo.gameObject.SetActive(false);
            clanInfo_empty.gameObject.SetActive(true);
            // Clears the stored clan name after the player leaves a clan, so joining any clan
            // later shows the welcome message again.
            var clan = Crypto.GetPrefsString("ClanName", string.Empty);
            if (clan != string.Empty)
                Crypto.SetPrefsString("ClanName", string.Empty);
        }
        else
        {
            clanInfo_empty.gameObject.SetActive(false);
            clanInfo.gameObject.SetActive(true);

            // Only the master sees the hand-over button that opens set_toss.
            clanInfo.Find("bt_Toss").gameObject.SetActive(ClanManager.Instance.IsMaster());

            string clanName = (string)GuildManager.Instance.GetData().clanName;

            int uCount = ClanManager.Instance.m_clanData.UserCount;
            int clanPoint = ClanManager.Instance.m_clanData.Point;
            int level = ClanManager.Instance.GetClanLevel(clanPoint);

            Transform level_trans = clanInfo.Find("num_level");
            level_trans.GetComponent<UILabel>().text = level.ToString();
            // The bar shows progress inside a 100000-point band: 250000 points gives 50000 /
            // 100000 = 0.5.
            level_trans.GetChild(0).GetComponent<UIProgressBar>().value = (float)((clanPoint % 100000) / 100000f);
            level_trans.GetChild(0).Find("num_CP").GetComponent<UILabel>().text = ClanManager.Instance.m_clanData.Point.ToString();

			clanInfo.Find("num_WP").GetComponent<UILabel>().text = ClanManager.Instance.m_clanData.PvpPoint.ToString();

            clanInfo.Find("txt_clanTitle").GetComponent<UILabel>().text = clanName;
            clanInfo.Find("num_clanSince").GetComponent<UILabel>().text = ClanManager.Instance.GetJoinTime().ToString("yyyy-MM-dd");
            clanInfo.Find("num_clanMemb").GetComponent<UILabel>().text = uCount.ToString() + "/" + ClanManager.Instance.m_clanData.SlotCount.ToString();
			clanInfo.Find("txt_clanMaster").GetComponent<UILabel>().text = "[c][996633]" + Localization.Get("Clan Master") + "[-][/c]   " + ClanManager.Instance.m_clanData.MasterName;

            int flagIndex = ClanManager.Instance.m_clanData.FlagIndex;
            Debug.Log(flagIndex);
            clanInfo.Find("icon_clan").GetComponent<UISprite>().spriteName = "guild_flag" + flagIndex;

            // The same button disbands for the master and leaves for everyone else;
            // ExitClanConfirm makes the same master check.
            if (ClanManager.Instance.IsMaster())
                clanInfo.Find("bt_Break").GetChild(0).GetComponent<UILabel>().text = Localization.Get("Disband");
            else
                clanInfo.Find("bt_Break").GetChild(0).GetComponent<UILabel>().text = Localization.Get("Leave");

            // The clan name is compared with the stored one, so the approval message appears once
            // per clan and not on every refresh.
            string now_clan =  Crypto.GetPrefsString("ClanName", string.Empty);
            if (now_clan != clanName)
            {
                string clanN = string.Format(Localization.Get("Approve Msg"), "[c][ff00ff]" + clanName + "[-][/c]");
                GameManager.Instance.SimpleError(clanN);
                Crypto.SetPrefsString("ClanName", clanName);
            }
        }
    }

    /// <summary>
    /// Redraws the recommend tab from the cached m_searchList, passing row numbers 0 to Count-1 to
    /// the populator.
    /// </summary>
    public void ShowRecommendClanList()
    {
		refresh_Recommend = false;
        int itemCount = ClanManager.Instance.m_searchList.Count; 
        List<int> counts = new List<int>();
        for (int i = 0; i < itemCount; i++)
        {
            ClanSearchData searchData = ClanManager.Instance.m_searchList[i];
            counts.Add(i);
        }

        populator.InitNew(counts, gameObject);
    }

	/// <summary>
	/// Draws the My Requests tab, with one row index per entry in m_userRequestClanList.
	/// </summary>
	public void ShowUserRequestClanList()
	{
		int itemCount = ClanManager.Instance.m_userRequestClanList.Count; 
		List<int> counts = new List<int>();
		for (int i = 0; i < itemCount; i++)
		{
			counts.Add(i);
		}
		
		populator.InitNew(counts, gameObject);
	}

    /// <summary>
    /// Draws the Confirm tab, with one row index per incoming request in m_requestList.
    /// </summary>
    public void ShowRequestMemberList()
    {
        int itemCount = ClanManager.Instance.m_requestList.Count;
        List<int> counts = new List<int>();
        for (int i = 0; i < itemCount; i++)
        {
            counts.Add(i);
        }

        populator.InitNew(counts, gameObject);
    }

    /// <summary>
    /// Draws search results, which share m_searchList with the recommend tab.
    /// </summary>
    public void ShowSearchClanList()
    {
        int itemCount = ClanManager.Instance.m_searchList.Count;
        List<int> counts = new List<int>();
        for (int i = 0; i < itemCount; i++)
        {
            counts.Add(i);
        }

        populator.InitNew(counts, gameObject);

		// Because the search results replaced the recommend data in m_searchList, the recommend
		// tab must fetch again on its next visit.
		refresh_Recommend = true;
    }

    /// <summary>
    /// Draws cached members and clears the member refresh flag, so later visits to the tab reuse
    /// this data.
    /// </summary>
    public void ShowMemberList()
    {
		refresh_ClanMember = false;
        int itemCount = ClanManager.Instance.m_memberList.Count;
        List<int> counts = new List<int>();
        for (int i = 0; i < itemCount; i++)
        {
            counts.Add(i);
        }

        populator.InitNew(counts, gameObject);
    }

    /// <summary>
    /// Fills one list row. _param gives the row Transform under "item" and the row number under
    /// "dataIndex", and that number indexes the ClanManager list for the current tab. All tabs
    /// share one row layout, so each case sets the visibility of every widget it uses.
    /// </summary>
    public void RefreshItem(ActionParam _param)
	{
		Transform item = (Transform)_param ["item"];
		int index = (int)_param ["dataIndex"];
		
		Transform lv_info = item.Find ("num_guildLV");
        Transform title = item.Find("txt_title");

        Transform bg = item.Find("bg");
        // The default background color, plus the hidden check and master icons, are set before the
        // switch so settings from an earlier fill of this row do not carry over.
        bg.GetComponent<UISprite>().color = new Color(1f, 0.93f, 0.82f);

        Transform icon_p = item.Find("icon_guild");
        Transform icon_lv = icon_p.GetChild(0);

        Transform sub_title = item.Find("txt_masterName");

        Transform bt_chat = item.Find("bt_chat");
        Transform bt_delete = item.Find("bt_delete");
        Transform bt_Join = item.Find("bt_Join");
        Transform bt_LogInfo = item.Find("bt_check");

        Transform numMember = item.Find("num_clanMemb");
        Transform point = item.Find("num_point");
        
        bt_LogInfo.gameObject.SetActive(false);
        
        Transform masterImage = item.Find("icon_master");
        masterImage.gameObject.SetActive(false);

        switch ((eClanListType)tabIndex)
        {
            case eClanListType.CLAN_MEMBER:
                ClanMemberData memberData = ClanManager.Instance.m_memberList[index];

                title.GetComponent<UILabel>().text = memberData.NickName;
                icon_p.GetComponent<UISprite>().spriteName = "cha_thumbnail" + memberData.knightJobType;
                icon_lv.gameObject.SetActive(true);
                icon_lv.GetComponent<UILabel>().text = memberData.knightLevel.ToString();
                lv_info.gameObject.SetActive(true);
                lv_info.GetComponent<UILabel>().text = memberData.guildLevel.ToString();
                sub_title.gameObject.SetActive(false);

                numMember.gameObject.SetActive(false);
                bt_Join.gameObject.SetActive(false);
                bt_LogInfo.gameObject.SetActive(true);
                // The full calendar date is compared: day, month and year.
                if (memberData.loginDate.Date == UserManager.Instance.GetServerTime().Date)
                    bt_LogInfo.GetChild(0).gameObject.SetActive(true);
                else
                    bt_LogInfo.GetChild(0).gameObject.SetActive(false);

                long now = UserManager.Instance.GetServerTimeTick();
                // Dividing by 1000 treats the tick difference as milliseconds: a 90000 difference
                // gives 90 seconds for the offline-time text.
                long senconds = (now - NetTimeUtil.TimestampFromDateTime(memberData.loginDate)) / 1000;
                string timeS = HiStdUtil.TimeFormatedOnOffline(senconds);
                bt_LogInfo.Find("txt_logintime").GetComponent<UILabel>().text = timeS;

                // No kick or whisper on the player's own row; on other rows kick shows only when
                // the player is master.
                if (memberData.UserID != UserManager.Instance.UserId)
                {
                    bt_delete.gameObject.SetActive(ClanManager.Instance.IsMaster());   
                    bt_chat.gameObject.SetActive(true);
                }
                else
                {
                    bt_delete.gameObject.SetActive(false);
                    bt_chat.gameObject.SetActive(false);
                }
                
                // The first member row is styled as the master, with the crown icon and an orange
                // background.
                if (index == 0)
                {
					masterImage.gameObject.SetActive(true);
					bg.GetComponent<UISprite>().color = new Color(1f, 0.7f, 0f);
				}

                point.gameObject.SetActive(true);
                point.GetComponent<UILabel>().text = memberData.Point.ToString();
                point.GetChild(0).GetComponent<UILabel>().text = memberData.PvpPoint.ToString();

                break;
            case eClanListType.RECOMMEND_CLAN:
                ClanSearchData sData = ClanManager.Instance.m_searchList[index];

                title.GetComponent<UILabel>().text = sData.ClanName;
                icon_p.GetComponent<UISprite>().spriteName = "guild_flag" + sData.FlagIndex;

                lv_info.gameObject.SetActive(false);
                icon_lv.gameObject.SetActive(false);
                sub_title.gameObject.SetActive(true);
                sub_title.GetComponent<UILabel>().text = Localization.Get("Clan Master") + " : " + sData.MasterName;

                numMember.gameObject.SetActive(true);
                numMember.GetComponent<UILabel>().text = sData.UserCount.ToString() + "/" + sData.SlotCount.ToString();

                // Join shows only when no request is pending and the clan has room. A 30/30 clan
                // shows no button, and RequestFlag 1 hides it after applying.
                if (sData.RequestFlag == 0)
                {
                    if (sData.UserCount >= sData.SlotCount)
                        bt_Join.gameObject.SetActive(false);
                    else
                    {
                        bt_Join.gameObject.SetActive(true);
                        bt_Join.GetChild(0).GetComponent<UISprite>().spriteName = "icon_v2";
                        bt_Join.GetChild(1).GetComponent<UILabel>().text = Localization.Get("Join Clan");
                        bt_Join.GetChild(2).GetComponent<UISprite>().color = Color.cyan;
                    }
                }
                else
                {
                    bt_Join.gameObject.SetActive(false);
                }

                bt_delete.gameObject.SetActive(false);
                bt_chat.gameObject.SetActive(false);
                point.gameObject.SetActive(false);

                break;
            case eClanListType.REQUEST_JOIN:
                UserRequestClanData uData = ClanManager.Instance.m_userRequestClanList[index];

                title.GetComponent<UILabel>().text = uData.ClanName;
                icon_p.GetComponent<UISprite>().spriteName = "guild_flag" + uData.FlagIndex;

                lv_info.gameObject.SetActive(false);
                icon_lv.gameObject.SetActive(false);
                sub_title.gameObject.SetActive(true);
                sub_title.GetComponent<UILabel>().text = Localization.Get("Request Date") + uData.RegDate.ToString("  yyyy-MM-dd HH:mm");
                numMember.gameObject.SetActive(false);

                // On this tab the Join button becomes a red cancel button; ButtonClickObject_0
                // sends command 2 for it.
                bt_Join.gameObject.SetActive(true);
                bt_Join.GetChild(0).GetComponent<UISprite>().spriteName = "icon_x2";
                bt_Join.GetChild(1).GetComponent<UILabel>().text = Localization.Get("cancel");
                bt_Join.GetChild(2).GetComponent<UISprite>().color = Color.red;

                bt_delete.gameObject.SetActive(false);
                bt_chat.gameObject.SetActive(false);
                point.gameObject.SetActive(false);

                break;
            case eClanListType.JOIN_CONFIRM:
                ClanRequestData rData = ClanManager.Instance.m_requestList[index];

                title.GetComponent<UILabel>().text = rData.NickName;
                icon_p.GetComponent<UISprite>().spriteName = "cha_thumbnail" + rData.knightJobType;
                lv_info.gameObject.SetActive(true);
                lv_info.GetComponent<UILabel>().text = rData.guildLevel.ToString();

                icon_lv.gameObject.SetActive(true);
                icon_lv.GetComponent<UILabel>().text = rData.knightLevel.ToString();
                sub_title.gameObject.SetActive(false);

                numMember.gameObject.SetActive(false);

                // Approve goes on the Join button, and the delete button sends the denial through
                // ButtonClickObject_1.
                bt_Join.gameObject.SetActive(true);
                bt_Join.GetChild(0).GetComponent<UISprite>().spriteName = "icon_v2";
                bt_Join.GetChild(1).GetComponent<UILabel>().text = Localization.Get("Clan Approve");
                bt_Join.GetChild(2).GetComponent<UISprite>().color = Color.cyan;

                bt_delete.gameObject.SetActive(true);
                bt_chat.gameObject.SetActive(true);
                point.gameObject.SetActive(false);

                break;
            case eClanListType.SEARCH:
                ClanSearchData scData = ClanManager.Instance.m_searchList[index];

                title.GetComponent<UILabel>().text = scData.ClanName;
                icon_p.GetComponent<UISprite>().spriteName = "guild_flag" + scData.FlagIndex;

                lv_info.gameObject.SetActive(false);
                icon_lv.gameObject.SetActive(false);
                sub_title.gameObject.SetActive(true);
                sub_title.GetComponent<UILabel>().text = Localization.Get("Clan Master") + " : " + scData.MasterName;

                numMember.gameObject.SetActive(true);
                numMember.GetComponent<UILabel>().text = scData.UserCount.ToString() + "/" + scData.SlotCount.ToString();

                // Unlike the recommend tab, this only checks clan membership, not free slots or an
                // earlier request.
                bt_Join.gameObject.SetActive(!existClan);
                bt_Join.GetChild(0).GetComponent<UISprite>().spriteName = "icon_v2";
                bt_Join.GetChild(1).GetComponent<UILabel>().text = Localization.Get("Join Clan");
                bt_Join.GetChild(2).GetComponent<UISprite>().color = Color.cyan;

                bt_delete.gameObject.SetActive(false);
                bt_chat.gameObject.SetActive(false);
                point.gameObject.SetActive(false);

                break;
        }

       // The title moves left into the space the level label would use when that label is hidden:
       // x -170 without a level, -80 with one.
       if(!lv_info.gameObject.activeInHierarchy)
       {
            title.localPosition = new Vector3(-170, 21, 0);
       }
       else
       {
            title.localPosition = new Vector3(-80, 21, 0);
        }
    }

    /// <summary>
    /// Opens the create popup with the 1000000 cost shown and a random starting flag from 0 to 29
    /// (the upper bound of Random.Range is excluded for ints).
    /// </summary>
    public void OpenCreatClan()
    {
        Transform pq = transform.Find("pop_Create");
        pq.gameObject.SetActive(true);

        pq.Find("num_Cost").GetComponent<UILabel>().text = 1000000.ToString();
        cur_flagIndex = UnityEngine.Random.Range(0, 30);
        pq.Find("bt_flag/flag").GetComponent<UISprite>().spriteName = "guild_flag" + cur_flagIndex;
        pq.Find("inputBox").GetComponent<UIInput>().label.text = Localization.Get("input Nick");
    }

    public void OpenFlag() {
        GameObject.FindWithTag("ui").SendMessage("UIOn_FlagClan", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Stores the chosen flag and updates the popup preview; CreatClan sends this value.
    /// </summary>
    public void SetFlag(int _index)
    {
        cur_flagIndex = _index;
        transform.Find("pop_Create/bt_flag/flag").GetComponent<UISprite>().spriteName = "guild_flag" + cur_flagIndex;
    }

    public void CloseCreatClan()
    {
        transform.Find("pop_Create").gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks run in this order: enough gold, a non-empty name, no spaces in the name, then a
    /// 10-minute wait after GetJoinTime. Only then is the creation request sent, with the 1000000
    /// deduction.
    /// </summary>
    public void CreatClan()
    {
        if (GuildManager.Instance.GetGold() < 1000000)
        {
            GameManager.Instance.ShortGold();
            return;
        }

        string clanName = transform.Find("pop_Create/inputBox").GetComponent<UIInput>().value;
        if (string.IsNullOrEmpty(clanName))
        {
            GameManager.Instance.SimpleError("input Nick");
            return;
        }
        if (clanName.Contains(" "))
        {
            GameManager.Instance.SimpleError("errorCode_20002");
            return;
        }

        var ct = ClanManager.Instance.GetJoinTime().AddMinutes(10);
        var nt = UserManager.Instance.GetServerTime();
        // Example: join time 12:00 and server time 12:04:30 give 12:10 > now, so the message shows
        // (int)5.5 = 5 minutes.
        if (ct > nt)
        {
            string s = string.Format(Localization.Get("Create Error Msg"), (int)(ct - nt).TotalMinutes);
            GameManager.Instance.SimpleError_Direct(s);
            return;
        }

        RewardManager.Instance.SetCallbackAction(CreatClan_CB);

        CUserRewardPacket data = new CUserRewardPacket();
        // The request carries the clan name in paramStr and the flag number in resultStr1, with a
        // reward entry of -1000000.
        data.reqType = 54;
        data.paramStr = transform.Find("pop_Create/inputBox").GetComponent<UIInput>().value;
        data.resultStr1 = cur_flagIndex.ToString();
        data.isSave = true;
        data.AddReward(1, 0, -1000000);

        RewardManager.Instance.Create(data, CreatClan_CB);
        CloseCreatClan();
    }
    /// <summary>
    /// Asks for clan data again after creation, so ShowClanInfo can switch from the empty panel to
    /// the clan card.
    /// </summary>
    public void CreatClan_CB()
    {
        ClanManager.Instance.Send_RequestClanData();
    }

    /// <summary>
    /// Asks for confirmation with the disband or leave text depending on master status; choosing
    /// yes runs ExitClanConfirm.
    /// </summary>
    public void ExitClan()
    {
        if (!existClan) return;

        string str = string.Empty;
        if (ClanManager.Instance.IsMaster())
        {
            str = string.Format(Localization.Get("Disband Clan Msg"), 10);
        }
        else
        {
            str = string.Format(Localization.Get("Leave Clan Msg"), 10);
        }

        GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, str, ExitClanConfirm);
    }

    public void ExitClanConfirm()
    {
        if (!existClan) return;

        // A master can disband only while the clan's UserCount is 1. Otherwise an error appears
        // and no command is sent.
        if (ClanManager.Instance.IsMaster())
        {
            if (ClanManager.Instance.m_clanData.UserCount > 1)
            {
                GameManager.Instance.SimpleError("Disband Clan Error");
            }
            else
            {
                ClanManager.Instance.Send_ClanCommand(1000, (int)GuildManager.Instance.GetData().clanID, string.Empty, string.Empty, true);
            }
        }
        else
        {
            ClanManager.Instance.Send_ClanCommand(3, (int)GuildManager.Instance.GetData().clanID, string.Empty, string.Empty, true);
        }
    }
    
    /// <summary>
    /// On Search the text goes to the server as a clan-name query. On Confirm it is matched exactly
    /// against loaded applicant nicknames, and the list jumps to the first match. No match and
    /// empty text do nothing.
    /// </summary>
    public void SearchClan()
	{
        string str = transform.Find("set_find/bg_input").GetComponent<UIInput>().value;
        if (string.IsNullOrEmpty(str))
            return;
        
        switch ((eClanListType)tabIndex)
        {
            case eClanListType.SEARCH:
                ClanManager.Instance.Send_SearchClanName(str, null);
                break;
            case eClanListType.JOIN_CONFIRM:
                for (int i = 0; i < ClanManager.Instance.m_requestList.Count; i++)
                {
                    ClanRequestData data = ClanManager.Instance.m_requestList[i];
                    if (data.NickName == str)
                    {
                        populator.Jump(i);
                        break;
                    }
                }
			break;
		}
	}

	/// <summary>
	/// Throttles recommend refreshes to one per 10 seconds of realtime. Pressing 3.7 s after the
	/// last refresh shows (int)6.3 = 6 seconds left.
	/// </summary>
	public void RefreshRecommend()
	{
		float term = Time.realtimeSinceStartup - refreshTime;
        if(term < 10)
        {
            string s = string.Format(Localization.Get("plz wait"), (int)(10 - term));
            GameManager.Instance.SimpleError_Direct(s);
            return;
        }
        refreshTime = Time.realtimeSinceStartup;

		ClanManager.Instance.Send_RecommandClans (10, null);
	}

	public void ComiongSoon()
	{
		GameManager.Instance.SimpleError ("build_info16");
	}

    /// <summary>
    /// First row-button action by tab: join on Recommend and Search, cancel on My Requests, approve
    /// on Confirm, and nothing on Members. The command numbers match the result codes SetTab
    /// handles.
    /// </summary>
    void ButtonClickObject_0(int _dataIndex)
    {
        // Stored before sending, so SetTab case 1 can mark this row as requested when the result
        // comes back.
        curDataIndex = _dataIndex;

        switch ((eClanListType)tabIndex)
        {
            case eClanListType.CLAN_MEMBER:
                break;
            case eClanListType.RECOMMEND_CLAN:
                var ct = ClanManager.Instance.GetJoinTime().AddMinutes(10);
                var nt = UserManager.Instance.GetServerTime();
                if (ct > nt)
                {
                    string s = string.Format(Localization.Get("Create Error Msg"), (int)(ct - nt).TotalMinutes);
                    GameManager.Instance.SimpleError_Direct(s);
                    return;
                }
                // Sending stops once more than five requests are listed, that is, at six or more.
                if (ClanManager.Instance.m_userRequestClanList.Count > 5)
                {
                    GameManager.Instance.SimpleError("Request Limit Msg");
                    return;
                }
                if (!existClan)
                    ClanManager.Instance.Send_ClanCommand(1, ClanManager.Instance.m_searchList[_dataIndex].ClanID, string.Empty, string.Empty, true);
            break;
            case eClanListType.REQUEST_JOIN:

                ClanManager.Instance.Send_ClanCommand(2, ClanManager.Instance.m_userRequestClanList[_dataIndex].ClanID, string.Empty, string.Empty, true);
			break;
            case eClanListType.JOIN_CONFIRM:

                ClanManager.Instance.Send_ClanCommand(10, ClanManager.Instance.m_requestList[_dataIndex].UserID, string.Empty, string.Empty, true);
			break;
            case eClanListType.SEARCH:
                if (!existClan)
                    ClanManager.Instance.Send_ClanCommand(1, ClanManager.Instance.m_searchList[_dataIndex].ClanID, string.Empty, string.Empty, true);
                break;
		}
	}

    /// <summary>
    /// Second row-button action: on Members it asks to confirm a kick, and on Confirm it denies the
    /// request at once with command 11.
    /// </summary>
    void ButtonClickObject_1(int _dataIndex)
    {
        // KickConfirm runs later from the popup, so it reads the member from this stored index.
        curDataIndex = _dataIndex;

        switch ((eClanListType)tabIndex)
        {
            case eClanListType.CLAN_MEMBER:
                string s = string.Format(Localization.Get("Kick Msg"), ClanManager.Instance.m_memberList[_dataIndex].NickName);
                GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, s, KickConfirm);
                break;
            case eClanListType.RECOMMEND_CLAN:

                break;
            case eClanListType.REQUEST_JOIN:

			break;
            case eClanListType.JOIN_CONFIRM:

                ClanManager.Instance.Send_ClanCommand(11, ClanManager.Instance.m_requestList[_dataIndex].UserID, string.Empty, string.Empty, true);
			break;
            case eClanListType.SEARCH:

			break;
		}
	}

    /// <summary>
    /// Sends the kick (command 12) for the member stored in curDataIndex, and sets the refresh flag
    /// so the next member draw fetches a fresh list.
    /// </summary>
    public void KickConfirm()
    {
        refresh_ClanMember = true;
        ClanManager.Instance.Send_ClanCommand(12, ClanManager.Instance.m_memberList[curDataIndex].UserID, string.Empty, string.Empty, true);
    }

    /// <summary>
    /// Opens chat and sets a whisper to the row's player, an applicant on Confirm or a member on
    /// Members; other tabs do nothing.
    /// </summary>
    void ButtonClickObject_2(int _dataIndex)
    {
        switch ((eClanListType)tabIndex)
        {
            case eClanListType.CLAN_MEMBER:
            case eClanListType.JOIN_CONFIRM:
                string nick = (eClanListType)tabIndex == eClanListType.JOIN_CONFIRM
                    ? ClanManager.Instance.m_requestList[_dataIndex].NickName
                    : ClanManager.Instance.m_memberList[_dataIndex].NickName;
                GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_Chatting();
                DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Chatting).GetComponent<UI_ConsoleWindow>().SetWhisperNick(nick);
                
                break;
        }
    }

    public void StartTossUI()
    {
        set_toss.gameObject.SetActive(true);
    }

    public void CloseTossUI()
    {
        set_toss.gameObject.SetActive(false);
    }

    int tossID = 0;
    /// <summary>
    /// First step of a clan hand-over: looks up the typed nickname with action 2101 and continues
    /// in Search_CB.
    /// </summary>
    public void SearchNick()
    {
        string nick = set_toss.GetChild(0).GetComponent<UIInput>().value;
        if (string.IsNullOrEmpty(nick))
            return;

        ActionParam actionParam = new ActionParam();
        actionParam["friendUserId"] = 0;
        actionParam["friendNickName"] = nick;
        actionParam["RequestType"] = 2;
        actionParam["KnightDataType"] = 0;
        GameAction.Send(2101, actionParam, false, Search_CB);
    }
    /// <summary>
    /// A non-zero resultCode ends the hand-over quietly. On success the found user's ID is stored
    /// in tossID and the hand-over is sent at once.
    /// </summary>
    public void Search_CB(eNetReceiveType type, GameAction gameAction)
    {
        ActionResult actionResult = gameAction.GetResponseData();
        int resultCode = (int)actionResult["resultCode"];
        if (resultCode != 0) return;

        int UserId = (int)actionResult["UserId"];
        tossID = UserId;

        ButtonToss();
    }
    
    public Transform set_toss;
    /// <summary>
    /// Sends command 13 with tossID; a tossID of 0, the value after OnStartUI, sends nothing.
    /// </summary>
    void ButtonToss()
    {
        Debug.Log("tossID : " + tossID);
        if (tossID != 0)
            ClanManager.Instance.Send_ClanCommand(13, tossID, string.Empty, string.Empty, true);
    }
}
