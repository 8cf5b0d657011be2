/*
 * Caches the signed-in player's clan state in one singleton and wraps the request and response
 * pairs that keep it current. Each Send_ method fills an ActionParam and calls GameAction.Send
 * with a numeric action code and a callback, usually its Recv_ pair. Each Recv_ reads the
 * ActionResult by key, builds data objects, replaces or patches the cached fields, and then tells
 * the clan, clan-raid or clan-war screen to redraw, often only when that screen is open. The
 * player's own clan ID, name and join date are kept in GuildManager's data, and Recv_LoadClanData
 * brings them in line with the server. Recv_LoadClanRaidData writes per-member raid stats only
 * into members already in m_memberList, so the member list must be loaded before the raid data for
 * those stats to show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using TalvoLio;
using Newtonsoft.Json;
using PrinoNia;
using CodeStage.AntiCheat.ObscuredTypes;

namespace TalvoLio
{
    //기사단 정보
    public class ClanManager : DordeRex.Singleton<ClanManager>
    {
        public ClanManager()
        {
            // Calling Clear here means every cached property holds an empty object or list from
            // the start, so callers can read Count or fields before any response has arrived.
            Clear();
        }

        /// <summary>
        /// Filled only by Recv_LoadUserRequestClan, which replaces the whole list on each response.
        /// </summary>
        public List<UserRequestClanData> m_userRequestClanList { get; set; }    //사용자가 클랜에 대한 신청내역

        /// <summary>
        /// Replaced whole by Recv_LoadClanData, but patched in place by Recv_LoadClanRaidData, so
        /// raid and reward fields can come from a later response than the rest.
        /// </summary>
        public ClanBaseData m_clanData { get; set; }                            //클랜정보
        /// <summary>
        /// Order depends on the last step that touched it: server order after a load with the clan
        /// screen closed, level order with master and self moved to the top when it was open,
        /// latest login first after Send_ClanKnightList_Ready, or raid points after
        /// ShortMemberByRaidPoint.
        /// </summary>
        public List<ClanMemberData> m_memberList { get; set; }                  //멤버목록
        /// <summary>
        /// Held newest first: Recv_LoadClanRequestData reverses the server's order before storing
        /// it.
        /// </summary>
        public List<ClanRequestData> m_requestList { get; set; }                //클랜에 신청한 사람들에 대한 정보

        /// <summary>
        /// Only updated when Send_SearchClans ran with its default callback; a caller-supplied
        /// callback bypasses Recv_SearchClans and leaves this list as it was.
        /// </summary>
        public List<ClanSearchData> m_searchList { get; set; }                  //클랜찾기에서 검색된 리스트

        /// <summary>
        /// Replaced whole by Recv_LoadClanRaidData on each raid response.
        /// </summary>
        public ClanRaidData m_raidData { get; set; }                            //클랜레이드정보

        /// <summary>
        /// Swaps in new empty objects rather than nulls, so the member lookups and IsMaster keep
        /// working after a reset and simply find nothing.
        /// </summary>
        public void Clear()
        {
            m_userRequestClanList = new List<UserRequestClanData>();
            m_clanData = new ClanBaseData();
            m_memberList = new List<ClanMemberData>();
            m_requestList = new List<ClanRequestData>();
            m_searchList = new List<ClanSearchData>();
            m_raidData = new ClanRaidData();
        }

        //-------------------------------
        // 본인정보
        //-------------------------------
        public int GetID()
        {
            // Reads the clan ID from GuildManager's data, not from m_clanData, so it reflects the
            // last value Recv_LoadClanData pushed there; 0 is what that method stores when the
            // player has no clan.
            return (int)Singleton<GuildManager>.Instance.GetData().clanID;
        }

        public string GetName()
        {
            // Like GetID, this reads GuildManager's copy, which Recv_LoadClanData only rewrites
            // when the clan ID has changed.
            return (string)Singleton<GuildManager>.Instance.GetData().clanName;
        }

        public DateTime GetJoinTime()
        {
            // The stored join value is a timestamp; Recv_LoadClanData sets it from the clan's
            // RegistTick when the clan changes, and NetTimeUtil turns it into a DateTime.
            DateTime date = NetTimeUtil.TimeFromTimestamp((long)Singleton<GuildManager>.Instance.GetData().clanJoinDate);
            return date;
        }

        public bool IsMaster()
        {
            // Guards only a null m_clanData; after Clear the object is a fresh ClanBaseData whose
            // MasterID is 0, which is compared like any other ID.
            if (m_clanData == null)
                return false;

            // Compares the cached master ID against the signed-in user's ID, so the answer is only
            // as current as the last Recv_LoadClanData.
            return m_clanData.MasterID == Singleton<UserManager>.Instance.UserId;
        }

        public int GetIndex(int _userID)
        {
            // Linear scan that returns the position of the first member with this ID, or -1 when
            // none matches, including when the list is empty.
            int cnt = m_memberList.Count;
            for (int i = 0; i < cnt; i++)
            {
                if (m_memberList[i].UserID == _userID)
                {
                    return i;
                }
            }
            return -1;
        }

        public ClanMemberData FindMemberData(long _userID)
        {
            // Returns the cached object itself, not a copy, so changes made through it show up in
            // m_memberList; Recv_ClanCommand relies on this for command 20. The int UserID is
            // widened to long for the comparison.
            int cnt = m_memberList.Count;
            for (int i = 0; i < cnt; i++)
            {
                if (m_memberList[i].UserID == _userID)
                {
                    return m_memberList[i];
                }
            }
            return null;
        }

        public int GetClanLevel(int _point)
        {
            // Integer division gives one level per 100000 points starting at 1: 0 to 99999 points
            // give level 1, 100000 gives 2, and 250000 gives 250000 / 100000 + 1 = 3.
            return _point / 100000 + 1;
        }

        //------------------------------------------
        // 기사단 정보요청
        //------------------------------------------
        public void Send_RequestClanData()
        {
            // No parameters are sent; the server answers for the player's own clan.
            ActionParam param = new ActionParam();

            // The true argument is the same flag Send_ClanCommand exposes as _hasLoading.
            GameAction.Send(2014, param, true, Recv_LoadClanData);
        }
        /// <summary>
        /// Builds a new ClanBaseData from the response and replaces m_clanData, then syncs
        /// GuildManager's clan identity and the chat guild channel if the clan changed, and redraws
        /// the clan info screen if it is open.
        /// </summary>
        public void Recv_LoadClanData(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            // A new object is filled rather than the old one patched, so fields this response
            // lacks, such as SlotCount and the reward fields, go back to the ClanBaseData defaults
            // (for example SlotCount 30) until Recv_LoadClanRaidData sets the reward fields again.
            ClanBaseData data = new ClanBaseData();
            data.ClanID = (int)UserData["ClanID"];
            data.ClanName = (string)UserData["ClanName"];
            data.Level = (int)UserData["Level"];
            data.Exp = (int)UserData["Exp"];
            data.Point = (int)UserData["Point"];
            data.UserCount = (int)UserData["UserCount"];
            data.MasterID = (int)UserData["MasterID"];
            data.MasterName = (string)UserData["MasterName"];
            data.RegistDateTick = (long)UserData["RegistTick"];
            data.FlagIndex = (int)UserData["FlagIndex"];
            data.PvpPoint = (int)UserData["PvpPoint"];

            data.RaidLevel = (int)UserData["RaidLevel"];
            // RaidPrevPoint is only set here; Recv_LoadClanRaidData leaves it at this value.
            data.RaidPoint = (long)UserData["RaidPoint"];
            data.RaidPrevPoint = (long)UserData["RaidPrevPoint"];
            data.RaidTotalPoint = (long)UserData["RaidTotalPoint"];
            data.RaidStateCount = (int)UserData["RaidStateCount"];
            data.RaidAttackID = (int)UserData["RaidAttackID"];
            // Raid times arrive as timestamps and are stored as DateTime through NetTimeUtil.
            long RaidClearTick = (long)UserData["RaidClearTick"];
            data.RaidClearDate = NetTimeUtil.TimeFromTimestamp(RaidClearTick);

            long RaidAttackTick = (long)UserData["RaidAttackTick"];
            data.RaidAttackDate = NetTimeUtil.TimeFromTimestamp(RaidAttackTick);

            data.LongParam1 = (long)UserData["LongParam1"];
            data.LongParam2 = (long)UserData["LongParam2"];
            data.LongParam3 = (long)UserData["LongParam3"];
            data.LongParam4 = (long)UserData["LongParam4"];
            data.LongParam5 = (long)UserData["LongParam5"];

            data.StrParam1 = (string)UserData["StrParam1"];
            data.StrParam2 = (string)UserData["StrParam2"];
            data.StrParam3 = (string)UserData["StrParam3"];
            data.StrParam4 = (string)UserData["StrParam4"];
            data.StrParam5 = (string)UserData["StrParam5"];

            // m_clanData must be assigned before the comparison below, which reads ClanID from it.
            m_clanData = data;

            // Runs only when the server's clan differs from GuildManager's copy, so repeated
            // refreshes of the same clan do not rejoin the chat channel. Example: a stored ID of 0
            // and a response with ClanID 57 stores 57, the name and the join tick, and logs into
            // guild chat for clan 57.
            if (GetID() != m_clanData.ClanID)
            {
                // 클랜정보가 변경됨
                Singleton<GuildManager>.Instance.GetData().SetClanID(m_clanData.ClanID);
                // The clan's RegistTick is what gets stored as the join date.
                Singleton<GuildManager>.Instance.GetData().SetClanName(m_clanData.ClanName);
                Singleton<GuildManager>.Instance.GetData().SetClanJoinDate(m_clanData.RegistDateTick);

                // ClanID 0 means the response describes no clan, so the guild chat session is
                // closed instead of opened.
                if (m_clanData.ClanID == 0)
                {
                    TNetPacket<NetChat>.Instance.GuildLogout();
                }
                else
                {
                    TNetPacket<NetChat>.Instance.GuildLogin(m_clanData.ClanID);
                }
            }
            // The screen is only redrawn while it is open; otherwise the new data waits in
            // m_clanData for the next time the screen reads it.
            if (Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.Clan))
            {
                // 0 is passed where Recv_ClanCommand passes its command type, so it marks a plain
                // refresh rather than the result of a command.
                Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowClanInfo(0);
            }
        }

        //------------------------------------------
        // 기사단 멤버정보요청
        //------------------------------------------
        public void Send_RequestClanMemberData()
        {
            // No parameters are sent; the server answers with the player's own clan's members.
            ActionParam param = new ActionParam();

            GameAction.Send(2015, param, true, Recv_LoadClanMemberData);
        }
        /// <summary>
        /// Merges two parallel arrays into member records, replaces m_memberList, and, with the
        /// clan screen open, reorders it so the master comes first and the player second before
        /// redrawing; it can also move from the house scene to the Clan scene.
        /// </summary>
        public void Recv_LoadClanMemberData(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            List<ClanMemberData> list = new List<ClanMemberData>();
            ActionResult[] Children_1 = (ActionResult[])UserData["Children_1"];
            ActionResult[] Children_2 = (ActionResult[])UserData["Children_2"];
            // Children_1 and Children_2 are read at the same index, so entry i of each must
            // describe the same member and Children_2 must be at least as long as Children_1, or
            // the indexing throws.
            for (int i = 0; i < Children_1.Length; ++i)
            {
                ActionResult Children_Item_1 = Children_1[i];
                ActionResult Children_Item_2 = Children_2[i];
                ClanMemberData data = new ClanMemberData();
                data.UserID = (int)Children_Item_1["UserID"];
                data.NickName = (string)Children_Item_1["NickName"];
                data.MemberType = (int)Children_Item_1["MemberType"];
                data.Point = (int)Children_Item_1["Point"];

                data.LongParam1 = (long)Children_Item_1["LongParam1"];
                data.LongParam2 = (long)Children_Item_1["LongParam2"];
                data.LongParam3 = (long)Children_Item_1["LongParam3"];

                data.StrParam1 = (string)Children_Item_1["StrParam1"];
                data.StrParam2 = (string)Children_Item_1["StrParam2"];
                data.StrParam3 = (string)Children_Item_1["StrParam3"];

                data.guildLevel = (int)Children_Item_1["guildLevel"];
                data.knightJobType = (int)Children_Item_1["knightJobType"];
                data.knightLevel = (int)Children_Item_1["knightLevel"];

                long loginTick = (long)Children_Item_1["loginTick"];
                data.loginDate = NetTimeUtil.TimeFromTimestamp(loginTick);

                data.PvpPoint = (int)Children_Item_1["PvpPoint"];

                // Raid fields come from the second array; Recv_LoadClanRaidData later overwrites
                // them for members it finds by UserID.
                data.RaidPoint = (long)Children_Item_2["RaidPoint"];
                data.RaidAttackCount = (int)Children_Item_2["RaidAttackCount"];
                data.RaidTotalAtkCount = (int)Children_Item_2["RaidTotalAtkCount"];
                list.Add(data);
            }

            m_memberList = list;
            if (Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.Clan))
            {
                // CompareLevel puts higher guildLevel first; this sorting and the reordering below
                // only happen while the clan screen is open.
                m_memberList.Sort(CompareLevel);

                // The master is taken out before the player, so when the player is the master the
                // second loop finds nothing and only one entry moves to the top.
                int masterID = m_clanData.MasterID;

                ClanMemberData masterData = null;
                for (int i = 0; i < m_memberList.Count; i++)
                {
                    if (m_memberList[i].UserID == masterID)
                    {
                        masterData = m_memberList[i];
                        m_memberList.Remove(masterData);
                        break;
                    }
                }
                int myID = Singleton<UserManager>.Instance.UserId;
                ClanMemberData myData = null;
                for (int i = 0; i < m_memberList.Count; i++)
                {
                    if (m_memberList[i].UserID == myID)
                    {
                        myData = m_memberList[i];
                        m_memberList.Remove(myData);
                        break;
                    }
                }

                // Master goes back in at index 0 and the player at index 1. Example: members
                // [A(level 5), Me(3), M(2)] with master M become [M, Me, A].
                if (masterData != null)
                {
                    m_memberList.Insert(0, masterData);
                }
                if (myData != null)
                {
                    m_memberList.Insert(1, myData);
                }

                Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowMemberList();
            }
            // This check is independent of the screen check above, so arriving from the house
            // scene always leads on to the Clan scene after the list is stored.
            if (Singleton<SceneManager>.Instance.IsHouse())
            {
                GameManager.Instance.MoveScene("Clan");
            }
        }

        //------------------------------------------
        // 기사단 레이드정보요청
        //------------------------------------------
        public void Send_RequestClanRaidData()
        {
            // No parameters are sent; action 2028 is answered with the current raid.
            ActionParam param = new ActionParam();

            GameAction.Send(2028, param, true, Recv_LoadClanRaidData);
        }
        /// <summary>
        /// Updates the raid and reward fields of m_clanData in place, replaces m_raidData, copies
        /// per-member raid stats onto members already cached, and tells the raid screen the load is
        /// done while in the clan scene.
        /// </summary>
        public void Recv_LoadClanRaidData(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            int clanID = (int)UserData["ClanID"];

            // These writes change the existing m_clanData object, so its clan name, level and
            // other fields from Recv_LoadClanData are kept.
            m_clanData.RaidLevel = (int)UserData["RaidLevel"];
            m_clanData.RaidPoint = (long)UserData["RaidPoint"];
            m_clanData.RaidTotalPoint = (long)UserData["RaidTotalPoint"];
            m_clanData.RaidStateCount = (int)UserData["RaidStateCount"];
            m_clanData.RaidAttackID = (int)UserData["RaidAttackID"];
            long RaidClearTick = (long)UserData["RaidClearTick"];
            m_clanData.RaidClearDate = NetTimeUtil.TimeFromTimestamp(RaidClearTick);

            long RaidAttackTick = (long)UserData["RaidAttackTick"];
            m_clanData.RaidAttackDate = NetTimeUtil.TimeFromTimestamp(RaidAttackTick);
            m_clanData.RewardType = (int)UserData["RewardType"];
            m_clanData.RewardCode = (int)UserData["RewardCode"];
            m_clanData.RewardValue = (int)UserData["RewardValue"];

            ClanRaidData data = new ClanRaidData();
            // The clan ID read from the response is stored on the raid record itself.
            data.ClanID = clanID;
            data.MonCode = (int)UserData["MonCode"];
            data.MonLV = (int)UserData["MonLV"];
            data.MonHP = (int)UserData["MonHP"];
            long RegTick = (long)UserData["RegTick"];
            data.RegDate = NetTimeUtil.TimeFromTimestamp(RegTick);
            data.RegUserID = (int)UserData["RegUserID"];
            data.ClearType = (int)UserData["ClearType"];
            data.LongParam1 = (long)UserData["LongParam1"];
            data.LongParam2 = (long)UserData["LongParam2"];
            data.LongParam3 = (long)UserData["LongParam3"];
            m_raidData = data;

            ActionResult[] Children_2 = (ActionResult[])UserData["Children_2"];
            foreach (var _itemData in Children_2)
            {
                int userID = (int)_itemData["UserID"];
                // Members are matched by UserID; entries for users not in m_memberList are
                // dropped, so the member list has to be loaded first for these stats to land.
                ClanMemberData memberData = m_memberList.Find(m => m.UserID == userID);
                if (memberData != null)
                {
                    memberData.RaidPoint = (long)_itemData["RaidPoint"];
                    memberData.RaidAttackCount = (int)_itemData["RaidAttackCount"];
                    memberData.RaidTotalAtkCount = (int)_itemData["RaidTotalAtkCount"];
                }
            }

            // Scene check rather than open-screen check: the raid screen's script is fetched and
            // notified whenever the clan scene is active.
            if (Singleton<SceneManager>.Instance.IsClan())
            {
                Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.ClanRaid).GetComponent<UI_ClanRaid>().LoadDataComplete();
            }
        }

        public void Send_ClanKnightList_Ready()
        {
            // Sorts m_memberList itself, newest login first, so the order the clan screen showed
            // is lost after this call.
            m_memberList.Sort(CompareLoginDate);

            List<int> list = new List<int>();
            // At most 12 IDs are sent: with 30 members only the 12 most recently logged-in go out,
            // with 5 members all 5 do.
            int cnt = Mathf.Min(m_memberList.Count, 12);
            for (int i = 0; i < cnt; i++)
            {
                list.Add(m_memberList[i].UserID);
            }

            // Request type 0 and the player's own clan ID go with the list; an empty member list
            // makes Send_ClanKnightList return without sending anything.
            Send_ClanKnightList(0, GetID(), list);
        }

        /// <summary>
        /// Orders by guildLevel, highest first; it never returns 0, so equal levels are reported as
        /// "a after b".
        /// </summary>
        private int CompareLevel(ClanMemberData a, ClanMemberData b)
        {
            if (a.guildLevel > b.guildLevel)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Orders by loginDate, most recent first; like CompareLevel, equal dates return 1 rather
        /// than 0.
        /// </summary>
        private int CompareLoginDate(ClanMemberData a, ClanMemberData b)
        {
            if (a.loginDate > b.loginDate)
            {
                return -1;
            }
            return 1;
        }

        //------------------------------------------
        // 기사단 가입신청정보요청
        //------------------------------------------
        public void Send_RequestClanRequestData()
        {
            // No parameters are sent; action 2016 is answered with the pending join requests for
            // the player's clan.
            ActionParam param = new ActionParam();

            GameAction.Send(2016, param, true, Recv_LoadClanRequestData);
        }
        /// <summary>
        /// Builds the pending join-request list, stores it reversed, and asks the clan screen to
        /// show it; the screen's script is fetched without first checking that it is open.
        /// </summary>
        public void Recv_LoadClanRequestData(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            List<ClanRequestData> list = new List<ClanRequestData>();
            ActionResult[] Children_1 = (ActionResult[])UserData["Children_1"];
            foreach (var Children_Item_1 in Children_1)
            {
                // ClanID is not set from the response, so each request keeps the constructor's 0.
                ClanRequestData data = new ClanRequestData();
                data.UserID = (int)Children_Item_1["UserID"];
                data.NickName = (string)Children_Item_1["NickName"];

                long registTick = (long)Children_Item_1["registTick"];
                data.RegDate = NetTimeUtil.TimeFromTimestamp(registTick);

                data.guildLevel = (int)Children_Item_1["guildLevel"];
                data.knightJobType = (int)Children_Item_1["knightJobType"];
                data.knightLevel = (int)Children_Item_1["knightLevel"];

                list.Add(data);
            }

            m_requestList = list;
            // Reversal flips the server order; for example, entries received as [R1, R2, R3] are
            // stored as [R3, R2, R1].
            m_requestList.Reverse();
            Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowRequestMemberList();
        }

        //------------------------------------------
        // 기사단 찾기 요청
        //------------------------------------------
        public void Send_RecommandClans(int _recommandCount, Action<eNetReceiveType, GameAction> _callback = null)
        {
            // Recommendation form: command type 0, the wanted count, no clan ID and an empty name.
            Send_SearchClans(0, _recommandCount, 0, string.Empty, _callback);
        }
        public void Send_SearchClanID(int _clanID, Action<eNetReceiveType, GameAction> _callback = null)
        {
            // Lookup by ID: command type 1, count 1, the ID and an empty name.
            Send_SearchClans(1, 1, _clanID, string.Empty, _callback);
        }
        public void Send_SearchClanName(string _clanName, Action<eNetReceiveType, GameAction> _callback = null)
        {
            // Lookup by name: command type 1, count 1, clan ID 0 and the name.
            Send_SearchClans(1, 1, 0, _clanName, _callback);
        }
        /// <summary>
        /// All clan searches go through here as action 2104; the three wrappers above differ only
        /// in the fields they fill.
        /// </summary>
        public void Send_SearchClans(int _cmdType, int _clanCount, int _clanID, string _clanName, Action<eNetReceiveType, GameAction> _callback = null)
        {
            ActionParam param = new ActionParam();
            param["CmdType"] = _cmdType;
            param["ClanCount"] = _clanCount;
            param["ClanID"] = _clanID;
            param["ClanName"] = _clanName;

            // With no callback the reply goes to Recv_SearchClans, which stores m_searchList and
            // redraws the list; a supplied callback receives the raw reply instead and nothing
            // here is updated.
            if (_callback == null)
                _callback = Recv_SearchClans;

            GameAction.Send(2104, param, true, _callback);
        }
        /// <summary>
        /// Rebuilds m_searchList from the reply and picks the clan screen's list to redraw from the
        /// echoed command type.
        /// </summary>
        public void Recv_SearchClans(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            int cmdType = (int)UserData["CmdType"];
            int clanCount = (int)UserData["ClanCount"];
            int clanID = (int)UserData["ClanID"];
            string strClanName = (string)UserData["ClanName"];


            List<ClanSearchData> list = new List<ClanSearchData>();
            ActionResult[] Children_1 = (ActionResult[])UserData["Children_1"];
            foreach (var Children_Item_1 in Children_1)
            {
                ClanSearchData data = new ClanSearchData();
                data.ClanID = (int)Children_Item_1["ClanID"];
                data.ClanName = (string)Children_Item_1["ClanName"];
                data.Level = (int)Children_Item_1["Level"];
                data.Exp = (int)Children_Item_1["Exp"];
                data.Point = (int)Children_Item_1["Point"];
                data.UserCount = (int)Children_Item_1["UserCount"];
                data.SlotCount = (int)Children_Item_1["SlotCount"];
                data.MasterName = (string)Children_Item_1["MasterName"];
                data.RequestFlag = (int)Children_Item_1["RequestFlag"];
                data.FlagIndex = (int)Children_Item_1["FlagIndex"];
                data.PvpPoint = (int)Children_Item_1["PvpPoint"];
                list.Add(data);
            }
            m_searchList = list;

            // The server echoes the command type sent, so 0 (from Send_RecommandClans) shows the
            // recommendation list and any other value, such as the 1 used by the ID and name
            // lookups, shows the search results.
            if (cmdType == 0)
            {
                //추천리스트
                Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowRecommendClanList();
            }
            else
            {
                //검색
                Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowSearchClanList();
            }
        }

        //------------------------------------------
        // 사용자가 기사단에 요청한 정보
        //------------------------------------------
        public void Send_UserRequestClan()
        {
            // No parameters are sent; action 2018 is answered with the clans the player has
            // applied to.
            ActionParam param = new ActionParam();

            GameAction.Send(2018, param, true, Recv_LoadUserRequestClan);
        }
        /// <summary>
        /// Replaces m_userRequestClanList with the clans the player has applied to and asks the
        /// clan screen to list them.
        /// </summary>
        public void Recv_LoadUserRequestClan(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            List<UserRequestClanData> list = new List<UserRequestClanData>();
            ActionResult[] Children_1 = (ActionResult[])UserData["Children_1"];
            foreach (var Children_Item_1 in Children_1)
            {
                UserRequestClanData data = new UserRequestClanData();
                data.ClanID = (int)Children_Item_1["ClanID"];
                data.ClanName = (string)Children_Item_1["ClanName"];

                long RegistTick = (long)Children_Item_1["RegistTick"];
                // Each application's time arrives as a timestamp and is converted with
                // NetTimeUtil.
                data.RegDate = NetTimeUtil.TimeFromTimestamp(RegistTick);
                data.FlagIndex = (int)Children_Item_1["FlagIndex"];

                list.Add(data);
            }

            m_userRequestClanList = list;
            Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowUserRequestClanList();
        }

        /// <summary>
        /// One entry point, action 2105, for all clan commands; the command type picks the action
        /// and the two strings carry whatever text that command needs. Only this method lets the
        /// caller turn off the loading flag.
        /// </summary>
        public void Send_ClanCommand(int _cmdType, int _targetID, string _inputParam1, string _inputParam2, bool _hasLoading = true)
        {
            ActionParam param = new ActionParam();
            param["CmdType"] = _cmdType;
            param["TargetID"] = _targetID;
            param["InputParam1"] = _inputParam1;
            param["InputParam2"] = _inputParam2;

            GameAction.Send(2105, param, _hasLoading, Recv_ClanCommand);
        }
        /// <summary>
        /// Dispatches on the command type the server echoes back; types not listed below are
        /// received and ignored.
        /// </summary>
        public void Recv_ClanCommand(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            int CmdType = (int)UserData["CmdType"];
            int TargetID = (int)UserData["TargetID"];
            string InputParam1 = (string)UserData["InputParam1"];
            string InputParam2 = (string)UserData["InputParam2"];
            string ResultParam1 = (string)UserData["ResultParam1"];
            string ResultParam2 = (string)UserData["ResultParam2"];

            switch (CmdType)
            {
                case 3://기사단탈퇴
                case 1000://강퇴
                    // Leaving or being kicked closes the guild chat session before the screen
                    // shows the result.
                    TNetPacket<NetChat>.Instance.GuildLogout();
                    Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowClanInfo(CmdType);
                    break;
                // A join request, its cancel, and the master's approve, deny and kick: the clan screen
                // shows the result and refreshes its tab (UI_Clan.SetTab).
                case 1:
                case 2:
                case 10:
                case 11:
                case 12:
                    Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowClanInfo(CmdType);
                    break;
                case 13://마스터위임
                    // ResultParam1 fills the placeholder in the localized text, and the message is
                    // shown through the game's direct error popup before the screen refreshes.
                    string msg = string.Format(Localization.Get("Changed Clan Master"), ResultParam1);
                    GameManager.Instance.SimpleError_Direct(msg);
                    Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowClanInfo(CmdType);
                    break;
                case 20://부마승격
                    // TargetID is the member the command acted on; if that member is in the cached
                    // list, LongParam3 is set to 1 on the shared object, so the screen redraw that
                    // follows sees the change without a reload.
                    ClanMemberData data = FindMemberData(TargetID);
                    if (data != null)
                    {
                        data.LongParam3 = 1;
                    }
                    Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Clan).GetComponent<UI_Clan>().ShowClanInfo(CmdType);
                    break;
                case 30://레이드생성
                    // Unlike the clan-screen cases, this notifies the raid screen, and does not
                    // check whether it is open.
                    Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.ClanRaid).GetComponent<UI_ClanRaid>().LoadDataComplete();
                    break;
                case 31://레이드 입장
                    // Only the stage mode is switched here; nothing in this method loads the raid
                    // stage itself.
                    Singleton<StageManager>.Instance.SetStageModeRaid();
                    break;
                case 32://레이드 퇴각
                    break;
            }
        }

        //------------------------------------------
        // 기사단 길드 정보 요청
        //------------------------------------------
        public void Send_FindClanData(int _cmdType, int _findClanID, string _findClanName)
        {
            // Asks, through action 2020, for the basic data of another clan by ID or name; the
            // reply goes to the clan-war screen, not into m_clanData.
            ActionParam param = new ActionParam();
            param["CmdType"] = _cmdType;
            param["FindClanID"] = _findClanID;
            param["FindClanName"] = _findClanName;

            GameAction.Send(2020, param, true, Recv_FindClanData);
        }

        /// <summary>
        /// Builds a ClanBaseData for the found clan and hands it to the clan-war screen; the cached
        /// m_clanData is not touched.
        /// </summary>
        public void Recv_FindClanData(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            int cmdType = (int)UserData["CmdType"];
            ClanBaseData data = new ClanBaseData();
            data.ClanID = (int)UserData["ClanID"];
            data.ClanName = (string)UserData["ClanName"];
            data.Level = (int)UserData["Level"];
            data.Exp = (int)UserData["Exp"];
            data.Point = (int)UserData["Point"];
            data.UserCount = (int)UserData["UserCount"];
            data.MasterID = (int)UserData["MasterID"];
            data.MasterName = (string)UserData["MasterName"];
            data.RegistDateTick = (long)UserData["RegistTick"];
            data.FlagIndex = (int)UserData["FlagIndex"];
            data.PvpPoint = (int)UserData["PvpPoint"];
            // A search that found no clan asks for no members.
            if (type == eNetReceiveType.Success && Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.ClanWar))
            {
                // The clan-war screen receives the freshly built object, so it owns its own copy
                // separate from the cached clan.
                Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.ClanWar).GetComponent<UI_ClanWar>().SearchClan_CB(data);
            }
        }

        //------------------------------------------
        // 기사단 멤버 정보 요청
        //------------------------------------------
        public void Send_FindClanMemberData(int _cmdType, int _findClanID, string _findClanName)
        {
            // Asks, through action 2021, for another clan's member list by ID or name; the reply
            // goes to the clan-war screen only.
            ActionParam param = new ActionParam();
            param["CmdType"] = _cmdType;
            param["FindClanID"] = _findClanID;
            param["FindClanName"] = _findClanName;

            GameAction.Send(2021, param, true, Recv_FindClanMemberData);
        }
        /// <summary>
        /// Builds member records for the other clan and passes them to the clan-war screen when it
        /// is open; m_memberList is not changed.
        /// </summary>
        public void Recv_FindClanMemberData(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            int cmdType = (int)UserData["CmdType"];
            int findClanID = (int)UserData["FindClanID"];
            string strFindClanName = (string)UserData["FindClanName"];

            List<ClanMemberData> list = new List<ClanMemberData>();
            ActionResult[] Children_1 = (ActionResult[])UserData["Children_1"];
            foreach (var Children_Item_1 in Children_1)
            {
                // Only the first array is read, so these records keep the constructor's zero raid
                // fields.
                ClanMemberData data = new ClanMemberData();
                data.UserID = (int)Children_Item_1["UserID"];
                data.NickName = (string)Children_Item_1["NickName"];
                data.MemberType = (int)Children_Item_1["MemberType"];
                data.Point = (int)Children_Item_1["Point"];

                data.LongParam1 = (long)Children_Item_1["LongParam1"];
                data.LongParam2 = (long)Children_Item_1["LongParam2"];
                data.LongParam3 = (long)Children_Item_1["LongParam3"];

                data.StrParam1 = (string)Children_Item_1["StrParam1"];
                data.StrParam2 = (string)Children_Item_1["StrParam2"];
                data.StrParam3 = (string)Children_Item_1["StrParam3"];

                data.guildLevel = (int)Children_Item_1["guildLevel"];
                data.knightJobType = (int)Children_Item_1["knightJobType"];
                data.knightLevel = (int)Children_Item_1["knightLevel"];

                long loginTick = (long)Children_Item_1["loginTick"];
                data.loginDate = NetTimeUtil.TimeFromTimestamp(loginTick);

                data.PvpPoint = (int)Children_Item_1["PvpPoint"];
                list.Add(data);
            }
            // Unlike Recv_FindClanData, this does not check the receive type before handing over
            // the list.
            if (Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.ClanWar))
            {
                Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.ClanWar).GetComponent<UI_ClanWar>().SearchClanMember_CB(list);
            }
        }

        /// <summary>
        /// Sends the IDs whose knights should be shown as action 2108; an empty list returns at
        /// once, so no request goes out and Recv_ClanKnightList is never called.
        /// </summary>
        public void Send_ClanKnightList(int _reqType, int _clanID, List<int> _userIdList)
        {
            if (_userIdList.Count <= 0)
            {
                return;
            }
            ActionParam param = new ActionParam();
            param["ReqType"] = _reqType;
            param["ClanID"] = _clanID;
            // Json.NET turns the list into a JSON array string, for example [12,40,7], which the
            // server receives as one text field.
            string strUserIdList = JsonConvert.SerializeObject(_userIdList);
            param["StrUserIdList"] = strUserIdList;

            GameAction.Send(2108, param, true, Recv_ClanKnightList);
        }
        /// <summary>
        /// Turns each returned entry into a KnightPlayer with its equipment, costumes and weapon
        /// level, then hands the whole list to the Cha_Control_Clan component on the object tagged
        /// "Player", which must exist in the scene.
        /// </summary>
        public void Recv_ClanKnightList(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();

            int reqType = (int)UserData["ReqType"];
            int clanID = (int)UserData["ClanID"];
            ActionResult[] Children_1 = (ActionResult[])UserData["Children_1"];

            List<KnightPlayer> list = new List<KnightPlayer>();
            for (int i = 0; i < Children_1.Length; i++)
            {
                ActionResult itemData = Children_1[i];
                int userID = (int)itemData["UserID"];
                int code = (int)itemData["Code"];
                int knightLevel = (int)itemData["knightLevel"];

                int weaponLevel = (int)itemData["weaponLevel"];
                int equipCode1 = (int)itemData["equipCode1"];
                int equipCode2 = (int)itemData["equipCode2"];
                int equipCode3 = (int)itemData["equipCode3"];
                int equipCode4 = (int)itemData["equipCode4"];
                int equipCode5 = (int)itemData["equipCode5"];

                int costumeCode1 = (int)itemData["costumeCode1"];
                int costumeCode2 = (int)itemData["costumeCode2"];
                int costumeCode3 = (int)itemData["costumeCode3"];
                int costumeCode4 = (int)itemData["costumeCode4"];

                // The knight is created with an empty name; the level is narrowed from int to
                // short for the constructor.
                KnightPlayer player = new KnightPlayer(SceneControlType.Player, userID, code, string.Empty, (short)knightLevel);
                // An equipment code of 0 means the slot is empty and nothing is equipped; the five
                // codes map in order to weapon, gauntlet, armor, headgear and crest.
                if (equipCode1 != 0)
                {
                    player.myEquip.NewEquipItem(0, (int)eCatalogKind.Equip_Weapon, equipCode1);
                }
                if (equipCode2 != 0)
                {
                    player.myEquip.NewEquipItem(0, (int)eCatalogKind.Equip_Gauntlet, equipCode2);
                }
                if (equipCode3 != 0)
                {
                    player.myEquip.NewEquipItem(0, (int)eCatalogKind.Equip_Armor, equipCode3);
                }
                if (equipCode4 != 0)
                {
                    player.myEquip.NewEquipItem(0, (int)eCatalogKind.Equip_Headgear, equipCode4);
                }
                if (equipCode5 != 0)
                {
                    player.myEquip.NewEquipItem(0, (int)eCatalogKind.Equip_Crest, equipCode5);
                }

                // Costume codes are applied as received, including 0, with no empty-slot check.
                player.SetEquipCode1(costumeCode1);
                player.SetEquipCode2(costumeCode2);
                player.SetEquipCode3(costumeCode3);
                player.SetEquipCode4(costumeCode4);

                // Weapon level is applied after the equipment is created, and userID is set again
                // on the player after construction.
                player.ChangeWeaponLevel(weaponLevel);
                player.userID = userID;
                list.Add(player);
            }
            // Unity's FindWithTag returns null when no object has the tag, so without a "Player"
            // object this line throws.
            GameObject.FindWithTag("Player").GetComponent<Cha_Control_Clan>().LoadAllKnightsFinish(list);
        }

        /// <summary>
        /// Sorts m_memberList in place by raid points, highest first, replacing whatever order the
        /// clan screen had set.
        /// </summary>
        public void ShortMemberByRaidPoint()
        {
            m_memberList.Sort(CompareRaidPoint);
        }

        private int CompareRaidPoint(ClanMemberData a, ClanMemberData b)
        {
            // Comparing b to a reverses the natural order: points [500, 1200, 800] sort to [1200,
            // 800, 500], and equal points return 0.
            return b.RaidPoint.CompareTo(a.RaidPoint);
        }

        public string FindClanMemberNickName(int _userID)
        {
            // Returns the first matching member's nickname, or an empty string when the ID is not
            // in the cached list.
            for (int i = 0; i < m_memberList.Count; i++)
            {
                if (_userID == m_memberList[i].UserID)
                {
                    return m_memberList[i].NickName;
                }
            }
            return string.Empty;
        }

        public void Send_LoadClanUserData()
        {
            ActionParam param = new ActionParam();
            // The clan ID comes from GuildManager rather than m_clanData, so it matches what GetID
            // reports.
            param["ClanID"] = Singleton<GuildManager>.Instance.GetClanID();

            GameAction.Send(2026, param, true, Recv_LoadClanUserData);

        }
        /// <summary>
        /// Collects each child's BuildReward value in server order and passes the list to the
        /// UI_ClanScene component on the object tagged "ui".
        /// </summary>
        public void Recv_LoadClanUserData(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult UserData = gameAction.GetResponseData();
            int argClanID = (int)UserData["ClanID"];
            ActionResult[] Children_1 = (ActionResult[])UserData["Children_1"];

            List<int> results = new List<int>();
            foreach (var result in Children_1)
            {
                int BuildReward = (int)result["BuildReward"];
                results.Add(BuildReward);
            }
            int LoginReward = (int)UserData["LoginReward"];

            GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>().Recv_LoadClanUserData(results);
        }
    }

    //기사단 기본 정보
    public class ClanBaseData
    {
        /// <summary>
        /// Gives a clan with no data yet a usable state: ID 0, level 1, a capacity of 30, the
        /// current time as creation tick, and DateTime.MinValue for raid times that have not
        /// happened.
        /// </summary>
        public ClanBaseData()
        {
            ClanID = 0;
            ClanName = string.Empty;
            Level = 1;
            Exp = 0;
            Point = 0;
            UserCount = 0;
            // Recv_LoadClanData does not set SlotCount, so the cached clan keeps this 30; only
            // search results carry a server value.
            SlotCount = 30;
            MasterID = 0;
            MasterName = string.Empty;
            // NowTimeStamp is a timestamp, the same form Recv_LoadClanData later stores from
            // RegistTick.
            RegistDateTick = NetTimeUtil.NowTimeStamp;
            FlagIndex = 0;
            PvpPoint = 0;

            RaidLevel = 0;
            RaidPoint = 0;
            RaidPrevPoint = 0;
            RaidTotalPoint = 0;
            RaidStateCount = 0;
            RaidAttackID = 0;
            RaidClearDate = DateTime.MinValue;
            RaidAttackDate = DateTime.MinValue;
            LongParam1 = 0;
            LongParam2 = 0;
            LongParam3 = 0;
            LongParam4 = 0;
            LongParam5 = 0;
            StrParam1 = string.Empty;
            StrParam2 = string.Empty;
            StrParam3 = string.Empty;
            StrParam4 = string.Empty;
            StrParam5 = string.Empty;

            RewardType = 0;
            RewardCode = 0;
            RewardValue = 0;
        }

        public int ClanID { get; set; }            //기사단 ID
        public string ClanName { get; set; }        //기사단 이름

        public int Level { get; set; }              //기사단 레벨
        public int Exp { get; set; }                //기사단 경험치
        public int Point { get; set; }              //기사단 점수

        public int UserCount { get; set; }          //현재 가입 인원
        public int SlotCount { get; set; }          //정원

        public int MasterID { get; set; }           //마스터ID
        public string MasterName { get; set; }      //마스터닉네임

        /// <summary>
        /// A raw timestamp, unlike the raid dates below, which are stored already converted to
        /// DateTime.
        /// </summary>
        public long RegistDateTick { get; set; }    //생성일시

        public int FlagIndex { get; set; }          //국가 FlagIndex
        public int PvpPoint { get; set; }           //PVP점수

        public int RaidLevel { get; set; }          //클랜 Raid 레벨
        public long RaidPoint { get; set; }         //클랜 Raid 점수
        public long RaidPrevPoint { get; set; }     //클랜 Prev점수
        public long RaidTotalPoint { get; set; }    //클랜 Raid 총점수
        public int RaidStateCount { get; set; }     //클랜 Raid 진행 횟수
        /// <summary>
        /// Filled from RaidAttackID in both the clan and the raid responses.
        /// </summary>
        public int RaidAttackID { get; set; }
        public DateTime RaidClearDate { get; set; } //클랜 Raid 완료일시
        public DateTime RaidAttackDate { get; set; }//클랜 Raid 공격일시
        public long LongParam1 { get; set; }        //Long파라미터1
        public long LongParam2 { get; set; }        //Long파라미터2
        public long LongParam3 { get; set; }        //Long파라미터3
        public long LongParam4 { get; set; }        //Long파라미터4
        public long LongParam5 { get; set; }        //Long파라미터5

        public string StrParam1 { get; set; }       //String파라미터1
        public string StrParam2 { get; set; }       //String파라미터2
        public string StrParam3 { get; set; }       //String파라미터3
        public string StrParam4 { get; set; }       //String파라미터4
        public string StrParam5 { get; set; }       //String파라미터5

        /// <summary>
        /// The three reward fields are set only by Recv_LoadClanRaidData; Recv_LoadClanData resets
        /// them to 0 when it replaces the object.
        /// </summary>
        public int RewardType { get; set; }         //보상 타입
        public int RewardCode { get; set; }         //보상코드
        public int RewardValue { get; set; }        //보상값
    }

    //기사단 멤버 정보
    public class ClanMemberData
    {
        /// <summary>
        /// Defaults hold until a response overwrites them; loginDate starts at the local time when
        /// the object is made.
        /// </summary>
        public ClanMemberData()
        {
            UserID = 0;
            NickName = string.Empty;
            MemberType = 0;
            Point = 0;
            LongParam1 = 0;
            LongParam2 = 0;
            LongParam3 = 0;
            StrParam1 = string.Empty;
            StrParam2 = string.Empty;
            StrParam3 = string.Empty;

            guildLevel = 1;
            knightJobType = 1;
            knightLevel = 1;
            loginDate = DateTime.Now;
            PvpPoint = 0;

            RaidPoint = 0;
            RaidAttackCount = 0;
            RaidTotalAtkCount = 0;
        }

        public int UserID { get; set; }         //ID
        public string NickName { get; set; }    //닉네임
        public int MemberType { get; set; }     //멤버타입 (1:기사, 2:종사, 3:부마, 4:기사단장)
        public int Point { get; set; }          //점수
        public long LongParam1 { get; set; }        //Long파라미터1
        public long LongParam2 { get; set; }        //Long파라미터2
        /// <summary>
        /// Recv_ClanCommand sets this to 1 on the target member for command 20.
        /// </summary>
        public long LongParam3 { get; set; }        //Long파라미터3
        public string StrParam1 { get; set; }       //String파라미터1
        public string StrParam2 { get; set; }       //String파라미터2
        public string StrParam3 { get; set; }       //String파라미터3

        public int guildLevel { get; set; }     //기사단 레벨
        public int knightJobType { get; set; }  //기사 직업
        public int knightLevel { get; set; }    //기사 레벨
        public System.DateTime loginDate { get; set; }//로그인일시
        public int PvpPoint { get; set; }       //PVP점수

        /// <summary>
        /// Raid fields come from the second array in Recv_LoadClanMemberData and are updated by
        /// Recv_LoadClanRaidData; CompareRaidPoint sorts on RaidPoint.
        /// </summary>
        public long RaidPoint { get; set; }     //Raid누적값
        public int RaidAttackCount { get; set; }//Raid공격횟수
        /// <summary>
        /// Filled together with RaidAttackCount from the same raid entries.
        /// </summary>
        public int RaidTotalAtkCount { get; set; }
    }

    //기사단 가입 요청들
    public class ClanRequestData
    {
        /// <summary>
        /// RegDate starts at the local time when the object is made and is replaced by the server's
        /// registTick when loaded.
        /// </summary>
        public ClanRequestData()
        {
            ClanID = 0;
            UserID = 0;
            NickName = string.Empty;
            RegDate = DateTime.Now;

            guildLevel = 1;
            knightJobType = 1;
            knightLevel = 1;
        }

        /// <summary>
        /// Left at 0 by Recv_LoadClanRequestData, which does not read a clan ID for each request.
        /// </summary>
        public int ClanID { get; set; }         //기사단 ID
        public int UserID { get; set; }         //ID
        public string NickName { get; set; }    //닉네임
        public DateTime RegDate { get; set; }   //요청일자

        public int guildLevel { get; set; }     //기사단 레벨
        public int knightJobType { get; set; }  //기사 직업
        public int knightLevel { get; set; }    //기사 레벨
    }
}
