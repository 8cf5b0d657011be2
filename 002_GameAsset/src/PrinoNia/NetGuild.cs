/*
 * Handles the client side of user, guild, build, mail and friend network traffic. Send_ methods
 * pack values into an ActionParam and pass GameAction.Send an action id together with the Recv_
 * method that reads the reply. Each Recv_ method pulls fields out of the ActionResult body by
 * string key and pushes them into singleton managers, GameManager or open UI screens. Several
 * receivers compare resultCode with eResultCode.success first and return silently on any other
 * value, so a failed call leaves client state untouched. Login times arrive through
 * Recv_ServerNotify into UserManager and through Recv_GameLoginCheck into player prefs and
 * GuildManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using DordeRex;
using TalvoLio;
using PacketModel;

namespace PrinoNia
{
    /// <summary>
    /// Holds only static methods and no fields, so each call works solely through its arguments and
    /// the global singletons.
    /// </summary>
    public class NetGuild
    {
        /// <summary>
        /// Finishes account creation: a non-success result code or a null or empty nickname ends
        /// the handler with no feedback, and only a valid reply starts a new game under the
        /// nickname the server returned.
        /// </summary>
        public static void Recv_CreateUser(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }

            string nickName = (string)_body["resNickName"];
            if(String.IsNullOrEmpty(nickName) == true)
            {
                return;
            }

            // 보상코드
            int nRewardCode = (int)_body["resRewardCode"];

            GameManager.Instance.NewStart(nickName);
        }

        public static void Call_GameReservation()
        {
            // Builds a reward request of the game-reservation type with isSave set, then hands it
            // to RewardManager.Create with null for both trailing arguments.
            CUserRewardPacket sent_packet = new PacketModel.CUserRewardPacket();
            sent_packet.reqType = (int)eUserRewardType.gamereservation;
            sent_packet.isSave = true;
            Singleton<RewardManager>.Instance.Create(sent_packet, null, null);
        }

        //유저 미션 정보 요청
        public static void Send_UserTask(int _clientCode)
        {
            // Sends the caller's client code with the server code fixed at 0; the reply is routed
            // to Recv_UserTask.
            ActionParam param = new ActionParam();

            param["clientCode"] = _clientCode;

            //서버에서 넘어온 유저의 mission ID
            param["serverCode"] = 0;

            GameAction.Send((int)eNetActionType.UserTaskRequest, param, false, Recv_UserTask);
        }

        /// <summary>
        /// Reads the client and server codes; the login that asked for them goes on to the House.
        /// </summary>
        public static void Recv_UserTask(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int ClientCode = (int)_body["ClientCode"];
            int ServerCode = (int)_body["ServerCode"];
            // The scene change happens on every reply, whatever codes were read above and without
            // any result-code check.
            GameManager.Instance.MoveScene("House");
        }


        /// <summary>
        /// Reads the client notify type from the reply and takes no further action on it.
        /// </summary>
        public static void Recv_ClientNotify(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int CientNotifyType = (int)_body["CientNotifyType"];
        }

        /// <summary>
        /// Dispatches a server push by ServerNotifyType; every field is read up front for every
        /// type, but only ServerDateTick is checked for presence first.
        /// </summary>
        public static void Recv_ServerNotify(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int ServerNotifyType = (int)_body["ServerNotifyType"];
            long nParam1 = (long)_body["nParam1"];
            long nParam2 = (long)_body["nParam2"];
            long nParam3 = (long)_body["nParam3"];
            string strParam1 = (string)_body["strParam1"];
            string strParam2 = (string)_body["strParam2"];
            DateTime serverTime = (DateTime)_body["ServerDateTime"];

            // Stays 0 when the reply carries no tick, which the Login case treats as a signal to
            // use ServerDateTime instead.
            long serverTimeTick = 0;
            if (_body["ServerDateTick"] != null)
            {
                serverTimeTick = (long)_body["ServerDateTick"];
            }

            // Notify types not listed in this switch are ignored.
            switch (ServerNotifyType)
            {
                case (int)eServerNotifyType.Login:
                    
                    // A nonzero tick wins over the DateTime field; a tick of 0 or a missing tick
                    // falls back to serverTime as sent.
                    if (serverTimeTick != 0)
                    {
                        DateTime serverDateTime = NetTimeUtil.TimeFromTimestamp(serverTimeTick);
                        Singleton<UserManager>.Instance.SetServerLoginTime(serverDateTime);
                    }
                    else
                    {
                        Singleton<UserManager>.Instance.SetServerLoginTime(serverTime);
                    }
                    break;

                case (int)eServerNotifyType.Chat:
                    // Only acted on while still in the Login scene, so a chat notify arriving
                    // later does not reconnect chat or repeat the data check and push-info send.
                    if (Singleton<SceneManager>.Instance.GetScene() == eSceneType.Login)
                    {
                        // Connects the chat channel with the current user id and clan id before
                        // the data check and push info are sent.
                        TNetPacket<NetChat>.Instance.Connect(Singleton<UserManager>.Instance.UserId, Singleton<ClanManager>.Instance.GetID());
                        GameManager.Instance.DataCheck();
                        GameManager.Instance.SendPushInfo();
                    }
                    break;

                case (int)eServerNotifyType.BadUser:
                    GameManager.Instance.LogOut();
                    break;

                // Unlike BadUser and Duplication, an IP block also quits the application after
                // logging out.
                case (int)eServerNotifyType.IpBlock:
                    GameManager.Instance.LogOut();
                    Application.Quit();
                    break;

                case (int)eServerNotifyType.Duplication:
                    GameManager.Instance.LogOut();
                    break;
            }
        }

        /// <summary>
        /// Passes the whole reply body to GuildManager only on success; on failure the guild data
        /// already held is not touched.
        /// </summary>
        public static void Recv_LoadGuild(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }

            Singleton<GuildManager>.Instance.LoadNetData(_body);
        }


        /// <summary>
        /// Unlike the other load handlers this one has no result-code check: it hands the
        /// Children_1 rows straight to BuildManager, with false as the first argument.
        /// </summary>
        public static void Recv_LoadBuild(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int lastGeneratedBuildCode = (int)_body["buildCode"];
            ActionResult[] childResultList = (ActionResult[])_body["Children_1"];

            Singleton<BuildManager>.Instance.LoadNetData(false, childResultList);
        }

        /// <summary>
        /// Save acknowledgements for guild, build, mail and friend only test the result code;
        /// neither outcome changes any client state here.
        /// </summary>
        public static void Recv_SaveGuild(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }
        }


        public static void Recv_SaveBuild(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }
        }


        /// <summary>
        /// Mail data reaches MailManager only when the result code is success.
        /// </summary>
        public static void Recv_LoadMail(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }

            Singleton<MailManager>.Instance.LoadNetData(_body);
        }

        public static void Recv_SaveMail(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }
        }

        /// <summary>
        /// Friend data, like mail, is loaded only on success, with the whole body going to
        /// FriendManager.
        /// </summary>
        public static void Recv_LoadFriend(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }

            Singleton<FriendManager>.Instance.LoadNetData(_body);
        }

        public static void Recv_SaveFriend(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }
        }

        /// <summary>
        /// Sends a login check of the given request type; the reply goes to Recv_GameLoginCheck.
        /// </summary>
        public static void Send_GameLoginCheck(int reqType)
        {
            ActionParam param = new ActionParam();

            param["reqType"] = reqType;

            GameAction.Send((int)eNetActionType.GameLoginCheck, param, true, Recv_GameLoginCheck);
        }

        /// <summary>
        /// Both DateTime values are turned into timestamps and saved through Crypto.SetPrefsLong
        /// under the keys lastLoginTime and gameLoginTime, so they outlive the session. The
        /// today-login time passed to GuildManager is taken from UserManager's current server time
        /// tick rather than from this reply.
        /// </summary>
        public static void Recv_GameLoginCheck(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int reqCode = (int)_body["reqCode"];
            DateTime lastLoginTime = (DateTime)_body["lastLoginTime"];
            DateTime gameLoginTime = (DateTime)_body["gameLoginTime"];
            bool todayFirstLogin = (bool)_body["todayFirstLogin"];

            long timestamp = NetTimeUtil.TimestampFromDateTime(lastLoginTime);
            Crypto.SetPrefsLong("lastLoginTime", timestamp);

            timestamp = NetTimeUtil.TimestampFromDateTime(gameLoginTime);
            Crypto.SetPrefsLong("gameLoginTime", timestamp);

            long todayTimeTick = Singleton<UserManager>.Instance.GetServerTimeTick();
            Singleton<GuildManager>.Instance.SetTodayLoginTime(todayTimeTick, true);

            // OnTodayFirstLogin runs only when the server flags this as the first login today,
            // after the today-login time has already been set.
            if (todayFirstLogin == true)
            {
                Singleton<GuildManager>.Instance.OnTodayFirstLogin();
            }
        }

        /// <summary>
        /// Asks the server to change one guild value; what the int, long and string parameters mean
        /// depends on reqType, and Recv_UpdateGuild reads the reply back under the same four keys.
        /// </summary>
        public static void Send_UpdateGuild(int reqType, int param1, long param2, string param3)
        {
            //클라이언트에서 서버에 저장요청
            ActionParam param = new ActionParam();
            param["ReqType"] = reqType;
            param["IntParam"] = param1;
            param["LongParam"] = param2;
            param["StrParam"] = param3;

            GameAction.Send((int)eNetActionType.GuildUpdate, param, true, Recv_UpdateGuild);
        }

        /// <summary>
        /// Applies a guild update reply with no result-code check, branching on ReqType:
        /// ChangeAssetValue sets one asset chosen by IntParam, RelayData stores relay progress and
        /// refreshes the relay UI, and EquipLevelupData stores up to three level-up indexes from
        /// the child rows. Any other ReqType leaves state unchanged.
        /// </summary>
        public static void Recv_UpdateGuild (eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int reqType = (int)_body["ReqType"];
            int nParam1 = (int)_body["IntParam"];
            long nParam2 = (long)_body["LongParam"];
            string sParam1 = (string)_body["StrParam"];
            List<string> strList = new List<string>();

            // Each child row adds its Value string in order; only the EquipLevelupData branch
            // reads the resulting list.
            ActionResult[] childResultList = (ActionResult[])_body["Children_1"];
            foreach (ActionResult childBody in childResultList)
            {
                string value = (string)childBody["Value"];
                strList.Add(value);
            }

            if (reqType == (int)eUpdateGuildType.ChangeAssetValue)
            {
                // IntParam picks the asset and LongParam carries its new amount, narrowed to int
                // for the currency setters, each of which gets 0 as its second argument.
                switch (nParam1)
                {
                    case eAssetType.Coin1:
                        Singleton<GuildManager>.Instance.SetGold((int)nParam2, 0);
                        break;
                    case eAssetType.Coin2:
                        Singleton<GuildManager>.Instance.SetCash((int)nParam2, 0);
                        break;
                    case eAssetType.Coin3:
                        Singleton<GuildManager>.Instance.SetCoin((int)nParam2, 0);
                        break;
                    case eAssetType.Coin4:
                        Singleton<GuildManager>.Instance.SetRedCube((int)nParam2, 0);
                        break;
                    case eAssetType.Coin5:
                        Singleton<GuildManager>.Instance.SetDiamond((int)nParam2, 0);
                        break;
                    // Hearts take the count from LongParam and the charge time from StrParam
                    // parsed as a long; e.g. LongParam 5 with StrParam "1200" sets 5 hearts and
                    // charge time 1200. A null StrParam converts to 0, while non-numeric text
                    // makes Convert.ToInt64 throw.
                    case eAssetType.StageHeart1:
                        {
                            HiHeartData heartData = Singleton<GuildManager>.Instance.GetData().GetHeartData((int)eHeartType.StageHeart);
                            // A missing heart entry skips the update silently.
                            if (heartData != null)
                            {
                                int heartCount = (int)nParam2;
                                long chargeTime = System.Convert.ToInt64(sParam1);

                                heartData.SetHeart(heartCount);
                                heartData.SetChargeTime(chargeTime, false);
                            }
                        }
                        break;
                    // Same as StageHeart1 but for the event heart slot.
                    case eAssetType.StageHeart2:
                        {
                            HiHeartData heartData = Singleton<GuildManager>.Instance.GetData().GetHeartData((int)eHeartType.EventHeart);
                            if (heartData != null)
                            {
                                int heartCount = (int)nParam2;
                                long chargeTime = System.Convert.ToInt64(sParam1);

                                heartData.SetHeart(heartCount);
                                heartData.SetChargeTime(chargeTime, false);
                            }
                        }
                        break;
                    case eAssetType.GachaPoint:
                        Singleton<GuildManager>.Instance.GetData().SetGachaPoint((int)nParam2);
                        break;
                    case eAssetType.ArenaPoint:
                        Singleton<GuildManager>.Instance.GetData().SetArenaIndex((int)nParam2);
                        break;
                    // The three event entries store LongParam unnarrowed as the tick for box types
                    // A, B and C respectively.
                    case eAssetType.EventTokenCount:
                        Singleton<GuildManager>.Instance.GetData().SetBoxKeyTick((int)eEpicBoxType.A, nParam2);
                        break;
                    case eAssetType.EventBoxCount:
                        Singleton<GuildManager>.Instance.GetData().SetBoxKeyTick((int)eEpicBoxType.B, nParam2);
                        break;
                    case eAssetType.EventKeyCount:
                        Singleton<GuildManager>.Instance.GetData().SetBoxKeyTick((int)eEpicBoxType.C, nParam2);
                        break;
                    // Unknown asset types are ignored.
                    default:
                        break;
                }
            }
            else if (reqType == (int)eUpdateGuildType.RelayData)
            {
                // Relay 달성 갯수를 갱신
                int relayIndex = nParam1;
                // IntParam is the relay count reached and LongParam the receive time; both are
                // stored before any UI is touched, so they update even when no screen shows them.
                Singleton<GuildManager>.Instance.GetData().SetRelayIndex(relayIndex);

                // 릴레이 도전과제 수령 시간을 갱신
                long relaySysTime = nParam2;
                Singleton<GuildManager>.Instance.GetData().SetRelayRecvTick(relaySysTime);

                // The open Present3 popup is refreshed first; only when it is closed and the House
                // scene is active is the House UI, found through the object tagged ui, told
                // instead. In any other scene only the stored data changes.
                if (Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.Present3) == true)
                {
                    Component uiObj = Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Present3);
                    UI_Present3 ui_Present3 = uiObj.GetComponent<UI_Present3>();
                    ui_Present3.ShowUI(relayIndex, relaySysTime);
                }
                else if(Singleton<TalvoLio.SceneManager>.Instance.IsHouse() == true)
                {
                    GameObject uiObj = GameObject.FindWithTag("ui");
                    UI_House uiHouse = uiObj.GetComponent<UI_House>();
                    uiHouse.RelayEventCheck_CB(relayIndex, relaySysTime);
                }
            }
            else if(reqType == (int)eUpdateGuildType.EquipLevelupData)
            {
                // Indexes missing from the child list stay 0; e.g. two rows "3" and "7" give 3, 7
                // and 0, and rows past the third are ignored.
                int levelupindex1 = 0;
                int levelupindex2 = 0;
                int levelupindex3 = 0;

                if (strList.Count >= 1)
                {
                    levelupindex1 = System.Convert.ToInt32(strList[0]);
                }
                if (strList.Count >= 2)
                {
                    levelupindex2 = System.Convert.ToInt32(strList[1]);
                }
                if (strList.Count >= 3)
                {
                    levelupindex3 = System.Convert.ToInt32(strList[2]);
                }

                // All three are set every time, so a shorter list resets the later indexes to 0.
                Singleton<GuildManager>.Instance.GetData().SetLevelupIndex1(levelupindex1);
                Singleton<GuildManager>.Instance.GetData().SetLevelupIndex2(levelupindex2);
                Singleton<GuildManager>.Instance.GetData().SetLevelupIndex3(levelupindex3);

                // The level-up shop is redrawn with the new indexes only if it is already open.
                if (Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.Shop_LevelUp) == true)
                {
                    Component ui = Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Shop_LevelUp);
                    UI_Shop_LevelUp ui_levelup = ui.GetComponent<UI_Shop_LevelUp>();
                    ui_levelup.ShowUI(levelupindex1, levelupindex2, levelupindex3);
                }
            }
        }
    }
}
