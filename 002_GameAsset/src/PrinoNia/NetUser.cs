/*
 * Static client-side network calls and their response handlers. Each request method packs named
 * fields into an ActionParam and calls GameAction.Send with a callback, and each handler reads the
 * returned ActionResult to update managers, encrypted prefs, mail, chat and any open UI. The
 * Google, diamond, iOS, OneStore and Zplay billing requests share one verify handler, which
 * records the purchase, applies VIP points, may unlock a character and shows a confirmation popup.
 * A static gift recipient name is set before a purchase and used by the next Google or OneStore
 * verify request. TNetPacket<T> supplies a lazily found-or-created singleton.
 */
using UnityEngine;
using System;

using DordeRex;
using TalvoLio;
using GameAsset;

namespace PrinoNia
{
	/// <summary>
	/// Holds no instance state: every member besides the empty constructor is static, so callers
	/// use the class name directly.
	/// </summary>
	public class NetUser
	{
		/// <summary>
		/// Pending gift recipient shared across calls; null or empty means no gift. The Google and
		/// OneStore verify requests send it in place of their own argument, and those two plus
		/// ReqBillingDiamond reset it to empty after sending.
		/// </summary>
		public static string m_presentUserName { get; set; }

		public NetUser() {

		}

		/// <summary>
		/// Must be called before the verify request is sent for the name to be used; a later call
		/// has no effect on a request already sent.
		/// </summary>
		public static void SetPresentUserName(string _name)
		{
			m_presentUserName = _name;
		}

		/// <summary>
		/// Sends a Google store receipt for server verification and always returns true, because
		/// the real outcome arrives later in ResAndroidBillingVerify. _signature must not be null,
		/// since Replace is called on it.
		/// </summary>
		public static bool ReqBillingAndroidVerify(string _productId, string _originalJson, string _orderId, string _purchaseData, string _signature, int _assetId, string _presentUserName, string _bbm_sessionKey, String _currency)
		{
            ActionParam _action = new ActionParam ();

            // 선물 구매 수령인이 있을 경우만..
            if (!String.IsNullOrEmpty(m_presentUserName))
            {
                // The stored recipient wins over the argument; the argument is sent only when no
                // name was stored.
                _presentUserName = m_presentUserName;
            }

            _action ["OriginalJson"] = _originalJson;
            _action ["ProductID"] = _productId;
            _action ["OrderID"] = _orderId;
            _action ["PurchaseData"] = _purchaseData;
            // Every backslash is removed before sending, so a signature such as a\/b is sent as
            // a/b.
            _action ["Signature"] = _signature.Replace("\\", string.Empty);
            _action ["AssetId"] = _assetId;
            _action ["PresentUserName"] = _presentUserName;
            _action ["UserSessionKey"] = _bbm_sessionKey;
            _action ["Currency"] = _currency;

            // The outcome is handled asynchronously by ResAndroidBillingVerify, the handler shared
            // by the other store requests in this class.
            GameAction.Send((int)eNetSendType.REQ_BILLING_GOOGLE_VERIFY, _action, true, ResAndroidBillingVerify);

			// Resetting after the send makes the stored recipient apply to this one request only,
			// so a later purchase is not sent as a gift.
			if (!String.IsNullOrEmpty(m_presentUserName))
			{
				m_presentUserName = string.Empty;
			}

            return true;
		}

        /// <summary>
        /// Requests a diamond purchase of the given asset and routes the reply to the same verify
        /// handler as the store receipts; always returns true.
        /// </summary>
        public static bool ReqBillingDiamond(int _assetId)
        {
            ActionParam _action = new ActionParam();

            _action["AssetId"] = _assetId;

            GameAction.Send((int)eNetSendType.REQ_BILLING_DIAMOND, _action, true, ResAndroidBillingVerify);
            
            // Clears any pending recipient name even though this request does not send it.
            if (!String.IsNullOrEmpty(m_presentUserName))
            {
                m_presentUserName = string.Empty;
            }

            return true;
        }

        /// <summary>
        /// Shared reply handler for the billing requests. Failures exit early. On success it
        /// records the purchase, refreshes the related open shop screens, updates VIP points,
        /// possibly unlocks a character, shows a confirmation popup and, when present, applies the
        /// new diamond total.
        /// </summary>
        public static void ResAndroidBillingVerify(eNetReceiveType type, GameAction gameAction)
        {
            Debug.Log("~~~~");

            ActionResult _result = gameAction.GetResponseData();
            // Billing replies use the key "Result", while the game data replies below use
            // "resultCode".
            int _resultCode = (int)_result["Result"];

            // These two prefs are emptied before the result is checked, so they are cleared on
            // failure as well as on success.
            Crypto.SetPrefsString("pviItemId", string.Empty);
            Crypto.SetPrefsString("payload", string.Empty);

            // Any nonzero code is a failure. ReqType 1 logs a plain message and returns. ReqType 2
            // grants the reward with an empty string and then falls through to the error log. A
            // missing or other ReqType only logs the error.
            if (_resultCode != 0)
            {
                if (_result.IsExist("ReqType"))
                {
                    int _reqType = (int)_result["ReqType"];

                    if (_reqType == 1)
                    {
                        Debug.Log("[NetUser] ResAndroidBillingVerify. verify fail. resultCode:" + _resultCode);
                        return;
                    }
                    else if (_reqType == 2)
                    {
                        ShopManager.Instance.ZplayIapBillingReward(String.Empty);
                    }
                }

                Debug.LogError("[NetUser] ResAndroidBillingVerify. verify fail. resultCode:" + _resultCode);
                return;
            }

            // The success path requires AssetId and UserVipPoint in the reply, since each is cast
            // directly.
            int _assetId = (int)_result["AssetId"];
            int _vipPoint = (int)_result["UserVipPoint"];

            // The same BuyDate value is passed as both the purchase date and the reward date.
            UserManager.Instance.AddBillingItem(_assetId, (DateTime)_result["BuyDate"], (DateTime)_result["BuyDate"]);

            // The UI refreshes inside the following block run only when the asset table has an
            // entry for this id.
            AssetBillingItem _billingItem = AssetManager.Instance.BillingItem.FindID(_assetId);

            // 선물 바로 수령 하기
            if (_billingItem != null)
            {
                if (_billingItem._rewardType == (int)eRewardType.Montly_Reward)
                {
                    //할인 보상 구매 목록에서 이용권을 구매하면 상품 수령
                    if (UI_Control.Instance.IsOpenUI(eGUISetID.Present3))
                    {
                        // Completes the direct buy on the open Present3 screen for monthly reward
                        // items.
                        UI_Present3 present3 = UI_Control.Instance.GetScriptObj(eGUISetID.Present3).GetComponent<UI_Present3>();
                        present3.DirectBuy_CB();
                    }
                }
                // Only these three innate numbers refresh the tabs of an open level-up shop.
                if (_billingItem._innateNumber == 3000002 || _billingItem._innateNumber == 3000003 || _billingItem._innateNumber == 3000004)
                {
                    //특정 캐릭터 레벨업 4단, 5단 해금일경우
                    if (UI_Control.Instance.IsOpenUI(eGUISetID.Shop_LevelUp))
                    {
                        UI_Shop_LevelUp ui = UI_Control.Instance.GetScriptObj(eGUISetID.Shop_LevelUp).GetComponent<UI_Shop_LevelUp>();
                        ui.SetTab();
                    }
                }

                // An open special wing shop is refreshed for any purchase that has a known billing
                // item.
                if(UI_Control.Instance.IsOpenUI(eGUISetID.Shop_SpecialWing))
                {
                    UI_Shop_SpecialWing ui = UI_Control.Instance.GetScriptObj(eGUISetID.Shop_SpecialWing).GetComponent<UI_Shop_SpecialWing>() as UI_Shop_SpecialWing;
                    ui.RefreshUI();
                }
            }

            // vip 승급일 경우
            if (GuildManager.Instance.GetData().vipPoint == 0 && GameManager.Instance.GetAdjust())
            {
                AdjustEvent adjustEvent = new AdjustEvent("3rfzpa");
                Adjust.trackEvent(adjustEvent);
            }

            GuildManager.Instance.GetData().SetVipPoint(_vipPoint);

            // The object tagged "ui" may lack a UI_House component, which is why the result is
            // null-checked before each refresh.
            UI_House _ui_house = GameObject.FindWithTag("ui").GetComponent<UI_House>();

            if (_ui_house != null)
            {
                _ui_house.RefreshVipLevel();
            }

            // A positive code unlocks a new character; 0 or a negative value skips the block.
            int _characterCode = (int)_result["OpenCharacterCode"];

            if (_characterCode > 0)
            {
                // The player is built with defaults, registered with the manager and saved before
                // any display work.
                KnightPlayer knightPlayer = KnightManager.Instance.GetCreatePlayer(0, _characterCode);
                knightPlayer.SetDefaultKnight(1, 0);

                KnightManager.Instance.CreateKnight(knightPlayer);
                KnightManager.Instance.Save_KnightData(0, (int)knightPlayer.code);

                // The summon cinematic plays only in the house scene; elsewhere the knight is
                // created and saved without being shown.
                if (SceneManager.Instance.IsHouse() == true)
                {
                    Cha_Control_House _control = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();

                    _control.CinemaOn(true);
                    // The knight is loaded 50 units above the origin, and every open UI is closed
                    // before the summon show starts.
                    _control.LoadKnight(-1, knightPlayer, false, false, Vector3.up * 50.0f, 0);
                    KnightManager.Instance.selectPlayer = knightPlayer;

                    UI_Control.Instance.CloseAllUI();

                    Transform summonTransform = knightPlayer.body;

                    if (summonTransform != null)
                    {
                        // The body is moved to the origin before the summon effect uses its
                        // transform.
                        summonTransform.position = Vector3.zero;
                        _control.SummonKnightShow(summonTransform.transform);
                    }

                    knightPlayer.SetThumbnail(false);

                    if (_ui_house != null)
                    {
                        _ui_house.RefreshCharacterSlotAll();
                    }
                }
            }

            // 팝업 출력

            String _goodName = _billingItem._name;

            // When the shop UI exists and is open, it jumps to page 1 and its SetGoodsKind becomes
            // the OK action of the confirmation popup; otherwise the popup has no OK action.
            Transform contents = UI_Control.Instance.GetScriptObj(eGUISetID.Shop);
            UI_Shop main_ui = null;

            if (null != contents)
            {
                main_ui = contents.GetComponent<UI_Shop>() as UI_Shop;
            }

            System.Action okAction = null;

            if (null != main_ui && UI_Control.Instance.IsOpenUI(eGUISetID.Shop))
            {
                main_ui.NextPage(1);
                okAction = main_ui.SetGoodsKind;
            }

            // For item-billing types other than the 30-day reward, the displayed name comes from
            // the shop UI rather than the billing item.
            if (_billingItem._rewardType != (int)eRewardType.Days30_Reward && _billingItem._type == (int)eResourceType.ItemBilling)
            {
                _goodName = main_ui.GetGoodsName();
            }

            // Looks up the "kor_ios" entry with the same innate number. If one exists, its cost is
            // reported as revenue in usd, and a transaction is logged with the highest story
            // stage, for example chapter 3 stage 7 becomes "3 - 7", or an empty string when there
            // is no stage.
            AssetBillingItem _feverTimeItem = AssetManager.Instance.BillingItem.FindItem("kor_ios", _billingItem._innateNumber);

            if (_feverTimeItem != null)
            {
                if (GameManager.Instance.GetAdjust())
                {
                    AdjustEvent feverTimeAdjust = new AdjustEvent("u9xu8s");
                    feverTimeAdjust.setRevenue(Convert.ToDouble(_feverTimeItem._cost), "usd");
                    Adjust.trackEvent(feverTimeAdjust);
                }
                string _storyStageNum = string.Empty;
                AssetStageData _stageData = ScoreManager.Instance.GetHighStageAsset();
                if (_stageData != null)
                {
                    _storyStageNum = _stageData._chapterNum.ToString() + " - " + _stageData._stageNum.ToString();
                }
                GoogleAnalyticsV3.instance.LogTransaction(_feverTimeItem._name, _storyStageNum, _feverTimeItem._cost, 0, 1, "usd");

			}


            // The localized template receives the localized goods name as its only argument.
            String _msg = String.Format (Localization.Get ("confirm_buyBillingItem"), Localization.Get(_goodName));

            GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.CONFIRM, _msg, okAction);

            // UserDiamond is optional; when it is present the diamond total is overwritten with
            // the server value and the house display is refreshed.
            if (_result.IsExist("UserDiamond"))
            {
                int diamond = (int)_result["UserDiamond"];
                GuildManager.Instance.GetData().SetDiamond(diamond);

                if (_ui_house != null)
                {
                    _ui_house.RefreshDiamond(true);
                }
            }
        }

        /// <summary>
        /// Error codes of 10000 or more clear the stored purchase prefs; codes of 9999 or less
        /// leave them in place.
        /// </summary>
        public static void ErrorCallback_Billing_Zplay(int nErrorCode)
        {
            if (nErrorCode > 9999)
            {
                Crypto.SetPrefsString("pviItemId", String.Empty);
                Crypto.SetPrefsString("payload", String.Empty);
            }
        }

        public static void ResAndroidBillingCancel(eNetReceiveType type, GameAction gameAction)
        {
            
        }

		public static void ErrorCallback_BillingAndroidCancel(int nErrorCode)
		{
		}

        /*----------------------------------- 유저 개인 게임 Data ----------------------------------------*/
        public static void Send_LoadUserGameData()
        {
            // Loads game data set 0.
            Send_LoadUserGameData(0);
        }

        /// <summary>
        /// Requests the stored game data entries for the given code; the reply goes to
        /// Recv_LoadGameData.
        /// </summary>
        public static void Send_LoadUserGameData(int _gameCode)
        {
            ActionParam _param = new ActionParam();
            _param["GameDataCode"] = _gameCode;

            GameAction.Send((int)eNetSendType.REQ_LOAD_GAME_DATA, _param, false, Recv_LoadGameData);
        }

        /// <summary>
        /// User 개인 Game Data 수신
        /// </summary>
        /// <param name="type"></param>
        /// <param name="gameAction"></param>
        public static void Recv_LoadGameData(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _result = gameAction.GetResponseData();
            // A nonzero result code, or a missing Children_1 array, leaves every pref and manager
            // unchanged.
            int _resultCode = (int)_result["resultCode"];
            if (_resultCode != 0)
            {
                return;
            }

            int _gameCode = (int)_result["gameDataCode"];
            // Each child carries a Code, a Key and a Value; the received game data code is read
            // but does not affect the loop.
            ActionResult[] _dataArray = (ActionResult[])_result["Children_1"];
            if (_dataArray == null)
            {
                return;
            }

            ActionResult _childResult;
            for (int j = 0; j < _dataArray.Length; j++)
            {
                _childResult = _dataArray[j];
                int dataCode = (int)_childResult["Code"];
                string dataKey = (string)_childResult["Key"];
                string dataValue = (string)_childResult["Value"];

                // Every code except None writes its Key/Value pair into encrypted prefs. Daily2,
                // MaterialShop and RedCube then clear and reload their manager, so the pref must
                // be written first for the reload to see the new value. Unknown codes are stored
                // only.
                switch (dataCode)
                {
                    case (int)GameData.eCode.None:
                        break;

                    case (int)GameData.eCode.Daily2:
                        {
                            Crypto.SetPrefsString(dataKey, dataValue);
                            DailyDungeonManager.Instance.ClearDungeon();
                            DailyDungeonManager.Instance.LoadDungeon();
                        }
                        break;
                    
                    case (int)GameData.eCode.MaterialShop:
                        {
                            Crypto.SetPrefsString(dataKey, dataValue);
                            MaterialShopMng.Instance.ClearShopData();
                            MaterialShopMng.Instance.LoadShopData();
                        }
                        break;

                    case (int)GameData.eCode.RedCube:
                        {
                            Crypto.SetPrefsString(dataKey, dataValue);
                            RedCubeShopMng.Instance.ClearShopData();
                            RedCubeShopMng.Instance.LoadShopData();
                        }
                        break;

                    default:
                        {
                            Crypto.SetPrefsString(dataKey, dataValue);
                        }
                        break;
                }
            }

            // 갱신된 범람의 틈데이터를 갱신합니다.
            if(UI_Control.Instance.IsOpenUI(eGUISetID.ShopMaterial))
            {
                // Refreshes the material shop if it is open. This runs after every successful
                // load, even when no MaterialShop entry arrived.
                Transform _transform = UI_Control.Instance.GetUIObj(eGUISetID.ShopMaterial);
                UI_Shop_Material _script = _transform.GetComponent<UI_Shop_Material>();

                _script.ShowBuyItem();
            }
        }

        /// <summary>
        /// Saves one Code/Key/Value entry through a packet marked as a single-entry save; the reply
        /// goes to Recv_SaveGameData.
        /// </summary>
        public static void Send_SaveGameData(int _dataCode, string _key, string _value)
        {
            PacketModel.CUserDataPacket _dataPacket = new PacketModel.CUserDataPacket();
            _dataPacket._saveType = (int)global::GameData.eSaveType.SaveSingle; // 단일Data 저장 요청

            PacketModel.CUserGameData _saveData = new PacketModel.CUserGameData();
            _saveData.Code = _dataCode;
            _saveData.Key = _key;
            _saveData.Value = _value;

            _dataPacket.dataList.Add(_saveData);

            ActionParam _param = new ActionParam(_dataPacket);

            GameAction.Send((int)eNetSendType.REQ_SAVE_GAME_DATA, _param, true, Recv_SaveGameData);
        }

        public static void Recv_SaveGameData(eNetReceiveType type, GameAction gameAction)
        {
            // Reads the result code; both the success and the failure path return without changing
            // any state.
            ActionResult _result = gameAction.GetResponseData();
            int _resultCode = (int)_result["resultCode"];
            if (_resultCode != 0)
            {
                return;
            }
        }

        /// <summary>
        /// GM킥 유저
        /// </summary>
        /// <param name="type"></param>
        /// <param name="gameAction"></param>
        public static void Recv_KickUser(eNetReceiveType type, GameAction gameAction)
        {
            // The server's text is shown in a confirm popup whose OK button logs the user out.
            ActionResult _result = gameAction.GetResponseData();
            String _msg = (String)_result["Message"];

            GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.CONFIRM, _msg, GameManager.Instance.LogOut);
        }

		/// <summary>
		/// 이용권 구매 완료한 것들에 대한 정보 셋팅
		/// </summary>
		/// <param name="type"></param>
		/// <param name="gameAction"></param>
		public static void Recv_BillingItemBuyList(eNetReceiveType type, GameAction gameAction)
		{
			// Each BuyList entry adds one billing item with its own buy and reward dates; a
			// missing list adds nothing.
			ActionResult _result = gameAction.GetResponseData();
			ActionResult[] _dataArray = (ActionResult[])_result["BuyList"];

            if (_dataArray == null)
            {
                return;
            }

			foreach (var buyItem in _dataArray)
			{
				int assetId = (int)buyItem["AssetID"];
				DateTime buyDate = (DateTime)buyItem["BuyDate"];
				DateTime rewardDate = (DateTime)buyItem["RewardDate"];
				UserManager.Instance.AddBillingItem(assetId, buyDate, rewardDate);
			}

		}



        /// <summary>
        /// 30일 특전 보상을 받은 경우 본 함수가 호출 됨
        /// </summary>
        /// <param name="type"></param>
        /// <param name="gameAction"></param>
        public static void Recv_Days30Reward(eNetReceiveType type, GameAction gameAction)
        {
            // Mail is flagged for refresh only when a BuyList exists, and the single top-level
            // RewardDate is applied to every listed asset.
            ActionResult _result = gameAction.GetResponseData();
            ActionResult[] _dataArray = (ActionResult[])_result["BuyList"];

            if (_dataArray == null)
            {
                return;
            }
            MailManager.Instance.SetUpdateMail();

            DateTime _rewardDate = (DateTime)_result["RewardDate"];

            foreach (var buyItem in _dataArray)
            {
                int _assetId = (int)buyItem["AssetID"];
                int _rewardDays = (int)buyItem["RewardDays"];

                UserManager.Instance.UpdateBillingItemRewardDate(_assetId, _rewardDate);
            }
        }

        /// <summary>
        /// Sends the coupon id under the lowercase key "couponid"; the reply goes to ResCouponUse.
        /// </summary>
        public static void ReqCouponUse(string _couonId)
        {
            ActionParam _action = new ActionParam();

            _action["couponid"] = _couonId;

            GameAction.Send((int)eNetSendType.REQ_COUPON_USE, _action, true, ResCouponUse);
        }

        public static void ResCouponUse(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _result = gameAction.GetResponseData();
            // Each reward becomes a type 6 mail with an empty message and 0 as the duration
            // argument. The option screen is closed and a success popup is shown once per entry,
            // so three rewards produce three popups, while an empty list produces none.
            ActionResult[] _dataArray = (ActionResult[])_result["CouponList"];

            if (_dataArray == null)
            {
                return;
            }

            foreach (var acteveReward in _dataArray)
            {
                int _rewardType = (int)acteveReward["RewardType"];
                int _itemIndex = (int)acteveReward["ItemIndex"];
                int _itemCount = (int)acteveReward["ItemCount"];

                MailManager.Instance.NewMail(6, string.Empty, _rewardType, _itemIndex, _itemCount, 0, true);

                UI_Control.Instance.CloseUI(eGUISetID.OptionInfo);
                
                String _couponRewardSuccess = Localization.Get("couponRewardSuccess");
                GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.CONFIRM, _couponRewardSuccess, null);
            }
        }

        public static void ResEventReward(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _result = gameAction.GetResponseData();
            // Each reward becomes a type 11 mail carrying the server's message.
            ActionResult[] _dataArray = (ActionResult[])_result["RewardList"];

            if (_dataArray == null)
            {
                return;
            }

            foreach (var acteveReward in _dataArray)
            {
                int _eventType = (int)acteveReward["EventType"];
                String _rewardMsg = (String)acteveReward["RewardMsg"];
                int _rewardType = (int)acteveReward["RewardType"];
                int _rewardCode = (int)acteveReward["RewardCode"];
                int _rewardCount = (int)acteveReward["RewardCount"];

				// The duration is 7L*24*3600*1000 = 604,800,000, seven days in milliseconds,
				// computed as a long.
				MailManager.Instance.NewMail(11, _rewardMsg, _rewardType, _rewardCode, _rewardCount, 7L*24*3600*1000, true);
            }
        }

        public static void Recv_GMCommand(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _result = gameAction.GetResponseData();

            // The target name is read only when the result is RESULT_OK; any other result logs an
            // error and nothing else.
            int _resultType = (int)_result["Result"];         // 결과값
            int _commandType = (int)_result["Type"];          // 어떤 타입인지
            String _resultValue1 = (String)_result["ResultValue1"];
            String _resultValue2 = (String)_result["ResultValue2"];
            String _resultValue3 = (String)_result["ResultValue3"];

            int nResult = _resultType;
            switch (nResult)
            {
                case (int)eResultCode.RESULT_OK:
                    {
                        String _targetName = (String)_result["Target"];     // 적용된 유저

                        switch (_commandType)
                        {
                            case (int)GM.Type.Kick:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). Kick setting complete. target:" + _targetName);
                                }
                                break;

                            case (int)GM.Type.Block:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). Block setting complete. target:" + _targetName);
                                }
                                break;

                            case (int)GM.Type.BillingRevert:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). BillingRevert setting complete. target:" + _targetName);
                                }
                                break;

                            case (int)GM.Type.SendMessage:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). SendMessage setting complete. target:" + _targetName);

                                    // Mail is refreshed only when the message targeted this user's
                                    // own nickname.
                                    if (_targetName == UserManager.Instance.NickName)
                                    {
                                        // 우편 갱신 체크 - Server에서 Message삭제를 진행함으로 갱신만 해줌
                                        MailManager.Instance.SetUpdateMail();
                                    }
                                }
                                break;

                            case (int)GM.Type.UserCount:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). UserCount:" + _resultValue1);
                                    // Unity's SendMessage calls a method named ShowUserCount on
                                    // the cheat UI object's components and passes the count string
                                    // to it.
                                    UI_Control.Instance.GetUIObj(eGUISetID.Cheat).SendMessage("ShowUserCount", _resultValue1);
                                }
                                break;

                            case (int)GM.Type.CHEAT_TodayLogin:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). CHEAT_TodayLogin.");
                                }
                                break;

                            case (int)GM.Type.CHEAT_MaxHeart:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). CHEAT_MaxHeart.");
                                }
                                break;

                            case (int)GM.Type.Chat_Block:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). Chat Block!" + _targetName);
                                }
                                break;

                            case (int)GM.Type.Chat_UnBlock:
                                {
                                    Debug.Log("[NetUser] Recv_GMCommand(). Chat UnBlock!" + _targetName);
                                }
                                break;

                            default:
                                {
                                    Debug.LogError("[NetUser] Recv_GMCommand(). command_type wrong. target:" + _targetName);
                                }
                                break;
                        }
                    }
                    break;

                default:
                    {
                        Debug.LogError("[NetUser] Recv_GMCommand(). Fail. result:" + _resultType);
                    }
                    break;

            }
        }

        /// <summary>
        /// Builds and posts a colored chat line announcing an equipment drop. It returns false,
        /// posting nothing, when the nickname is empty or the equip code is unknown, and true once
        /// the line has been posted to both the chat window and the chat history.
        /// </summary>
        public static bool AddChatMsg_GetEquip(String _nickname, int _equipCode, string language_key="")
        {
            if (String.IsNullOrEmpty(_nickname))
            {
                return false;
            }

			AssetEquipData _equipAsset = AssetManager.Instance.EquipList.FindCode(_equipCode);
			if (_equipAsset == null)
			{
				UnityEngine.Debug.LogError("[Recv_ServerMessage] Find not EquipCode! equipCode=" + _equipCode);
				return false;
			}

			// The rarity name comes from the key "item_Rarity" followed by _rarity, while the
			// colored number shown in the message is _grade.
			int _grade = _equipAsset._rarity;

			// NGUI markup: [c] ignores the label tint, [rrggbb] pushes a color, and each part is
			// closed with [-][/c].
			String _colorCode = "[c][ffcc00]";
			String _equipName = TalvoLio.RewardManager.Instance.GetName((int)eResourceType.EquipSlotItem, _equipCode);
			String _rarityName = Localization.Get("item_Rarity" + _grade);
			String _equipGradeColorCode = String.Empty;

			// Unique and mythic grades get one highlight color; every other grade gets the second.
			if (_equipAsset._grade == (int)eSlotState.SLOT_UNIQUE || _equipAsset._grade == (int)eSlotState.SLOT_MITHIC)
			{
				_equipGradeColorCode = "[c][ff00ff]";
			}
			else
			{
				_equipGradeColorCode = "[c][00ffff]";
			}

            // A non-empty language_key replaces the default template "chat_get_equipitem".
            String _languageKey = "chat_get_equipitem";
            if (!String.IsNullOrEmpty(language_key))
            {
                _languageKey = language_key;
            }

            // The template takes four arguments: nickname, colored grade, rarity name, and the
            // equipment name wrapped in [url=code][u]…[/u][/url] so the name becomes a link
            // carrying the equip code.
            String _chatMsg = _colorCode + String.Format(Localization.Get(_languageKey), _nickname, _equipGradeColorCode + _equipAsset._grade + "[-][/c]", _rarityName, "[url=" + _equipAsset._code + "][u]" + _equipName + "[/u][/url]") + "[-][/c]";

            // Mythic items replace the message with a three-argument template:
            // "chat_enchant_equipitem2" when the caller passed "chat_enchant_equipitem", otherwise
            // "chat_get_equipitem2", even if a different custom key was given.
            if (_equipAsset._grade == (int)eSlotState.SLOT_MITHIC)
			{
                _languageKey = "chat_get_equipitem2";

                if (String.Equals(language_key, "chat_enchant_equipitem"))
                {
                    _languageKey = "chat_enchant_equipitem2";
                }

                _chatMsg = _colorCode + String.Format(Localization.Get(_languageKey), _nickname, _rarityName, "[url=" + _equipAsset._code + "][u]" + _equipName + "[/u][/url]") + "[-][/c]";
			}

            TNetPacket<NetChat>.Instance.ShowChatMessage(_chatMsg);
            GameManager.Instance.AddChatString(_chatMsg);

            return true;
        }
			
        public static void Recv_ServerMessage(eNetReceiveType type, GameAction gameAction)
        {
            // Handles a pushed server message. A language key, when present, is localized first;
            // then the message type selects toast, GM chat, equipment, item or equip-message
            // handling. Types matching none of the branches below do nothing more here.
            ActionResult _result = gameAction.GetResponseData();

            int _msgType = (int)_result["msgType"];     // 메시지 타입
            String _msgBody = (String)_result["msgBody"];  // 메시지 내용
            String _nickname = (String)_result["nickName"]; // 닉네임
            String _langKey = (String)_result["langKey"];  // 메시지 키

            // extra Param
            String _param1 = (String)_result["paramStr1"];
            String _param2 = (String)_result["paramStr2"];
            String _param3 = (String)_result["paramStr3"];

            if (!String.IsNullOrEmpty(_langKey))
            {
                String _langMsg = Localization.Get(_langKey);

                // A TOAST type with a key shows the localized text at once; any other type
                // replaces the body with it for the branches below.
                if (_msgType == (int)eServerSendMessageType.TOAST)
                {
                    GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, _langMsg);
                }
                else
                {
                    _msgBody = _langMsg;
                }
            }

            // Shows the body as a toast, but only when the body is not empty.
            if (_msgType == (int)eServerSendMessageType.MOVE_STAGE)
            {
                if (!String.IsNullOrEmpty(_msgBody))
                {
                    GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, _msgBody);
                }

            }
            else if (_msgType == (int)eServerSendMessageType.TOAST_GM)
            {
                // The sender defaults to the localized "mail_sender_1" and is replaced by the
                // nickname when one is sent.
                String _sender = Localization.Get("mail_sender_1");

                if (!String.IsNullOrEmpty(_nickname))
                {
                    _sender = _nickname;
                }

                if (String.IsNullOrEmpty(_msgBody))
                {
                    return;
                }

                // The first line goes to the chat window as-is, then is stripped of NGUI symbols
                // and wrapped in color for the history. paramStr1 to paramStr3 each add one more
                // history line with the same sender, but are not shown in the chat window.
                String _chatMsg = _sender + ": " + _msgBody;
                TNetPacket<NetChat>.Instance.ShowChatMessage(_chatMsg);

                String _colorCode = "[c][ffaa00]";
                _chatMsg = _colorCode + NGUIText.StripSymbols(_chatMsg) + "[-][/c]";
                GameManager.Instance.AddChatString(_chatMsg);

                if (!String.IsNullOrEmpty(_param1))
                {
                    _chatMsg = _sender + ": " + _param1;
                    _chatMsg = _colorCode + NGUIText.StripSymbols(_chatMsg) + "[-][/c]";
                    GameManager.Instance.AddChatString(_chatMsg);
                }

                if (!String.IsNullOrEmpty(_param2))
                {
                    _chatMsg = _sender + ": " + _param2;
                    _chatMsg = _colorCode + NGUIText.StripSymbols(_chatMsg) + "[-][/c]";
                    GameManager.Instance.AddChatString(_chatMsg);
                }

                if (!String.IsNullOrEmpty(_param3))
                {
                    _chatMsg = _sender + ": " + _param3;
                    _chatMsg = _colorCode + NGUIText.StripSymbols(_chatMsg) + "[-][/c]";
                    GameManager.Instance.AddChatString(_chatMsg);
                }


            }
            else if (_msgType == (int)eServerSendMessageType.GET_EQUIP)
            {
                // Needs both a nickname and paramStr1; paramStr1 must be numeric, since
                // Convert.ToInt32 throws on other text, and paramStr2 becomes the language key.
                if (String.IsNullOrEmpty(_nickname))
                {
                    return;
                }

                if (String.IsNullOrEmpty(_param1))
                {
                    return;
                }

                int _equipCode = Convert.ToInt32(_param1);
                AddChatMsg_GetEquip(_nickname, _equipCode, _param2);
            }
            else if (_msgType == (int)eServerSendMessageType.GET_ITEM)
            {
                if (String.IsNullOrEmpty(_nickname))
                {
                    return;
                }

                if (String.IsNullOrEmpty(_param1))
                {
                    return;
                }

				// Unlike equipment, only the unique grade gets the highlight color here; every
				// other grade, mythic included, gets the second color.
				int _itemCode = Convert.ToInt32(_param1);

				AssetItemData _itemAsset = AssetManager.Instance.ItemList.FindCode(_itemCode);
				if(_itemAsset == null)
				{
					UnityEngine.Debug.LogError("[Recv_ServerMessage] Find not ItemCode! code=" + _itemCode);
					return;
				}
				
				String _colorCode = "[c][ffcc00]";
				String _itemName = TalvoLio.RewardManager.Instance.GetName((int)eResourceType.ItemPackage, _itemCode);
				String _itemGradeColorCode=string.Empty;

                if (_itemAsset._grade == (int)eSlotState.SLOT_UNIQUE)
                {
                    _itemGradeColorCode = "[c][ff00ff]";
                }
                else 
                {
                    _itemGradeColorCode = "[c][00ffff]";
                }

				// The item template takes three arguments: nickname, colored grade and item name,
				// with no link markup.
				String _chatMsg = _colorCode + String.Format(Localization.Get ("chat_get_gameitem"), _nickname, _itemGradeColorCode + _itemAsset._grade + "[-][/c]", _itemName) + "[-][/c]";

                TNetPacket<NetChat>.Instance.ShowChatMessage(_chatMsg);
                GameManager.Instance.AddChatString(_chatMsg);
            }
			else if (_msgType == (int)eServerSendMessageType.BESTY_MESSAGE)
			{
				if (String.IsNullOrEmpty(_nickname))
				{
					return;
				}

				if (String.IsNullOrEmpty(_param1))
				{
					return;
				}

				int _equipCode = Convert.ToInt32(_param1);
				AssetEquipData _equipAsset = AssetManager.Instance.EquipList.FindCode(_equipCode);
				if (_equipAsset == null)
				{
					UnityEngine.Debug.LogError("[Recv_ServerMessage] Find not EquipCode! equipCode=" + _equipCode);
					return;
				}

				// Sends the equip code alone, or the code, a space and paramStr2, for example 1234
				// and "5" give "1234 5". An equip code missing from the asset table sends nothing.
				String _equipCodeStr = _equipCode.ToString();
				if(!string.IsNullOrEmpty(_param2))
				{
					_equipCodeStr = string.Format("{0} {1}",_equipCode,_param2);					
				}

				TNetPacket<NetChat>.Instance.SendEquipMessage(_equipCodeStr);
			}
        }

        /// <summary>
        /// The iOS receipt request sends no gift recipient and leaves the stored name untouched;
        /// the reply goes to the shared verify handler.
        /// </summary>
        public static bool ReqBillingIOSVerify(string _productId, string _purchaseData, int _assetId)
        {
            ActionParam _action = new ActionParam();

            _action["ProductID"] = _productId;
            _action["PurchaseData"] = _purchaseData;
            _action["AssetId"] = _assetId;

            GameAction.Send((int)eNetSendType.REQ_BILLING_IOS_VALIDATE, _action, true, ResAndroidBillingVerify);

            return true;
        }

        /// <summary>
        /// Uses the same recipient rule as the Google request: the stored name overrides the
        /// argument and is cleared after sending.
        /// </summary>
        public static bool ReqBillingOneStoreVerify(string _productId, string _txId, string _signData, int _assetId, string _presentUserName)
        {
            ActionParam _action = new ActionParam();

            // 선물 구매 수령인이 있을 경우만..
            if (!String.IsNullOrEmpty(m_presentUserName))
            {
                _presentUserName = m_presentUserName;
            }

            _action["ProductID"] = _productId;
            _action["TxId"] = _txId;
            _action["SignData"] = _signData;
            _action["AssetId"] = _assetId;
            _action["PresentUserName"] = _presentUserName;

            GameAction.Send((int)eNetSendType.REQ_BILLING_ONESTORE_VERIFY, _action, true, ResAndroidBillingVerify);

            if (!String.IsNullOrEmpty(m_presentUserName))
            {
                m_presentUserName = string.Empty;
            }

            return true;
        }

        /// <summary>
        /// ReqNationCode defaults to an empty string; failures of this request reach the ReqType
        /// branch of the shared handler.
        /// </summary>
        public static bool ReqBillingZpayVerify(int _reqType, string _reqOrderId, string _reqNationCode = "")
        {
            ActionParam _action = new ActionParam();

            _action["ReqType"] = _reqType;
            _action["ReqOrderId"] = _reqOrderId;
            _action["ReqNationCode"] = _reqNationCode;

            GameAction.Send((int)eNetSendType.REQ_BILLING_ZPLAY_VERIFY, _action, true, ResAndroidBillingVerify);

            return true;
        }

        /// <summary>
        /// Unlike the other billing requests, the reply goes to ResDiamondPay instead of the shared
        /// verify handler.
        /// </summary>
        public static bool ReqBillingPay3rdVerify(int _productId, int _operatorId, string _transactionId, string _countryCode, int _assetId)
        {
            ActionParam _action = new ActionParam();
         
            _action["ProductId"] = _productId;
            _action["OperatorId"] = _operatorId;
            _action["TransactionId"] = _transactionId;
            _action["CountryCode"] = _countryCode;
            _action["AssetId"] = _assetId;

            GameAction.Send((int)eNetSendType.REQ_BILLING_PAY3RD_VERIFY, _action, true, ResDiamondPay);

            return true;
        }

        public static void ResDiamondPay(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _result = gameAction.GetResponseData();
            int _resultCode = (int)_result["Result"];

            // On failure it returns before the two bluePay prefs are cleared, so they remain set.
            if (_resultCode != 0)
            {
                return;
            }

            // These fields must be present on success, since each is cast directly.
            int diamond = (int)_result["Diamond"];
            
            String _productId = (String)_result["ProductID"];

            DateTime _buyDate = (DateTime)_result["BuyDate"];

            int _assetId = (int)_result["AssetId"];
            String _orderId = (String)_result["OrderId"];

            // The diamond total is overwritten with the server's UserDiamond value only when that
            // key is present.
            if (_result.IsExist("UserDiamond"))
            {
                int _beforeDiamond = GuildManager.Instance.GetDiamond();
                int userDiamond = (int)_result["UserDiamond"];

                GuildManager.Instance.GetData().SetDiamond(userDiamond);

                // UI 갱신 : 별도 처리 필요..
                UI_House _ui_house = GameObject.FindWithTag("ui").GetComponent<UI_House>();
                if (_ui_house != null)
                {
                    _ui_house.RefreshDiamond(true);
                }
            }

            // Reached on every successful reply, whether or not UserDiamond was present.
            Crypto.SetPrefsString("bluePay_tid", String.Empty);
            Crypto.SetPrefsString("bluePay_publisher", String.Empty);
        }

		/// <summary>
		/// 푸쉬 아이디 전송.
		/// </summary>
		/// <param name="inProviderName"></param>
		/// <param name="inRegistrationId"></param>
		public static void Send_PushId(String inProviderName, String inRegistrationId)
		{
            Debug.Log("[NetUser] SendPushId start 1");
			
			// Registers the provider name and registration id with Remove set to false; the
			// removal request uses the same send type and handler.
			ActionParam _action = new ActionParam ();

			_action["ProviderName"] = inProviderName;
			_action["RegistrationId"] = inRegistrationId;
			_action["Remove"] = false;
			
			GameAction.Send((int)eNetSendType.REQ_PUSH_START, _action, true, ResPushId);
            Debug.Log("[NetUser] SendPushId start 2");

        }

        public static void Send_RemovePushId()
        {
            Debug.Log("[NetUser] Send_RemovePushId start 1");

            // Unregisters by sending empty provider and id values with Remove set to true.
            ActionParam _action = new ActionParam();

            _action["ProviderName"] = String.Empty; 
            _action["RegistrationId"] = String.Empty; 
            _action["Remove"] = true;

            GameAction.Send((int)eNetSendType.REQ_PUSH_START, _action, true, ResPushId);
            Debug.Log("[NetUser] Send_RemovePushId start 2");
        }

        /// <summary>
        /// 푸쉬 서버에 등록에 받아옴
        /// </summary>
        /// <param name="type"></param>
        /// <param name="gameAction"></param>
        public static void ResPushId(eNetReceiveType type, GameAction gameAction)
		{
		}	
    }

    /////////////////////////////////////////
    // Share TNetPacket Template

    public class TNetPacket<T> : MonoBehaviour where T : class, new()
    {
        /// <summary>
        /// Cached instance, filled on the first access to Instance.
        /// </summary>
        private static T s_instance;
        public static T Instance
        {
            get
            {
                // Casting to UnityEngine.Object uses Unity's overloaded comparison, so a destroyed
                // component also counts as null and triggers a new lookup.
                if (s_instance as UnityEngine.Object == null)
                {
                    // Reuses an existing component of type T found in the loaded scenes before
                    // creating one.
                    s_instance = FindObjectOfType(typeof(T)) as T;

                    if (s_instance == null)
                    {
                        // Otherwise a new GameObject named after the type is created and T is
                        // added to it as a component.
                        GameObject obj = new GameObject(typeof(T).ToString());
                        s_instance = obj.AddComponent(typeof(T)) as T;
                    }
                }
                return s_instance;
            }

        }
    }

}
