/*
 * Drives a clan panel: on start it sends a clan search through ClanManager. SearchClan_CB, given
 * clan data, requests the members for that clan's id. SearchClanMember_CB stores the members and
 * hands the populator one index per member, and RefreshItem later resolves each index to a row
 * showing the nickname. ButtonClickObject_0 sends a user info check for the member at an index,
 * and UIOn_pvp opens the PvP stage through UI_House when the result code is 0.
 */
using TalvoLio;
using UnityEngine;

public class UI_ClanWar : MonoBehaviour
{
    enum eClanListType
    {
        CLAN_MEMBER,      //클랜 멤버 리스트
        RECOMMEND_CLAN,   //클랜 추천 리스트
        REQUEST_JOIN,     //가입 신청중인 내 목록
        JOIN_CONFIRM,     //클랜에 가입 대기중인 리스트 (클랜 마스터만 접근 가능)
        SEARCH,           //클랜 검색 결과 리스트
    }

    const int MAXTAB = 5; //최대 탭 갯수 : 동맹원 정보, 클랜 추천, 가입 요청, 가입 승인, 클랜 검색

    UI_House script_UI_House;
    Transform clanInfo;
    Transform clanInfo_empty;
    Transform tabs;
    public InfiniteListPopulator populator;

    int tabIndex;

    //리스트뷰 Sort 체크 - Clan Member, Recommend는 요청시 다시 Refresh.
    bool refresh_Recommend;
    bool refresh_ClanMember;

    ActionParam curParam;
    System.Collections.Generic.List<ClanMemberData> targetMemberList = new System.Collections.Generic.List<ClanMemberData>();

    void Awake()
    {
        // Child panels are looked up by name once here; ShowClanInfo and the other methods expect
        // them to exist.
        clanInfo = transform.Find("ClanInfo");
        clanInfo_empty = transform.Find("ClanInfo_empty");
        tabs = transform.Find("tabs");
        // Requires a scene object tagged ui with a UI_House component, which is used for the
        // background, the close button and the top bar.
        script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();
    }

    void Start()
    {
        //첫 화면
        SearchClan();
    }

    /// <summary>
    /// OnCloseUI undoes the background pattern and top bar changes made here, but it does not
    /// restore the close button.
    /// </summary>
    void OnStartUI()
    {
        script_UI_House.SetBg_pattern(true, 1);
        script_UI_House.ShowCloseButton(false);
        script_UI_House.HideTopBar(true);
    }

    void OnCloseUI()
    {
        script_UI_House.SetBg_pattern(false, 1);
        script_UI_House.HideTopBar(false);
    }

    public void SearchClan()
    {
        DordeRex.Singleton<ClanManager>.Instance.Send_FindClanData(0, 0, "SampleClan");
    }

    public void SearchClan_CB(ClanBaseData _clanData)
    {
        DordeRex.Singleton<ClanManager>.Instance.Send_FindClanMemberData(0, _clanData.ClanID, string.Empty);
    }

    public void SearchClanMember_CB(System.Collections.Generic.List<ClanMemberData> _memberList)
    {
        // local data
        targetMemberList = _memberList;

        //UI - 리스트뷰 갱신
        System.Collections.Generic.List<int> emptylist = new System.Collections.Generic.List<int>();
        // The populator only receives indexes into targetMemberList, so for 3 members it gets [0,
        // 1, 2]. Rows then read names and user ids from the stored list by those indexes.
        for (int i = 0; i < targetMemberList.Count; ++i)
            emptylist.Add(i);
        populator.InitNew(emptylist, gameObject);
    }

    public void ShowClanInfo(int _cmdType)
    {
        int UID = DordeRex.Singleton<ClanManager>.Instance.GetID();
        // Switches from the empty-state view to the filled info view.
        clanInfo_empty.gameObject.SetActive(false);
        clanInfo.gameObject.SetActive(true);

        string ClanName = (string)DordeRex.Singleton<GuildManager>.Instance.GetData().clanName;
        int UserCount = DordeRex.Singleton<ClanManager>.Instance.m_clanData.UserCount;

        clanInfo.Find("num_CP").GetComponent<UILabel>().text = DordeRex.Singleton<ClanManager>.Instance.m_clanData.Point.ToString();
        clanInfo.Find("txt_clanTitle").GetComponent<UILabel>().text = ClanName;
        clanInfo.Find("num_clanSince").GetComponent<UILabel>().text = DordeRex.Singleton<ClanManager>.Instance.GetJoinTime().ToString("yyyy-MM-dd");
        // Shows members against slots, for example 12/30.
        clanInfo.Find("num_clanMemb").GetComponent<UILabel>().text = UserCount + "/" + DordeRex.Singleton<ClanManager>.Instance.m_clanData.SlotCount.ToString();
        clanInfo.Find("txt_clanMaster").GetComponent<UILabel>().text = "[c][996633]" + Localization.Get("Clan Master") + "[-][/c]" + "   " + DordeRex.Singleton<ClanManager>.Instance.m_clanData.MasterName;
        int FlagIndex = DordeRex.Singleton<ClanManager>.Instance.m_clanData.FlagIndex;
        Debug.Log(FlagIndex);
        clanInfo.Find("icon_clan").GetComponent<UISprite>().spriteName = "guild_flag" + FlagIndex;

        //내가 클랜 마스터라면 해체 버튼, 내가 클랜 마스터가 아니라면 탈퇴 버튼
        if (DordeRex.Singleton<ClanManager>.Instance.IsMaster())
            clanInfo.Find("bt_Break").GetChild(0).GetComponent<UILabel>().text = Localization.Get("Disband");
        else
            clanInfo.Find("bt_Break").GetChild(0).GetComponent<UILabel>().text = Localization.Get("Leave");

        // The last shown clan name is kept in prefs. When the current name differs, the approval
        // message is shown and the new name is saved, so the message does not repeat until the
        // name changes again.
        string LocalClanName = Crypto.GetPrefsString("ClanName", string.Empty);
        if (LocalClanName != ClanName)
        {
            string Message = string.Format(Localization.Get("Approve Msg"), "[c][ff00ff]" + ClanName + "[-][/c]");
            GameManager.Instance.SimpleError(Message);
            Crypto.SetPrefsString("ClanName", ClanName);
        }
    }

    public void SetCurrentButton(ActionParam _param)
    {
        curParam = _param;
    }

    public void RefreshItem(ActionParam _param)
    {
        Transform item = (Transform)_param["item"];
        // dataIndex is one of the values passed to InitNew, that is, a position in
        // targetMemberList.
        int dataIndex = (int)_param["dataIndex"];

        Transform guildLV = item.Find("num_guildLV");
        Transform name = item.Find("name");
        Transform icon_cha = item.Find("icon_cha");
        Transform cha = icon_cha.GetChild(0);
        Transform bt_battle = item.Find("bt_battle");
        Transform slot = item.Find("slot");

        name.GetComponent<UILabel>().text = targetMemberList[dataIndex].NickName;
    }

    void ButtonClickObject_0(int _dataIndex)
    {
        Debug.Log("aaaaa");
        int friendUserId = targetMemberList[_dataIndex].UserID;

        ActionParam param = new ActionParam();
        param["friendUserId"] = friendUserId;
        param["friendNickName"] = string.Empty;
        param["RequestType"] = 1;
        param["KnightDataType"] = 0;

        // UIOn_pvp is passed as the handler for the response.
        GameAction.Send(ActionCode.ClanWar_CheckUserInfo, param, false, UIOn_pvp);
    }

    public void UIOn_pvp(eNetReceiveType type, GameAction gameAction)
    {
        ActionResult actionResult = gameAction.GetResponseData();
        // 1. 유저정보 찾기 : 성공
        int resultCode = (int)actionResult["resultCode"];
        // Any nonzero resultCode stops here without showing a message.
        if (resultCode != 0) return;

        int iPvpUserId = (int)actionResult["UserId"];

        script_UI_House.UIOn_StagePvp();
    }

}
