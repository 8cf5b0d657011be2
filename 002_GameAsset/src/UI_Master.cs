/*
 * Game-master panel for looking up a player by nickname and acting on them. Start wires the
 * reward-type buttons and shows the item section to Master, hides it from Searcher, and closes the
 * panel for any other level. Search sends a knight-info request, and Search_CB sets searchSuccess
 * and fills userInfo. Supply, Kick, KickOff and Block store the message and show a YES/NO popup.
 * The confirm callbacks then send the command using userNick and txt_msg as stored then. Notice
 * broadcasts directly and needs no search.
 */
using UnityEngine;
using PacketModel;
using TalvoLio;

public class UI_Master : MonoBehaviour
{
    public UIInput input_nick = null;
    public Transform input_itemCode = null;
    public Transform set_itemType = null;
    public Transform iconImg = null;
    public UIInput input_notice = null;
    public UIInput input_msg = null;
    public UILabel userInfo = null;
    /// <summary>
    /// Gates Supply, Kick, KickOff and Block; cleared at the start of every Search.
    /// </summary>
    private bool searchSuccess = false;

    private string userNick = string.Empty;
    /// <summary>
    /// Reward defaults to the Resource type, code 0, count 1.
    /// </summary>
    private int rewardType = (int)C2P_GMC_SendMailItemData.eRewardType.Resource;
    private int rewardCode = 0;
    private int rewardCount = 1;
    /// <summary>
    /// Stored when an action is requested so its confirm callback sends the same text.
    /// </summary>
    private string txt_msg = string.Empty;

    void Start()
    {
        // Each child of the picker's first child is a type button; SetRewardType reads its
        // ButtonHelper index.
        int childCnt = set_itemType.GetChild(0).childCount;
        for (int i = 0; i < childCnt; i++)
        {
            EventDelegate.Add(set_itemType.GetChild(0).GetChild(i).GetComponent<UIButton>().onClick, SetRewardType);
        }

        input_msg.label.text = Localization.Get("chatGuide");
        SetRewardType_show();

        //search only vs Master
        switch (UserManager.Instance.GetGMLevel())
        {
            case GM.GMLv.Master:
                transform.Find("set_item").gameObject.SetActive(true);
                break;
            case GM.GMLv.Searcher:
                transform.Find("set_item").gameObject.SetActive(false);
                break;
            // Any GM level other than Master or Searcher closes the panel at once.
            default:
                UI_Control.Instance.CloseUI(eGUISetID.Master);
                break;
        }
    }

    public void Search()
    {
        if (UserManager.Instance.GetGMLevel() < GM.GMLv.Searcher)
            return;

        // Clearing first means an empty nickname or a failed lookup leaves every gated action
        // disabled.
        searchSuccess = false;

        userNick = input_nick.value;
        if (string.IsNullOrEmpty(userNick))
            return;

        ActionParam _ActionParam = new ActionParam();
        // Looks up by nickname with user ID 0 and only base knight data; the reply arrives
        // asynchronously in Search_CB.
        _ActionParam[PARAM.FRIEND_USER_ID] = 0;
        _ActionParam[PARAM.FRIEND_USER_NICK] = input_nick.value;
        _ActionParam[PARAM.REQUEST_TYPE] = (int)P2C_RESULT_KnightInfo.eREQUESTTYPE.NICKNAME;
        _ActionParam[PARAM.KNIGHT_DATA_TYPE] = (int)P2C_RESULT_KnightInfo.eKNIGHTDATATYPE.ONLY_BASE;
        GameAction.Send(Protocol.KnightInfoRequest, _ActionParam, false, Search_CB);
    }

    public void Search_CB(eNetReceiveType type, GameAction gameAction)
    {
        // A search counts as finished only once the server has accepted the lookup.
        int returnCode = (int)gameAction.GetResponseData()[PARAM.RESULT_CODE];
        // Any non-OK code blanks userInfo and leaves searchSuccess false.
        if (returnCode != (int)C2P_EXT_Invite.eRESULT.P_OK)
        {
            userInfo.text = string.Empty;
            return;
        }
        searchSuccess = true;

        string Data = string.Empty;

        // User Info

        Data += "ID : " + gameAction.GetResponseData()[PARAM.TO_ID_USER_ID] + "\n";
        Data += Localization.Get("Name") + " : " + gameAction.GetResponseData()[PARAM.USER_NICK_NAME] + "\n";
        Data += Localization.Get("Guild Level") + " : " + gameAction.GetResponseData()[PARAM.GUILD_LEVEL] + "\n";
        Data += Localization.Get("Clan Title") + " : " + gameAction.GetResponseData()[PARAM.CLAN_NAME] + "\n";
        Data += "PvpPoint : " + gameAction.GetResponseData()[PARAM.PVP_POINT] + "\n";
        Data += Localization.Get("Last Login") + DordeRex.NetTimeUtil.TimeFromTimestamp((long)gameAction.GetResponseData()[PARAM.LOGIN_TIME]) + "\n\n";
        Data += "Main Character : " + Localization.Get("knight_name_" + gameAction.GetResponseData()[PARAM.KNIGHT_JOB_TYPE]) + "  " + "Lv : " + gameAction.GetResponseData()[PARAM.KNIGHT_LEVEL] + "\n";

        // Converted to int because it feeds GetVIPLevelOther as well as the text.
        int vipPoint = System.Convert.ToInt32(gameAction.GetResponseData()[PARAM.VIP_POINT]);
        int vipLv = GetVIPLevelOther(vipPoint);
        Data += "VIP LV : " + vipLv + "   ( " + vipPoint + " )";

        userInfo.text = Data;
    }

    private int GetVIPLevelOther(int _point)
    {
        // Non-positive points give level 0. Levels 1 to 15 are scanned and the scan stops at the
        // first cost above the points. With costs 10, 50, 100, 60 points gives level 2.
        if (_point <= 0)
            return 0;

        int vip = 0;

        for (int i = 0; i < 15; i++)
        {
            int lv = i + 1;
            int needPoint = HiGuildData.GetVIPCost(lv);

            if (_point >= needPoint)
            {
                vip = lv;
            }
            else
                break;
        }

        return vip;
    }

    void OnOpenMaster()
    {
        // Hides the type picker whenever the panel opens.
        CloseRewardType();
    }
    void OnCloseMaster()
    {
    }
    public void Supply()
    {
        // Supplying items requires Master, stricter than the Searcher level the other actions
        // accept.
        if (UserManager.Instance.GetGMLevel() != GM.GMLv.Master)
            return;
        if(!searchSuccess || string.IsNullOrEmpty(userNick))
        {
            GameManager.Instance.SimpleError("Search Target");
            return;
        }
        txt_msg = input_msg.value;
        if (string.IsNullOrEmpty(txt_msg))
        {
            GameManager.Instance.SimpleError_Direct("Fill message please.");
            return;
        }

        // NGUI colour markup shows the nickname in blue above the reward line.
        string txt = "[c][0000ff]" + userNick + "[-][/c]\n";
        string name = string.Empty;
        // A count of zero or less returns without any popup or message.
        if (rewardCount > 0)
        {
            name = RewardManager.Instance.GetName(rewardType, rewardCode);
            txt += name + "    x " + rewardCount;
        }
        else
        {
            return;
        }

        var actionParam = new ActionParam();
        // The popup receives the count and the reward icon to display.
        actionParam["int"] = rewardCount;
        actionParam["string"] = RewardManager.Instance.GetIconName(rewardType, rewardCode);
        GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, txt, SupplyConfirm, null, actionParam);
    }
    public void SupplyConfirm()
    {
        Debug.Log(userNick + "," + rewardType + "," + rewardCode + "," + rewardCount);
        UserManager.Instance.GMC_SendMailItem(userNick, rewardType, rewardCode, rewardCount, txt_msg);
    }

    private void SetRewardType()
    {
        // The button's index is used directly as the reward type value.
        rewardType = UIButton.current.GetComponent<ButtonHelper>().index;
        CloseRewardType();
        // Copies the icon from the pressed button's first child.
        iconImg.GetComponent<UISprite>().spriteName = UIButton.current.transform.GetChild(0).GetComponent<UISprite>().spriteName;
        SetRewardType_show();
    }

    public void OpenRewardType()
    {
        set_itemType.gameObject.SetActive(true);
    }

    public void CloseRewardType()
    {
        set_itemType.gameObject.SetActive(false);
    }

    void SetRewardType_show()
    {
        switch (rewardType)
        {
            // Only Item, Titem and Etc show the code input; switching type keeps the previous
            // rewardCode.
            case (int)C2P_GMC_SendMailItemData.eRewardType.Item:
            case (int)C2P_GMC_SendMailItemData.eRewardType.Titem:
            case (int)C2P_GMC_SendMailItemData.eRewardType.Etc:
                {
                    input_itemCode.gameObject.SetActive(true);
                } break;
            default:
                {
                    input_itemCode.gameObject.SetActive(false);
                } break;
        }
        transform.Find("set_item/name").GetComponent<UILabel>().text = RewardManager.Instance.GetName(rewardType, rewardCode);
    }

    public void OnSubmit_ItemCount()
    {
        string count = UIInput.current.value;
        // Empty input keeps the previous count; non-numeric text makes Convert.ToInt32 throw
        // FormatException.
        if (!string.IsNullOrEmpty(count))
            rewardCount = System.Convert.ToInt32(count);
    }
    public void OnSubmit_ItemCode()
    {
        string code = UIInput.current.value;
        if (!string.IsNullOrEmpty(code))
            rewardCode = System.Convert.ToInt32(code);
        // Icon and name refresh even when an empty input left the code unchanged.
        string spritename = RewardManager.Instance.GetIconName(rewardType, rewardCode);
        iconImg.GetComponent<UISprite>().spriteName = spritename;
        transform.Find("set_item/name").GetComponent<UILabel>().text = RewardManager.Instance.GetName(rewardType, rewardCode);
    }

    public void Kick()
    {
        if (UserManager.Instance.GetGMLevel() < GM.GMLv.Searcher)
            return;
        // Unlike Supply, these actions only check searchSuccess.
        if (!searchSuccess)
        {
            return;
        }

        txt_msg = input_msg.value;
        if (string.IsNullOrEmpty(txt_msg))
        {
            GameManager.Instance.SimpleError_Direct("Fill message please.");
            return;
        }

        // Red NGUI markup heads the popup, followed by the message.
        string txt = "[" + userNick + "]" + "  [c][ff0000]" + "Kick !" + "[-][/c]" + "\n" + txt_msg;
        GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, txt, KickConfirm);
    }
    public void KickConfirm()
    {
        // Kick confirmation maps to GMC_Chat_Block.
        UserManager.Instance.GMC_Chat_Block(userNick, txt_msg);
    }

    public void KickOff()
    {
        if (UserManager.Instance.GetGMLevel() < GM.GMLv.Searcher)
            return;
        if (!searchSuccess)
        {
            return;
        }

        txt_msg = input_msg.value;
        if (string.IsNullOrEmpty(txt_msg))
        {
            GameManager.Instance.SimpleError_Direct("Fill message please.");
            return;
        }

        string txt = "[" + userNick + "]" + "  [c][ff0000]" + "Kick !" + "[-][/c]" + "\n" + txt_msg;
        GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, txt, KickOffConfirm);
    }
    public void KickOffConfirm()
    {
        // KickOff confirmation maps to GMC_Chat_UnBlock.
        UserManager.Instance.GMC_Chat_UnBlock(userNick, txt_msg);
    }

    public void Block()
    {
        if (UserManager.Instance.GetGMLevel() < GM.GMLv.Searcher)
            return;
        if (!searchSuccess)
        {
            return;
        }

        txt_msg = input_msg.value;
        if (string.IsNullOrEmpty(txt_msg))
        {
            GameManager.Instance.SimpleError_Direct("Fill message please.");
            return;
        }

        string txt = "[" + userNick + "]" + "  [c][ff0000]" + "Block !" + "[-][/c]" + "\n" + txt_msg;
        GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, txt, BlockConfirm);
    }

    public void BlockConfirm()
    {
        // Block confirmation maps to GMC_BlockUser with the stored nickname and message.
        UserManager.Instance.GMC_BlockUser(userNick, txt_msg);
    }

    public void Notice()
    {
        if (UserManager.Instance.GetGMLevel() < GM.GMLv.Searcher)
            return;
        if (string.IsNullOrEmpty(input_notice.value))
            return;

        if (!string.IsNullOrEmpty(input_notice.value))
        {
            // After sending, the input is emptied and deselected so the same notice is not resent
            // by accident.
            PrinoNia.TNetPacket<PrinoNia.NetChat>.Instance.SendNotice(input_notice.value);

            input_notice.value = string.Empty;
            input_notice.isSelected = false;
        }
    }
}
