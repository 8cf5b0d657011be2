/*
 * Grants, removes and describes in-game rewards: currencies, equipment, guild items and random
 * gacha equipment. A caller builds a RewardOption through one of the Create overloads. Create
 * checks every entry with IsValidData, then either sends the packet with Send_UserReward or,
 * outside network play, applies it at once with ExcutePacket. Server replies come in through
 * Recv_UserReward, and unrequested server grants through Recv_ServerReward; both rebuild a
 * RewardOption from the response and pass it to ExcutePacket. ExcutePacket applies each entry via
 * ExcuteData, runs request-specific updates in ResultRewardPacket and shows a popup, while
 * sendPacket and action_cb carry state between these calls.
 */
using UnityEngine;
using System.Collections.Generic;
using PrinoNia;
using CodeStage.AntiCheat.ObscuredTypes;
using GameAsset;
using GameObjectExtensions;

using GUI_NAME = eGUISetID;

using RewardOption = PacketModel.CUserRewardPacket;
using RewardData = PacketModel.CRewardData;

namespace TalvoLio
{
	  
	/// <summary>
	/// Other code here reaches it through DordeRex.Singleton&lt;RewardManager&gt;.Instance, and its
	/// fields are instance state, so the pending callback and the send flag are shared by every
	/// caller of that instance.
	/// </summary>
	public class RewardManager : DordeRex.Singleton<RewardManager>
	{
			
		/// <summary>
		/// Single pending callback set by SetCallbackAction and read only by ExcutePacket outside
		/// network play. It is invoked and cleared when every entry succeeded, or cleared without a
		/// call when any entry failed. Setting it again before then replaces the earlier one.
		/// </summary>
		private System.Action action_cb;

		/// <summary>
		/// Set from the network branch of Create after a send and reset to false at the start of
		/// ExcutePacket. Between a send and the next packet processed by ExcutePacket (a local
		/// grant or any server reply), IsSendPacket reports true.
		/// </summary>
		private bool sendPacket;
		//지급시 응답패킷이 필요없는 항목들
		static Dictionary< string, int> alw;
		public RewardManager() {
		}
		//서버타입의 패킷은 서버에서 임의로 지급하는 패킷을 의미한다.
		public bool IsValidData(int eType, long assetCode, int itemCount)
		{
			// Checks whether adding itemCount (positive grants, negative spends) keeps the holding
			// valid. Cases 1 to 6 add itemCount to the matching GuildManager balance and fail
			// below zero after calling the matching GameManager shortage notice. For example,
			// GetGold returning 50 with itemCount -80 gives -30, so ShortGold runs and false is
			// returned. Types with no case pass, and so does a zero count for cases 12 and 20.
			switch(eType) {
			case 1:		
				if (DordeRex.Singleton<GuildManager>.Instance.GetGold() + itemCount < 0)
				{
					GameManager.Instance.ShortGold();
					return false;
				}
				break;
			case 2:	
				if (DordeRex.Singleton<GuildManager>.Instance.GetCash() + itemCount < 0)
				{
					GameManager.Instance.ShortCash();
					return false;
				}
				break;
			case 3:	
				if (DordeRex.Singleton<GuildManager>.Instance.GetCoin() + itemCount < 0)
				{
					GameManager.Instance.ShortMedal();
					return false;
				}
				break;	
			case 4:	
				if (DordeRex.Singleton<GuildManager>.Instance.GetRedCube() + itemCount < 0)
				{
					GameManager.Instance.ShortRedCube();
					return false;
				}
				break;
			case 5:	
				if (DordeRex.Singleton<GuildManager>.Instance.GetDiamond() + itemCount < 0)
				{
					GameManager.Instance.ShortDiamond();
					return false;
				}
				break;	
			case 6:	
				if (DordeRex.Singleton<GuildManager>.Instance.GetClover() + itemCount < 0)
				{
					GameManager.Instance.ShortClover();
					return false;
				}
				break;	
			// A grant defers to InvenManager.IsValidData with the code cast to int. A removal only
			// needs FindItem to find something for the full long assetCode.
			case 12:
				if (itemCount > 0)
				{
					if(! DordeRex.Singleton<InvenManager>.Instance.IsValidData((int)assetCode))
					{
						return false;
					}
				}
				else if (itemCount < 0)
				{
					HiEquipItemData item = DordeRex.Singleton<InvenManager>.Instance.FindItem( assetCode );
					if (item == null)
					{
						return false;
					}
				}
				break;
			// A grant defers to GuildItemManager.IsValidData with the count. A removal needs the
			// held count to cover it: 3 held and itemCount -5 gives -2, so it fails.
			case 20:
				if (itemCount > 0)
				{
					if(! DordeRex.Singleton<GuildItemManager>.Instance.IsValidData((int)assetCode, itemCount))
					{
						return false;
					}
				}
				else if (itemCount < 0)
				{
					int itemCnt = DordeRex.Singleton<GuildItemManager>.Instance.GetItemCodeCount((int)assetCode);
					if (itemCnt + itemCount < 0)
					{

						return false;
					}
				}
				break;
			// A gacha entry only needs its code to exist in the gacha table; the concrete
			// equipment is rolled later.
			case 99:
				if (IsValidGacha((int)assetCode) == false)
				{
					return false;
				}
				break;
			}
			return true;
		}
		/// <summary>
		/// Reports whether a grant would push a holding past a cap. Only cases 1 to 3 have numeric
		/// caps: the balance plus itemCount is compared with 999999999, 999999 and 99999. For
		/// example, GetCash of 999990 plus 20 gives 1000010, so the result is true. Cases 12 and 20
		/// ask their managers, and only for positive counts; every other type returns false.
		/// </summary>
		public bool IsMaxInven(int eType, long assetCode, int itemCount) 
		{
			switch(eType) {
			    case 1:		
					if (DordeRex.Singleton<GuildManager>.Instance.GetGold() + itemCount > 999999999)
					{

						return true;
					}
				    break;
			    case 2:	
				    if (DordeRex.Singleton<GuildManager>.Instance.GetCash() + itemCount > 999999)
					{
				 	 	
						return true;
					}
				    break;
			    case 3:	
				if (DordeRex.Singleton<GuildManager>.Instance.GetCoin() + itemCount > 99999)
					{	
						return true;
					}
				    break;	
                case 4:	
					break;
				case 5:	
				    break;	
                case 6:	
					break;	
					case 11:
						break;
			        case 12:
					if (itemCount > 0) {
						if(DordeRex.Singleton<InvenManager>.Instance.IsMaxItem((int)assetCode)) {
							return true;
						}
					}
				    break;
					
				case 20:
					if (itemCount > 0) {
						if(DordeRex.Singleton<GuildItemManager>.Instance.IsMaxSlot((int)assetCode, itemCount)) {
							return true;
						}
					}
					break;
				case 99:
					break;
				}
			return false;
		}

		/// <summary>
		/// Wraps one reward entry in a new RewardOption with the given request type and flags, then
		/// forwards it to the packet overload. The last two AddReward arguments are fixed to 0L and
		/// an empty string.
		/// </summary>
		public bool Create(int _type, long _assetCode, int _itemCount, int _reqType, bool _isSave, bool _showUI, System.Action _successCB, System.Action _failCB) 
		{
			RewardOption rewardOption = new RewardOption();
			rewardOption.reqType = _reqType;
			rewardOption.isSave = _isSave;
			rewardOption.showUI = _showUI;

			rewardOption.AddReward(_type, _assetCode, _itemCount, 0L, string.Empty);
			return Create(rewardOption, _successCB, _failCB);
		}
		/// <summary>
		/// Builds a packet from confirmed rewards with isSave and showUI forced to true, skipping
		/// entries whose count is zero. Each gacha entry is rewritten in place in the caller's list
		/// into one EQUIP_ITEM carrying a freshly rolled code. If a roll finds no equipment (code
		/// 0), the method returns false before anything is sent or applied, but entries converted
		/// earlier in the loop stay converted.
		/// </summary>
		public bool Create(List<ConfirmedRewardData> _rewardList, int _reqType, System.Action _successCB, System.Action _failCB)
		{

			RewardOption rewardOption = new RewardOption();
			rewardOption.reqType = _reqType;
			rewardOption.isSave = true;
			rewardOption.showUI = true;

			for (int i = 0; i < _rewardList.Count; i++) {
				if (_rewardList[i].count == 0 ) {
					continue;
				}
				if (_rewardList[i].rewardType == eAssetType.GACHA_EQUIP) {
					_rewardList[i].rewardType = eAssetType.EQUIP_ITEM;
					_rewardList[i].count = 1;
					// The entry's type is overwritten, so passing the same list again grants the
					// recorded code and does not roll a second time.
					int itemCode = DordeRex.Singleton<RewardManager>.Instance.GetGachaEquipCode(_rewardList[i].itemCode);
					if (itemCode == 0) {
						return false;
					}
					_rewardList[i].itemCode = itemCode;
				}
				rewardOption.AddReward(_rewardList[i].rewardType, _rewardList[i].itemCode, _rewardList[i].count, 0L, string.Empty);
			}
			return Create(rewardOption, _successCB, _failCB);
		}
		/// <summary>
		/// Stores the callback ExcutePacket runs after a fully successful grant. It is consulted
		/// only while IsNetworkPlay is false when ExcutePacket runs, so network grants never invoke
		/// it.
		/// </summary>
		public void SetCallbackAction(System.Action _action)
		{
			action_cb = _action;
		}
		/// <summary>
		/// Entry point used by the other overloads and by CreateRandEquipItem. Every entry is
		/// validated first, and the first invalid one logs an error and aborts the whole packet, so
		/// nothing is sent or applied in part. The success and fail callbacks are handed only to
		/// the network path; the local path applies the packet through ExcutePacket, which takes no
		/// callbacks.
		/// </summary>
		public bool Create(RewardOption _rewardPacket, System.Action _successCB = null, System.Action _failCB = null) 
		{
			bool result = true;
			
			// Each entry is checked against the unchanged local balances. Two spends of the same
			// currency are therefore judged separately: with 100 gold, two entries of -80 each see
			// 20 and both pass.
			foreach(var itemOption in _rewardPacket.rewardList) {
				if (IsValidData(itemOption.type, itemOption.assetCode, itemOption.count) == false) {
					Debug.LogError("invalid data RewardItem!! Type=" + itemOption.type + ", assetCode=" + itemOption.assetCode + ", _itemCount=" + itemOption.count );
					return false;
				}
			}
			
			// 네트워크 상태접속일 떄만 서버패킷 요청한다.
			if (DordeRex.Singleton<NetManager>.Instance.IsNetworkPlay())
			{
				// The rewards themselves are applied later, when the reply reaches
				// Recv_UserReward.
				result = Send_UserReward(_rewardPacket, _successCB, _failCB);
				sendPacket = result;
			}
			else
			{
				// Offline play applies the rewards now, and the result is false if any entry
				// failed to apply.
				result = ExcutePacket( _rewardPacket);
			}
			return result;
		}
		
        /// <summary>
        /// Lets callers tell whether the last Create went to the server rather than being applied
        /// locally; see sendPacket for when it resets.
        /// </summary>
        public bool IsSendPacket()
        {
            return sendPacket;
        }
		
		/// <summary>
		/// Applies a packet locally, whether it was built offline or rebuilt from a server
		/// response. It first picks the popup's position and auto-destroy setting by request type.
		/// It then applies each entry through ExcuteData, runs ResultRewardPacket, and opens the
		/// popup if any entry was listed. A failing entry does not stop later entries; it only
		/// makes the result false.
		/// </summary>
		public bool ExcutePacket(RewardOption _rewardPacket)
		{
			bool isComp = true;
			// Cleared first so that a server reply, which also arrives through this method, ends
			// the pending-send state.
			sendPacket = false;
			ItemPopupData popupData = new ItemPopupData();
			// Letter gifts and gacha purchases keep the popup on screen at y 0, and a gacha
			// purchase also empties ShopManager's gacha result list before new results are added.
			// Item, equipment and race-match requests, and every other type, use auto-destroy at
			// their own heights.
			switch(_rewardPacket.reqType) {
			case eREQ_TYPE.REQ_LETTER_GIFT:
				popupData.SetPosY(0);
				popupData.SetAutoDestroy(false);
				break;
			case eREQ_TYPE.REQ_BUY_GACHA:
				ShopManager.Instance.ClearGachaResultItem();	
				popupData.SetPosY(0);
				popupData.SetAutoDestroy(false);
				break;
			case eREQ_TYPE.REQ_ITEM_PURCASE:
			case eREQ_TYPE.REQ_ITEM_UPGRADE:
			case eREQ_TYPE.REQ_ITEM_COMPOUND:
			case eREQ_TYPE.REQ_EQUIP_ITEM:					
				popupData.SetPosY(-200);
				popupData.SetAutoDestroy(true);
				break;
			case eREQ_TYPE.REQ_RACE_MATCH_STATER:
			case eREQ_TYPE.REQ_RACE_MATCH_WAITING:
				popupData.SetPosY(100);
				popupData.SetAutoDestroy(true);
				break;
			default:
				popupData.SetPosY(240);
				popupData.SetAutoDestroy(true);
				break;
			}
			
			// Only successful entries with a positive count are listed. With showUI they go into
			// the popup; without it their asset codes go to ShopManager's gacha result list
			// instead. Removals are never listed.
			foreach(var rewardData in _rewardPacket.rewardList) {
				// 보상을 지급한다.
				bool isResult = ExcuteData(rewardData, _rewardPacket.showUI, _rewardPacket.isSave);
				if (isResult == true) {
					if (rewardData.count > 0) {
						if (_rewardPacket.showUI == true) {
							popupData.AddItem(rewardData.type, (int)rewardData.assetCode, rewardData.count.ToString());
						} else {
							ShopManager.Instance.AddGachaResultItem(rewardData.assetCode);
						}
					}
				} else {
					isComp = false;
				}
			}
			
			// Runs after every entry, even when some failed, so the request-specific server values
			// are applied in every case.
			ResultRewardPacket(_rewardPacket);
			
			// 정상 처리된 보상만 팝업창으로 노출한다.
			if (popupData.m_ltRewardItem.Count > 0) {
				ItemPopupManager.Instance.NewItemPopup(popupData);
			}

			// Used only outside network play. The callback is consumed once on full success and
			// dropped on any failure, so a later packet cannot fire a leftover callback.
			if (false == DordeRex.Singleton<NetManager>.Instance.IsNetworkPlay())
			{
				if (isComp) {
					if(action_cb != null){
					action_cb();
					action_cb = null;
				}
				} else {
					action_cb = null;
				}

			}
			
			return isComp;
		}

		/// <summary>
		/// Applies one entry and returns whether it took effect. Currencies go through ChargeMoney,
		/// and when the entry carries resultStr the balance is then overwritten with that value as
		/// an absolute total, so the server's figure wins. For example, a gold entry of +100 on a
		/// local 500 with resultStr "620" ends at 620. Unknown types log an error and return false.
		/// </summary>
		public bool ExcuteData(RewardData _rewardData, bool showUI, bool isSave){
			
			// A removal forces UI on, overriding the caller's flag.
			if (_rewardData.count < 0){
				showUI = true;
			}
			// The currency managers take the save flag as an int: 1 or 0.
			int iSave = (isSave) ? 1 : 0;
			
			switch(_rewardData.type) {		
			case eAssetType.GOLD:
					DordeRex.Singleton<GuildManager>.Instance.ChargeMoney(_rewardData.type, _rewardData.count, showUI, iSave);
					if(string.IsNullOrEmpty(_rewardData.resultStr) == false){
						int goldCount = System.Convert.ToInt32(_rewardData.resultStr);
						DordeRex.Singleton<GuildManager>.Instance.SetGold(goldCount, 0);
					}
					break;
				case eAssetType.CASH:
					DordeRex.Singleton<GuildManager>.Instance.ChargeMoney(_rewardData.type, _rewardData.count, showUI, iSave);
					if(string.IsNullOrEmpty(_rewardData.resultStr) == false){
						int cashCount = System.Convert.ToInt32(_rewardData.resultStr);
						DordeRex.Singleton<GuildManager>.Instance.SetCash(cashCount, 0);
					}
					break;							
				case eAssetType.COIN:
					DordeRex.Singleton<GuildManager>.Instance.ChargeMoney(_rewardData.type, _rewardData.count, showUI, iSave);
					if (string.IsNullOrEmpty(_rewardData.resultStr) == false){
						int medalCount = System.Convert.ToInt32(_rewardData.resultStr);
						DordeRex.Singleton<GuildManager>.Instance.SetCoin(medalCount, 0);
					}
					break;		
				case eAssetType.RED_CUBE:
					DordeRex.Singleton<GuildManager>.Instance.ChargeMoney(_rewardData.type, _rewardData.count, showUI, iSave);
					if (string.IsNullOrEmpty(_rewardData.resultStr) == false){
						int RedCubeCount = System.Convert.ToInt32(_rewardData.resultStr);
						DordeRex.Singleton<GuildManager>.Instance.SetRedCube(RedCubeCount, 0);
					}
					break;
				case eAssetType.CLOVER:
					DordeRex.Singleton<GuildManager>.Instance.ChargeMoney(_rewardData.type, _rewardData.count, showUI, iSave);
					if (string.IsNullOrEmpty(_rewardData.resultStr) == false){
						int GoldenBall = System.Convert.ToInt32(_rewardData.resultStr);
						DordeRex.Singleton<GuildManager>.Instance.SetClover(GoldenBall, 0);
					}
					break;
				case eAssetType.DIAMOND:
					DordeRex.Singleton<GuildManager>.Instance.ChargeMoney(_rewardData.type, _rewardData.count, showUI, iSave);
					if (string.IsNullOrEmpty(_rewardData.resultStr) == false){
						int DiamondCnt = System.Convert.ToInt32(_rewardData.resultStr);
						DordeRex.Singleton<GuildManager>.Instance.SetDiamond(DiamondCnt, 0);
					}
					break;
			// Hearts go through BonusStageHeart instead of ChargeMoney, so showUI and isSave play
			// no part here. The resultStr value goes into the second argument of SetHeartCount.
			case eAssetType.CHARGE_HEART:
					DordeRex.Singleton<GuildManager>.Instance.BonusStageHeart(_rewardData.count);
					if (string.IsNullOrEmpty(_rewardData.resultStr) == false){
						int HeartCount = System.Convert.ToInt32(_rewardData.resultStr);
						DordeRex.Singleton<GuildManager>.Instance.SetHeartCount(0,HeartCount);
					}
					break;
				
				// For a positive count, NewInvenItem is called once with the server itemId,
				// whatever the count. If it refuses, the reward is mailed instead and the entry
				// still counts as a success. For a negative count, the item found by the long
				// assetCode is removed, and the entry fails if that cannot be done.
				case eAssetType.EQUIP_ITEM:
					if (_rewardData.count > 0)
					{
						if (false== DordeRex.Singleton<InvenManager>.Instance.NewInvenItem(_rewardData.itemId, (int)_rewardData.assetCode, 0, showUI))
						{	
							//메일대상.
							long mailCode = DordeRex.Singleton<MailManager>.Instance.NewMail(eMailType.getItem, Localization.Get("errorMsg_040"),
								_rewardData.type, (int)_rewardData.assetCode, _rewardData.count,
								259200000L, true);

						}
					}
					else if (_rewardData.count < 0)
					{
						if(false == DordeRex.Singleton<InvenManager>.Instance.RemoveInvenItem(_rewardData.assetCode, showUI))
						{
							return false;
						}
					}
					break;
				// Adds or deletes count units by code. A non-empty resultStr is then taken as the
				// final held count: a positive value is set directly, and zero or less removes the
				// item. If the item is not found, nothing further happens.
				case eAssetType.ETC_ITEM:
					if (_rewardData.count > 0) {
						if(false== DordeRex.Singleton<GuildItemManager>.Instance.NewItem((int)_rewardData.assetCode, _rewardData.count, isSave)) {
							return false;
						}
					} else if (_rewardData.count < 0) {
					   	if(false== DordeRex.Singleton<GuildItemManager>.Instance.DelItemCode((int)_rewardData.assetCode, _rewardData.count )) {
							return false;
						}
					}
					if (string.IsNullOrEmpty(_rewardData.resultStr) == false){
						int itemCount = System.Convert.ToInt32(_rewardData.resultStr);
						HiGuildItem item = DordeRex.Singleton<GuildItemManager>.Instance.GetItem((int)_rewardData.assetCode);
						if(item != null){
							if(itemCount > 0){
								item.Data.SetCount(itemCount);
							}else{
								DordeRex.Singleton<GuildItemManager>.Instance.RemoveItem(item.GetCode());
							}						
						}
					}
					break;
				// Rolls a concrete equipment code, rewrites this entry into one EQUIP_ITEM and
				// recurses. Since the type has changed, the recursion lands in the equipment case
				// and does not loop. A roll of 0 fails the entry without changing it.
				case eAssetType.GACHA_EQUIP:
					int itemCode = GetGachaEquipCode((int)_rewardData.assetCode);
					if (itemCode == 0) {
						return false;
					}
					_rewardData.type = eAssetType.EQUIP_ITEM;
					_rewardData.assetCode = itemCode;
					_rewardData.count = 1;
					return ExcuteData(_rewardData, showUI, isSave);
				default:
					Debug.LogError("invalid type RewardItem!! Type=" + _rewardData.type + ", assetCode=" + _rewardData.assetCode + ", _itemCount=" + _rewardData.count );
					return false;
			}
			return true;
		}

		/// <summary>
		/// Applies values the server returns in paramStr and resultStr1 to resultStr3, chosen by
		/// reqType; request types with no case change nothing. The numbers are parsed with
		/// System.Convert, which throws on text that is not numeric. Most cases first check for
		/// empty strings. Every path that completes returns true.
		/// </summary>
		public bool ResultRewardPacket(RewardOption _rewardPacket)
		{
			switch(_rewardPacket.reqType) {					
			 
				case eREQ_TYPE.REQ_LEVELUP_PACKAGE:			// 레벨업 패키지
					// paramStr selects the level-up package row and resultStr1 is the index to
					// store. The row's goods type picks one of three level-up index slots; an
					// unknown code or any other goods type stores nothing.
					if(string.IsNullOrEmpty(_rewardPacket.paramStr) == false && string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) {						
						int paramKey = System.Convert.ToInt32(_rewardPacket.paramStr);	
						AssetLevelupPackage goodsInfo = AssetManager.Instance.LevelPack.FindCode(paramKey);
						if (goodsInfo == null) {
							break;
						}
						
						int resultGoodsIndex =  System.Convert.ToInt32(_rewardPacket.resultStr1);
						if (goodsInfo._goodsType == eGoodsType.ZERO_DAY) {
							DordeRex.Singleton<GuildManager>.Instance.GetData().SetLevelupIndex1(resultGoodsIndex);
						} else if (goodsInfo._goodsType == eGoodsType.ONE_DAY) {
							DordeRex.Singleton<GuildManager>.Instance.GetData().SetLevelupIndex2(resultGoodsIndex);
						} else if (goodsInfo._goodsType == eGoodsType.TWO_DAY) {
							DordeRex.Singleton<GuildManager>.Instance.GetData().SetLevelupIndex3(resultGoodsIndex);
						}
					}
					break;
					case eREQ_TYPE.REQ_RELAY_REWARD:				// 계정접속보상
						{
							// paramStr is the relay index and resultStr1 the receive tick. Both
							// are stored, and if the Present3 screen is open it is redrawn with
							// them.
							if(string.IsNullOrEmpty(_rewardPacket.paramStr) == false && string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) {						
							int relayIndex = System.Convert.ToInt32(_rewardPacket.paramStr);	
							DordeRex.Singleton<GuildManager>.Instance.GetData().SetRelayIndex(relayIndex);
							long RelayTime = System.Convert.ToInt64(_rewardPacket.resultStr1);
							DordeRex.Singleton<GuildManager>.Instance.GetData().SetRelayRecvTick(RelayTime);

							if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(GUI_NAME.Present3) == true) {
								GameObject gameObj = DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(GUI_NAME.Present3).gameObject;
								UI_Present3 UIScript =gameObj.GetComponent<UI_Present3>();
								UIScript.ShowUI(relayIndex,RelayTime);
							}
					}
					}
					break;
					case eREQ_TYPE.REQ_EVENT_TUTORIAL:				// 이벤트 튜토리얼 완료
					{
							GameManager.Instance.SimpleError("Sent Reward Msg");			
					}
					break;
					
			 
				// Looks up the daily reward by the index in resultStr1 and shows the simple
				// message only when that reward was gacha equipment.
				case eREQ_TYPE.REQ_TODAY_REWARD:			//	매일 받는 보상
					if(string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) {
						int rIndex =  System.Convert.ToInt32(_rewardPacket.resultStr1);
						AssetTodayReward td_reward = AssetManager.Instance.TodayReward.FindIndex(rIndex);
						if(td_reward != null){
							if(td_reward._rewardType == eAssetType.GACHA_EQUIP ) {
								GameManager.Instance.SimpleError("Sent Reward Msg");			
							}	
						}
						
					}
					break;
				// paramStr is parsed as a long item serial. If the item exists and resultStr1 is
				// non-empty, the item's code is replaced with the returned one.
				case eREQ_TYPE.REQ_LEVEL_UP_EQUIP:			// 장비아이템 업그레이드
					long itemSerial = System.Convert.ToInt64(_rewardPacket.paramStr);
					HiEquipItemData equipItem = DordeRex.Singleton<InvenManager>.Instance.FindItem(itemSerial);
					if (equipItem == null) {
							break;
					}

					if (_rewardPacket.resultStr1.Length > 0) {
						int itemCode = System.Convert.ToInt32(_rewardPacket.resultStr1);
						equipItem.SetCode(itemCode);
					}
					break;
				// paramStr names the character. resultStr1 sets its action energy and resultStr2
				// its charge time, each only when non-empty.
				case eREQ_TYPE.REQ_ACTION_ENERGY:			// 캐릭터 게이지
					int charID = System.Convert.ToInt32(_rewardPacket.paramStr);
					KnightPlayer knight = DordeRex.Singleton<KnightManager>.Instance.FindCode(charID);
					if (knight != null) {
						if (_rewardPacket.resultStr1.Length > 0) {
							int actionEnergy = System.Convert.ToInt32(_rewardPacket.resultStr1);					
							knight.SetActionEnergy(actionEnergy, 0);
						}
						
						if (_rewardPacket.resultStr2.Length > 0) {
							long actionChargeTime = System.Convert.ToInt64(_rewardPacket.resultStr2);						
							knight.SetActionChargeTime(actionChargeTime, false);
						}
					}
					break;
				case eREQ_TYPE.REQ_BUY_GACHA:
					break;
				// resultStr1 and resultStr2 give a character and its new action energy.
				// Independently, resultStr3 gives the current build point for the building whose
				// code is in paramStr.
				case eREQ_TYPE.REQ_DUNGEON_SWEEP:			// 소탕전
					if (string.IsNullOrEmpty(_rewardPacket.resultStr1) == false && string.IsNullOrEmpty(_rewardPacket.resultStr2) == false) 
					{							
						int resultCharID =  System.Convert.ToInt32(_rewardPacket.resultStr1);
						int resultAction = System.Convert.ToInt32(_rewardPacket.resultStr2);
						KnightPlayer kt = DordeRex.Singleton<KnightManager>.Instance.FindCode(resultCharID);
						if(kt != null){
							kt.SetActionEnergy(resultAction, 0);
						}					
					}					
				
					if(string.IsNullOrEmpty(_rewardPacket.resultStr3) == false){
						int CurrentBuildPoint = System.Convert.ToInt32(_rewardPacket.resultStr3);
						
						int buildCode = System.Convert.ToInt32(_rewardPacket.paramStr);
						HiBuildData myBuild = DordeRex.Singleton<BuildManager>.Instance.FindCode( buildCode );		
						if(myBuild != null){
							DordeRex.Singleton<BuildManager>.Instance.SetBuildPoint(myBuild, CurrentBuildPoint, 0);
						}
					}
					break;
				// paramStr is the item serial and resultStr1 the new level, passed to
				// SetUpgradeItem with false as the last argument.
				case eREQ_TYPE.REQ_EQUIP_GRADE_UP:			// 장비아이템 레벨업
					if (string.IsNullOrEmpty(_rewardPacket.paramStr) == false && string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) 
					{
						long itemSerial2 = System.Convert.ToInt64(_rewardPacket.paramStr);						
						int locLevel =  System.Convert.ToInt32(_rewardPacket.resultStr1);						
						
						HiEquipItemData equipItem2 = DordeRex.Singleton<InvenManager>.Instance.FindItem(itemSerial2);
						if(equipItem2 != null){
							DordeRex.Singleton<InvenManager>.Instance.SetUpgradeItem(equipItem2, locLevel, false);
						}
					}					
					break;
				case eREQ_TYPE.REQ_CLEAR_DUNGEON:			// 클리어 보상 획득
					if (string.IsNullOrEmpty(_rewardPacket.paramStr) == false && string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) 
					{
						// paramStr is the chapter code and resultStr1 its new clear count.
						int chapterCode = System.Convert.ToInt32(_rewardPacket.paramStr);						
						int clearCount =  System.Convert.ToInt32(_rewardPacket.resultStr1);						
						DordeRex.Singleton<GuildManager>.Instance.SetChapterClearCount(chapterCode, clearCount, false);
					}
					break;
				case eREQ_TYPE.REQ_CHALLENGE_RESET:		// 주간도전 한번에 초기화
					if (string.IsNullOrEmpty(_rewardPacket.resultStr1) == false)
					{
						int weeklyCount =  System.Convert.ToInt32(_rewardPacket.resultStr1);
						DordeRex.Singleton<GuildManager>.Instance.GetData().SetWeeklyClearCount(weeklyCount);
					}
					break;
				// Marks the character's mission reward and refreshes its slot on the UI_House
				// component of the object tagged "ui", if that component exists.
				case eREQ_TYPE.REQ_GUILD_HOUSE_MISSION_REWARD:			// 길드하우스 미션 보상획득
					if (string.IsNullOrEmpty(_rewardPacket.paramStr) == false)
					{
						int charCode = System.Convert.ToInt32(_rewardPacket.paramStr);						
						KnightPlayer knightPlayer = DordeRex.Singleton<KnightManager>.Instance.FindCode(charCode);
						if(knightPlayer != null){
							knightPlayer.SetMissionReward(true, false);
							
							UI_House UIScript = GameObject.FindWithTag("ui").GetComponent<UI_House>();
							if(UIScript != null){								
								UIScript.RefreshCharacterSlot(knightPlayer.GetID());
							}
						}
					}
					break;
				// Both building requests write resultStr1 straight into the building's
				// m_chargeCount, replacing the local value.
				case eREQ_TYPE.REQ_BUILD_REWARD:			// 빌딩 보상 획득								
				case eREQ_TYPE.REQ_BUILD_FEED:			//  빌딩 빵 급여
					if (string.IsNullOrEmpty(_rewardPacket.paramStr) == false && string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) 
					{
						int bCode = System.Convert.ToInt32(_rewardPacket.paramStr);						
						int resultLong =  System.Convert.ToInt32(_rewardPacket.resultStr1);
						HiBuildData myBuild = DordeRex.Singleton<BuildManager>.Instance.FindCode(bCode);
						if(myBuild != null) {
							//apply new
							myBuild.m_Data.m_chargeCount = resultLong;
						}
					}
					break;
				case eREQ_TYPE.REQ_CHANGE_NICKNAME:		// 닉네임 변경
					if (string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) 
					{                  
						// The nickname is taken from resultStr1 as text, with no parsing.
						string paramString =  _rewardPacket.resultStr1;
						DordeRex.Singleton<UserManager>.Instance.SetNickName(paramString, false);
					}
					break;
				case eREQ_TYPE.REQ_RETRY_COUNT:			// 리트라이 횟수 감소
					if (string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) 
					{
						int retryCount = System.Convert.ToInt32(_rewardPacket.resultStr1);
						DordeRex.Singleton<GuildManager>.Instance.SetParam(17, retryCount, 200);//eGUILD_PARAM_1.RETRY_COUNT
					}
					break;					
				case eREQ_TYPE.REQ_CHANGE_PVPINFO:		// PvP 전적 저장
					if (string.IsNullOrEmpty(_rewardPacket.paramStr) == false && string.IsNullOrEmpty(_rewardPacket.resultStr1) == false) 
					{	
						// paramStr is the box code and resultStr1 the reset tick stored for it.
						int boxCode = System.Convert.ToInt32(_rewardPacket.paramStr);
						long resultResetTick = System.Convert.ToInt64(_rewardPacket.resultStr1);
						DordeRex.Singleton<GuildManager>.Instance.GetData().SetBoxKeyTick(boxCode, resultResetTick);
					}
					break;
				case eREQ_TYPE.REQ_USE_PARTNER_BOOK:
					if(string.IsNullOrEmpty(_rewardPacket.resultStr1) == false && string.IsNullOrEmpty(_rewardPacket.resultStr2) == false)
					{
						// Hands both parsed result values to the Book screen's GetReward_CB.
						UI_Book UIScript = DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(GUI_NAME.Book).GetComponent<UI_Book>();
						UIScript.GetReward_CB(System.Convert.ToInt32(_rewardPacket.resultStr1), System.Convert.ToInt32(_rewardPacket.resultStr2));
					}
					break;
				case eREQ_TYPE.REQ_CHECK_EVENT_SHARE:	// 이벤트 공유체크
					DordeRex.Singleton<UI_Control>.Instance.CloseUI(GUI_NAME.EventShare);
					break;
				case eREQ_TYPE.REQ_CLAN_BUILDLEVELUP: // 빌딩 레벨업
					// Refreshes the build icon only while the clan scene is active, using paramStr
					// as the building type and resultStr1 as its level.
					if(DordeRex.Singleton<SceneManager>.Instance.IsClan() == true && string.IsNullOrEmpty(_rewardPacket.resultStr1) == false && string.IsNullOrEmpty(_rewardPacket.paramStr) == false)
					{
						int buildLevelType = System.Convert.ToInt32( _rewardPacket.paramStr );
						int buildLevel = System.Convert.ToInt32(_rewardPacket.resultStr1);
						GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>().RefreshBuildIcon(buildLevelType, buildLevel);
					}	
					break;
				case eREQ_TYPE.REQ_ADS_GEM: // 구매 이후 광고 보상관련 처리
					if(string.IsNullOrEmpty(_rewardPacket.resultStr1) == false && string.IsNullOrEmpty(_rewardPacket.paramStr) == false)
					{						
						int iResultStr = System.Convert.ToInt32(_rewardPacket.resultStr1);

						// paramStr chooses the target: "1" updates the ad gem value, "2" the ad
						// bread value, and any other value changes neither.
						switch(_rewardPacket.paramStr){
							case "1":
								 UnityAdsManager.Instance.SetAdsGem(iResultStr);
							break;
							case "2":								 
								UnityAdsManager.Instance.SetAdsBread(iResultStr);
							break;
						}

					}	
					break;
				case eREQ_TYPE.REQ_RAID_RESET_UPDATE: // /레이드 입장가능 횟수 / 재충전 횟수  
					if(string.IsNullOrEmpty(_rewardPacket.resultStr1) == false && string.IsNullOrEmpty(_rewardPacket.resultStr2) == false)
					{	
						// resultStr1 becomes the raid attack count of the local user's clan member
						// entry, found by UserId; resultStr2 becomes the raid recharge count.
						long userCode = DordeRex.Singleton<UserManager>.Instance.UserId;
						ClanMemberData mData = DordeRex.Singleton<ClanManager>.Instance.FindMemberData(userCode);
						mData.RaidAttackCount = System.Convert.ToInt32(_rewardPacket.resultStr1);
						DordeRex.Singleton<GuildManager>.Instance.SetRaidRechargeCount(System.Convert.ToInt32(_rewardPacket.resultStr2));
					}	
					break;
			 }
			return true;
		}
		
		// Packet 작업.

		public bool Send_UserReward(RewardOption _rewardPacket, System.Action _successCB, System.Action _failCB) 
		{
			// 4100 - 
			GameAction.Send(PACKET.ID.USER_REWARD_REQ, new ActionParam(_rewardPacket), true, Recv_UserReward, _successCB, _failCB);
			// Sends the whole packet as the request parameter, with Recv_UserReward as the handler
			// plus the caller's callbacks. The return value does not wait for or reflect the
			// server's answer.
			return true;
		}
		/// <summary>
		/// Rebuilds a RewardOption from the server reply and applies it with ExcutePacket. The
		/// reply supplies the request type, the parameter and result strings, and the granted
		/// entries under Children_1.
		/// </summary>
		public void Recv_UserReward(eNetReceiveType type, GameAction gameAction)
		{	
			ActionParam reqParam = gameAction.GetRequestData();
			ActionResult resData = gameAction.GetResponseData();
			
			int resultCode =  (int)resData["resultCode"];
			int reqType =  (int)resData["reqType"];
			string paramStr = (string)resData["paramStr"];
			string resultStr1 = (string)resData["resultStr1"];
			string resultStr2 = (string)resData["resultStr2"];
			string resultStr3 = (string)resData["resultStr3"];

			RewardOption rewardPacket = new RewardOption();
			rewardPacket.reqType = reqType;
			rewardPacket.paramStr = paramStr;
			rewardPacket.resultStr1 = resultStr1;
			rewardPacket.resultStr2 = resultStr2;
			rewardPacket.resultStr3 = resultStr3;
			
			// isSave and showUI are not in the reply, so they are copied from the original request
			// packet. Without request data they keep whatever a new RewardOption starts with.
			if ( reqParam != null ) {
				RewardOption rp = reqParam.GetValue<RewardOption>();
				rewardPacket.isSave = rp.isSave;
				rewardPacket.showUI = rp.showUI;
			}
			
			// The server's list replaces the client's original entries, so amounts, item ids and
			// resultStr totals all come from the reply.
			ActionResult[] ltRewardItem = (ActionResult[])resData["Children_1"];
			if(ltRewardItem != null) {
				for(int i=0; i<ltRewardItem.Length; i++) {
					ActionResult itemData = ltRewardItem[i];
					RewardData rewardData = new RewardData();
					rewardData.type = (int)itemData["Type"];
					rewardData.assetCode = (long)itemData["AssetCode"];
					rewardData.count = (int)itemData["Count"];
					rewardData.itemId = (long)itemData["ItemId"];
					rewardData.resultStr = (string)itemData["ResultStr"];
					
					rewardPacket.rewardList.Add(rewardData);
				}
			}
			
			ExcutePacket(rewardPacket);
		}
		
		/// <summary>
		/// Handles rewards the server grants without a client request, and ignores a reqType of 0.
		/// Entries are applied with isSave true and showUI false. In ExcutePacket, positive entries
		/// therefore go to ShopManager's gacha result list instead of the popup, while removals
		/// still show UI inside ExcuteData.
		/// </summary>
		public void Recv_ServerReward( eNetReceiveType type, GameAction gameAction)
		{
			ActionResult resData = gameAction.GetResponseData();

			int reqType =  (int)resData["reqType"];
			if (reqType == 0) {
				//지급성 보상이 아님.
				return;
			}
			string paramStr = (string)resData["paramStr"];
			string resultStr1 = (string)resData["resultStr1"];
			string resultStr2 = (string)resData["resultStr2"];
			string resultStr3 = (string)resData["resultStr3"];


			RewardOption rewardPacket = new RewardOption();
			rewardPacket.reqType = reqType;
			rewardPacket.isSave = true;
			rewardPacket.showUI = false;
			rewardPacket.paramStr = paramStr;
			rewardPacket.resultStr1 = resultStr1;
			rewardPacket.resultStr2 = resultStr2;
			rewardPacket.resultStr3 = resultStr3;
			
			ActionResult[] ltRewardItem = (ActionResult[])resData["Children_1"];
			if(ltRewardItem != null) {
				for(int i=0; i<ltRewardItem.Length; i++) {
					ActionResult itemData = ltRewardItem[i];
					RewardData rewardData = new RewardData();
					rewardData.type = (int)itemData["Type"];
					rewardData.assetCode = (long)itemData["AssetCode"];
					rewardData.count = (int)itemData["Count"];
					rewardData.itemId = (long)itemData["ItemId"];
					rewardData.resultStr = (string)itemData["ResultStr"];
					
					rewardPacket.rewardList.Add(rewardData);
				}
			}
			ExcutePacket(rewardPacket);
		}
		
		/// <summary>
		/// True when the gacha table holds this code; IsValidData uses it for gacha entries.
		/// </summary>
		public bool IsValidGacha(int assetCode)
		{
			return AssetManager.Instance.GachaList.isExist(assetCode);
		}
		/// <summary>
		/// Copies the gacha row's grade range and its equipment, sex and job types into an
		/// EquipOptionData, then rolls through GetRandomEquipCode. Rarity is not copied, so the
		/// roll uses whatever a new EquipOptionData holds, and 0 there means a random rarity.
		/// Returns 0 both for an unknown gacha code and when no equipment matches; callers treat 0
		/// as failure.
		/// </summary>
		public int GetGachaEquipCode(int _assetCode)
		{
			AssetGachaData gachaEquip = AssetManager.Instance.GachaList.FindCode(_assetCode);
			if (gachaEquip == null){
				return 0;
			}
			EquipOptionData randOption = new EquipOptionData();
			randOption.minGrade = gachaEquip._minGrade;
			randOption.maxGrade = gachaEquip._maxGrade;
			randOption.equipType = gachaEquip._equipType;
			randOption.sexType = gachaEquip._sexType;
			randOption.jobType = gachaEquip._jobType;
				
			int itemCode = GetRandomEquipCode(randOption);
			return itemCode;
		}
		/// <summary>
		/// Localized display name for an asset type and code. Currencies and bread use fixed keys,
		/// equipment uses the name key from the equipment table, guild items ask GuildItemManager,
		/// and gacha entries use the row's _localizeKey. Unlisted types and missing gacha rows give
		/// an empty string.
		/// </summary>
		public string GetName(int eType, int assetCode)
		{
			string _result = string.Empty;
			switch (eType) {
			case eAssetType.GOLD:
				_result = Localization.Get("Gold");	//골드	
				break;				
			case eAssetType.CASH:					//캐쉬
				_result = Localization.Get("Cash");
				break;										
			case eAssetType.COIN:						//메달
				_result = Localization.Get("Coin");
				break;		
			case eAssetType.RED_CUBE:
				_result = Localization.Get("RedCube");	//레드큐브
				break;		
			case eAssetType.CLOVER:
				_result = Localization.Get("Clover");
				break;			
			case eAssetType.DIAMOND:
				_result = Localization.Get("Diamond");
				break;	
			case eAssetType.BREAD:
				_result = Localization.Get("Bread");
				break;				
			case eAssetType.EQUIP_ITEM:
				string itemName = AssetManager.Instance.EquipList.FindName(assetCode);
				_result = Localization.Get(itemName);
				break;
			case eAssetType.ETC_ITEM:
				{
					_result = DordeRex.Singleton<GuildItemManager>.Instance.GetItemName(assetCode);
				}
				break;
			case eAssetType.GACHA_EQUIP:
				AssetGachaData gachaEquip = AssetManager.Instance.GachaList.FindCode(assetCode);
				if (gachaEquip != null) {
					_result = Localization.Get(gachaEquip._localizeKey);
				}
				break;
			}
			return _result;
		}
		/// <summary>
		/// Fills the localized reward_item template with the name as the first argument and the
		/// count as the second.
		/// </summary>
		public string GetRewardString(int eType, int assetCode, int itemCount)
		{
			string resultName = GetName(eType, assetCode);
			string result = string.Format(Localization.Get("reward_item"), resultName,itemCount);
			return result;
		}
		/// <summary>
		/// Small icon sprite name for an asset type. Currencies and bread map to fixed names,
		/// equipment asks InvenManager, and guild items use the item table's sprite. Gacha entries
		/// pick an icon from the row's type and minimum grade. Unknown types and missing rows give
		/// an empty string.
		/// </summary>
		public string GetIconName(int eType, int assetCode)
		{
			string _result = string.Empty;
			AssetItemData assetData = null;
			switch (eType) {
			case eAssetType.GOLD:
				_result = "icon_coin";							// 골드
				break;						
			case eAssetType.CASH:
				_result = "icon_soul";							// 캐쉬
				break;
			case eAssetType.COIN:
				_result = "icon_medal";						// 코인
				break;
			case eAssetType.RED_CUBE:
				_result = "icon_redcube";						// 레드큐브
				break;		
			case eAssetType.CLOVER:
				_result = "icon_clover";
				break;	
			case eAssetType.DIAMOND:
				_result = "icon_Diamond";				// 보석
				break;
			case eAssetType.BREAD:
				_result = "icon_bread";
				break;
			case eAssetType.GACHA_EQUIP: // 장비랜덤
				AssetGachaData gachaEquip = AssetManager.Instance.GachaList.FindCode(assetCode);
				if (gachaEquip == null) {
					return string.Empty;
				}

				// An _equipType of 15 uses the wing icons and any other type the equipment icons;
				// a _minGrade of 3 or more picks the second variant. For example, type 12 with
				// _minGrade 4 gives icon_equip.
				if(gachaEquip._equipType == 15) {
					if(gachaEquip._minGrade >= 3) 
					{
						_result = "icon_wing2";
					}
					else
					{
						_result = "icon_wing1";
					}
				} else {
					if(gachaEquip._minGrade >= 3) 
					{
						_result = "icon_equip";
					}
					else
					{
						_result = "icon_equip1";
					}
				}
				break;
			case eAssetType.EQUIP_ITEM:
				_result =  DordeRex.Singleton<InvenManager>.Instance.GetSpriteName(assetCode);
				break;
			case eAssetType.ETC_ITEM:
				assetData = AssetManager.Instance.ItemList.FindCode(assetCode);
				if (assetData != null) {
					_result = assetData._sprName;
				}
				break;
			}
			
			return _result;
		}		
		/// <summary>
		/// Same mapping as GetIconName except that non-wing gacha entries use the shop slot
		/// sprites; otherwise the two switch statements match line for line.
		/// </summary>
		public string GetIconName_Big(int eType, int assetCode)
		{
			string _result = string.Empty;
			AssetItemData assetData = null;
			switch (eType) {
			case eAssetType.GOLD:
				_result = "icon_coin";							// 골드
				break;						
			case eAssetType.CASH:
				_result = "icon_soul";							// 캐쉬
				break;
			case eAssetType.COIN:
				_result = "icon_medal";						// 코인
				break;
			case eAssetType.RED_CUBE:
				_result = "icon_redcube";						// 레드큐브
				break;		
			case eAssetType.CLOVER:
				_result = "icon_clover";
				break;	
			case eAssetType.DIAMOND:
				_result = "icon_Diamond";				// 보석
				break;
			case eAssetType.BREAD:
				_result = "icon_bread";
				break;
			case eAssetType.GACHA_EQUIP: // 장비랜덤

				AssetGachaData gachaEquip = AssetManager.Instance.GachaList.FindCode(assetCode);
				if (gachaEquip == null) {
					return string.Empty;
				}
				
				if(gachaEquip._equipType == 15) {
					if(gachaEquip._minGrade >= 3) 
					{
						_result = "icon_wing2";
					}
					else
					{
						_result = "icon_wing1";
					}
				} else {
					if(gachaEquip._minGrade >= 3) {
						_result = "shopicon_slot2";
					}
					else
					{
						_result = "shopicon_slot1";
					}
				}
				break;
			case eAssetType.EQUIP_ITEM:
				_result =  DordeRex.Singleton<InvenManager>.Instance.GetSpriteName(assetCode);
				break;
			case eAssetType.ETC_ITEM:
				assetData = AssetManager.Instance.ItemList.FindCode(assetCode);
				if (assetData != null) {
					_result = assetData._sprName;
				}
				break;
			}
			
			return _result;
		}		

		/// <summary>
		/// Grade for display: the table grade for equipment and guild items, or the gacha row's
		/// maximum grade, so a gacha entry shows the best grade it can roll. Other types and
		/// missing rows give 0.
		/// </summary>
		public int GetGrade(int eType, int assetCode)
		{
			int _result = 0;
			switch (eType) {
			case eAssetType.EQUIP_ITEM:
				
				AssetEquipData item = AssetManager.Instance.EquipList.FindCode(assetCode);
				if (item != null) {
					_result = item._grade;
				}
				break;
			case eAssetType.ETC_ITEM:		// 기타 아이템 
				
				AssetItemData assetData = AssetManager.Instance.ItemList.FindCode(assetCode);
				if (assetData != null) {
					_result =  assetData._grade;
				}
				break;
			case eAssetType.GACHA_EQUIP:
				AssetGachaData assetGacha = AssetManager.Instance.GachaList.FindCode(assetCode);
				if (assetGacha != null) {
					_result =  assetGacha._maxGrade;
				}
				break;
			}
			
			return _result;
		}

		
		
		/// <summary>
		/// Weights out of 1000 for each grade band in GetRandomEquipCode; grades outside 1 to 5
		/// weigh 0. Grades 2 to 5 sum to 460, which leaves 540 of 1000 rolls for grade 1 when the
		/// range starts there.
		/// </summary>
		private int GetEquipGradeChanceValue( int _grade)
		{
			switch (_grade) {
			case 1:
				return 1000;
			case 2:
				return 300;
			case 3:
				return 100;
			case 4:
				return 50;
			case 5:
				return 10;
			default:
				return 0;
			}
		}
		
		/// <summary>
		/// Rolls a rarity, a grade and a slot, then picks uniformly among equipment table rows
		/// matching all of them. A 0 in rarity, minGrade, maxGrade or equipType means random or
		/// full range. Returns 0 when no row matches, which callers in this class treat as failure.
		/// </summary>
		public int GetRandomEquipCode(EquipOptionData _randOption)
		{
			// 장비 희귀도. 1일반, 2레어, 3슈퍼레어, 4에픽, 5레전드리, 6유니크
			int rarity	= _randOption.rarity;	
			if (_randOption.rarity == 0) 
			{
				// BALANCE picks the rarity when the option leaves it at 0.
				rarity = BALANCE.GetRandomEquipRarity();
			}
			
			// 장비 등급의 범위. 
			int minGrade = _randOption.minGrade;
			if (minGrade == 0) 
			{
				minGrade = 1;
			}
			int maxGrade = _randOption.maxGrade;
			// With both bounds unset, the range is grades 1 to 5.
			if (maxGrade == 0)
			{
				maxGrade = 5;
			}
			
			// maxGrade <= minGrade 범위에서 하나만 선택되는 경우
			int chosenGrade = minGrade;
			
			// Walks grades from 5 downward, subtracting each weight from 1000 to form bands at the
			// top of the roll, and stops on reaching minGrade. A roll above a band's floor takes
			// that grade only once the grade is within maxGrade, so bands above maxGrade fold into
			// it. Example with minGrade 1 and maxGrade 3: the floors are 990, 940, 840 and 540.
			// Rolls 841 to 1000 give grade 3, rolls 541 to 840 give grade 2, and rolls up to 540
			// stay at grade 1.
			if (maxGrade > minGrade) 
			{
				// Unity's integer Random.Range excludes the upper bound, so the roll runs from 1
				// to 1000.
				int chosen = Random.Range( 1, 1000+1);
				int temp = 1000;
				for (int i = 0; i < 5; i++) {
					int j = 5 - i;
					// Reaching minGrade ends the loop with chosenGrade still at minGrade, so the
					// lowest grade takes every roll at or below the last floor.
					if (j <= minGrade) {
						break;
					}
					
					int chanceValue = GetEquipGradeChanceValue(j);
					
					temp -= chanceValue;
					if ( ( chosen > temp ) && ( maxGrade >= j ) ) 
					{
						chosenGrade = j;
						break;
					}
				}		
			}
			
			//	독립 속성"equipType" : [0,11,12,13,14] // 장비 장착 위치. 골드 지급인 경우는 0(Empty). 나머지는 11(Weapon), 12(Cloth), 13(Amulet), 14(Ring) 중 하나가 임의로 지급됨.
			//	독립 속성"sexType" : [0,1,2] // 장비 장착 가능한 성별. 0(Neutral), 1(Male), 2(Female).
			//	독립 속성"jobType" : [0,1,2,3] // 제한된 직업. 0(All), 1(Warrior), 2(Ranger), 3(Mage).
			int equipType	= _randOption.equipType;	// equiptype(11:weapon,12:armor,13:neck,14:ring)
			if (equipType == 0) 
			{
				// The upper bound 15 is excluded, so an unset slot becomes 11, 12, 13 or 14 with
				// equal odds.
				equipType = Random.Range(11, 15);
			}
			int sexType = _randOption.sexType;
			int jobType = _randOption.jobType;
				
			List<int> itemList = new List<int>();
			
			//랜덤 장비를 찾는다.
			int equipListCount = AssetManager.Instance.EquipList.GetCount();
			for (int equipListIndex = 0; equipListIndex < equipListCount; equipListIndex++) {
				AssetEquipData equipAsset = AssetManager.Instance.EquipList[equipListIndex];
						
				// 이하 모두 찾을수 없는 경우는 Code는 0을 반환하여 예외처리를 한다.
				if (equipAsset._rarity != rarity) {
					continue;
				}
				if (equipAsset._type != equipType) {
					continue;
				}
				if (equipAsset._grade != chosenGrade) {
					continue;
				}
				// Sex and job limits are checked only for types 11 and 12. A value of -1 in the
				// option disables a check; any other value, including 0, must equal the row's
				// value.
				if (equipAsset._type == 11 ||
					equipAsset._type == 12 ) {
					if (sexType != -1 && sexType != equipAsset._sexType) {
						continue;
					}		
					if (jobType != -1 && jobType != equipAsset._jobType) {
						continue;
					}
				}			
				itemList.Add(equipAsset._code);
			}
			

			// Every matching row is equally likely.
			if (itemList.Count > 0)
			{
				// select only one item
				int index = Random.Range(0, itemList.Count);
				return itemList[ index ];
			}
			return 0;
		} 
		/// <summary>
		/// Rolls an equipment code and grants one of it through the single-entry Create. Returns
		/// the code on success, or 0 when nothing matched or validation rejected the grant. In
		/// network play a nonzero result means the request was sent, not that the item is already
		/// in the inventory.
		/// </summary>
		public int CreateRandEquipItem(EquipOptionData _randOption, int _reqType, bool _isSave, bool _showUI, System.Action _successCB, System.Action _failCB)
		{
			int equipItemCode = GetRandomEquipCode(_randOption);
			if (equipItemCode == 0) {
				Debug.LogError("CreateRandEquipItem Code Zero. minGrade=" + _randOption.minGrade + ", maxGrade="+_randOption.maxGrade 
					+ ", type="+_randOption.equipType + ", sex=" + _randOption.sexType + ", job=" + _randOption.jobType  );
				return 0;
			}
			if (false == Create(eAssetType.EQUIP_ITEM, equipItemCode, 1, _reqType, _isSave, _showUI, _successCB, _failCB)) {
				return 0;
			}
			return equipItemCode;
		}
		
		/// <summary>
		/// Asks the server for event user data with the given request type; Recv_EventUserData
		/// handles the reply.
		/// </summary>
		public void Send_LoadEventUserData(int _reqType) {
			ActionParam reqParam = new ActionParam();
			reqParam["ReqType"] = _reqType;
			GameAction.Send(2027, reqParam, true, Recv_EventUserData);
		}
		/// <summary>
		/// Reads the request type and three result integers from the reply, and passes ResultInt1
		/// to the EventShare screen when it is open; when it is closed, the reply changes nothing
		/// here.
		/// </summary>
		public void Recv_EventUserData( eNetReceiveType type, GameAction gameAction) {
			Debug.Log("EquipHistoryManager.Recv_LoadData Start!!");
			ActionResult resData = gameAction.GetResponseData();
			int _reqType =  (int)resData["ReqType"];
			int _result1 =  (int)resData["ResultInt1"];
			int _result2 =  (int)resData["ResultInt2"];
			int _result3 =  (int)resData["ResultInt3"];
			
			if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(GUI_NAME.EventShare) == true) {
				GameObject gameObj = DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(GUI_NAME.EventShare).gameObject;
				UI_EventShare UIScript =gameObj.GetComponent<UI_EventShare>();
				UIScript.Recv_EventUserData(_result1);
			}
		}
	}
	
	
}
