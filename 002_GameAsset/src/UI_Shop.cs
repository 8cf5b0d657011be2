/*
 * Runs a three-tab shop screen: a swipeable carousel of up to eight event packages, a
 * gold-for-gems list, and a gem list priced by the store. It also runs a gift flow that looks up a
 * user by nickname before buying a gift item. OnStartUI and SelectTab both go through
 * SetGoodsKind, which highlights the tab, shows the matching goods panel and starts ShowEvent,
 * ShowGoldList or ShowCashList. shopType, curEvent, disableEventItem and m_pTempPlayer are shared:
 * ShowEvent fills the slot flags and the preview character, Update reads shopType and curEvent to
 * drive swipes, and NextPage moves curEvent and reruns ShowEvent. Billing items are bought through
 * ShopManager.RequestBuy, and gold is bought with a reward packet.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameAsset;
using TalvoLio;
using PrinoNia;
using PacketModel;

public class UI_Shop : MonoBehaviour {
	/// <summary>
	/// Number of buttons built in each of the gold and gem lists; it also sets the grid layout,
	/// with half of it per row.
	/// </summary>
	const int MAXCASHITEM = 6;
	/// <summary>
	/// Number of event slots and dots, and the modulus used to wrap curEvent in the carousel.
	/// </summary>
	const int MAXEVENTITEM = 8;

	/// <summary>
	/// Preview character spawned by ShowEvent. DestroyCha destroys its body and clears this
	/// reference before a new preview is made, on every tab switch and when the screen closes.
	/// </summary>
	TalvoLio.KnightPlayer m_pTempPlayer = null;

	/// <summary>
	/// Set by SearchUser_CB only when the server returns a non-empty name. OpenSearchUser and
	/// OnStartUI clear it, so SendGift only buys after a successful search in the current panel
	/// session.
	/// </summary>
	string giftNickName = string.Empty;

	/// <summary>
	/// Title of the event package on display. Cleared on every tab switch and at the start of
	/// ShowEvent, then set once the package title is built.
	/// </summary>
	string curGoodsName = string.Empty;

	public string GetGoodsName(){
		return (!string.IsNullOrEmpty(curGoodsName))? curGoodsName : string.Empty;
	}

	/// <summary>
	/// Event slot being dragged. Update sets it when a press starts, and NextPage sets it to the
	/// newly selected slot.
	/// </summary>
	Transform eventContents = null;
	Transform tabs = null;
	Transform set_goods = null;
	Transform set_eventGoods = null;
	public GameObject bt_goods_cash = null;
	public GameObject dot = null;

	Transform bt_buyNow = null;

	bool enableGift = false;
	public Transform set_suerNick = null;
	public Transform cash30 = null;

	/// <summary>
	/// Consumed once in OnCloseUI, which asks the ui object to open the gacha shop after this
	/// screen closes.
	/// </summary>
	bool gachaOpenReady = false;
	/// <summary>
	/// Set when SelectTab_Init opens the event tab. If no event slot is available, ShowEvent then
	/// falls back to the gold tab instead of showing the empty panel.
	/// </summary>
	bool eventPopup = false;

	AssetShopData selectShopAsset;
	/// <summary>
	/// Bonus percentage from the server. 0 hides the bonus badge on every gem button.
	/// </summary>
	int bonusValue = 0;

	bool dragOn = false;
	bool keyDown = false;
	/// <summary>
	/// Carousel phase read by Update: 0 follows the finger, 1 slides the page out on its own, and
	/// any other value eases the page back to the centre.
	/// </summary>
	int changePage = 0;
	/// <summary>
	/// startPosX is the pointer x at press time, and dragPosX is the signed offset from it. A
	/// negative offset means the drag went left.
	/// </summary>
	float startPosX = 0.0f;
	float dragPosX = 0.0f;
	int curEvent = 0;
	/// <summary>
	/// Wall-clock stamp of the last remaining-time refresh. Update compares only its Second field,
	/// so the label is rewritten at most once per second.
	/// </summary>
	DateTime saveDateTime;
	UILabel num_remainTime = null;
	Transform set_title = null;

	/// <summary>
	/// Selected tab: 0 is events, 1 is gold and 2 is gems. It is also the index of the tab child
	/// and of the set_goods child that gets shown.
	/// </summary>
	int shopType = 1;
	/// <summary>
	/// 0 makes SetGoodsKind force the gold tab, whatever tab was requested.
	/// </summary>
	int displayBillingShop = 1;
	/// <summary>
	/// Step direction for NextPage: 1 after a leftward swipe and -1 after a rightward one.
	/// </summary>
	int dragDir = 1;
	/// <summary>
	/// OnStartUI sets this, so the first ShowEvent after opening starts from a random enabled slot.
	/// Later runs keep the current slot.
	/// </summary>
	bool rndEvent = true;

	/// <summary>
	/// Caches parts of the hierarchy by child index: child 0 is set_goods, whose child 0 is the
	/// event panel holding the slot container and "dots", and child 1 is tabs. The prefab's child
	/// order must match these indexes. One dot is added per event slot here, so ShowEvent can
	/// address dots by slot index.
	/// </summary>
	void Awake ()
	{
		Transform trans = transform;

		displayBillingShop = ServerAsset.Instance.GetInt("DisplayBillingShop", 1);

	 	set_title = trans.Find("set_title");
		set_goods = trans.GetChild(0);
		set_eventGoods = set_goods.GetChild(0).GetChild(0);

		var dots = set_goods.GetChild(0).Find("dots").gameObject;
		for(int i=0;i<MAXEVENTITEM;i++){
			NGUITools.AddChild(dots, dot);
		}

		tabs = trans.GetChild(1);

		bt_buyNow = set_goods.GetChild(0).Find("bt_buyNow");
	}

	void OnDestroy ()
	{
	}

	public void OpenSearchUser()
	{
		// Clearing the name first keeps a stale search result from being sent as a gift.
		giftNickName = string.Empty;

		set_suerNick.gameObject.SetActive(true);
		set_suerNick.Find("bt_search").gameObject.SetActive(true);
		set_suerNick.Find("bt_sendGift").gameObject.SetActive(false);

		set_suerNick.Find("inputBox").GetChild(0).GetComponent<UILabel>().text = Localization.Get("Search Fr ID");
	}

	public void SearchUser()
	{
		// An empty input returns without sending any request.
		string searchName = set_suerNick.Find("inputBox").GetComponent<UIInput>().value;
		if( string.IsNullOrEmpty(searchName) )
			return;
		
		ActionParam param = new ActionParam();
		// Looks the friend up by nickname only; the user id is sent as 0 and the request type
		// selects a name search.
		param[ eKeyParam.FriendUserId ] = 0;
		param[ eKeyParam.FriendNickName ] = searchName;
		param[ eKeyParam.RequestType ] = (int)eFRIENDREQUEST.REQ_NAME;
		param[ eKeyParam.KnightDataType ] = 0;
		GameAction.Send(eSendType.FRIEND_DATA,  param, false, SearchUser_CB);
	}
	
	/// <summary>
	/// On any result other than SUCCESS, the panel stays in search mode. On success, the name is
	/// stored with NetUser, the search button is swapped for the send button, and the confirm text
	/// and gem price of the gift billing item are filled in.
	/// </summary>
	public void SearchUser_CB( eNetReceiveType type,  GameAction gameAction )
	{
		ActionResult responseData = gameAction.GetResponseData();
		int resultCode = (int)responseData[eKeyParam.ResultCode];
		
		if((eERROR) resultCode != eERROR.SUCCESS)
			return;
		
		string _userName = responseData["NickName"].ToString();

		// If the server returns an empty name, the previous value is kept, which after
		// OpenSearchUser is empty.
		if(!string.IsNullOrEmpty(_userName))
			giftNickName = _userName;

		NetUser.SetPresentUserName(giftNickName);

		set_suerNick.Find("bt_search").gameObject.SetActive(false);
		set_suerNick.Find("bt_sendGift/txt_title").GetComponent<UILabel>().text = string.Format(Localization.Get("Send Gift Confirm"), giftNickName);

		AssetBillingItem asset = AssetManager.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), BillingItemCode.cutomGift);
		set_suerNick.Find("bt_sendGift/num_reward").GetComponent<UILabel>().text = asset._BuyCash.ToString();

		set_suerNick.Find("bt_sendGift").gameObject.SetActive(true);
	}

	public void SendGift()
	{
		// Buys only when a nickname was found and the gift billing item exists for this platform
		// code. The panel closes in every case.
		if(!string.IsNullOrEmpty(giftNickName)){
			AssetBillingItem billingAsset = DordeRex.Singleton<GameAsset.AssetManager>.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), BillingItemCode.cutomGift);
			if( billingAsset != null )
				ShopManager.Instance.RequestBuy(billingAsset);
		}
		
		set_suerNick.gameObject.SetActive(false);
	}

	public void CloseSearchUser()
	{
		set_suerNick.gameObject.SetActive(false);
	}

	public void StartUI ()
	{
		Debug.Log ("[UI_Shop] StartUI()");

		DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.Shop);
	}
	
	public void CloseUI ()
	{
		Debug.Log ("[UI_Shop] CloseUI()");

		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Shop);
	}

	/// <summary>
	/// Resets the random-start flag and the gift name, reads the bonus, then builds the tab. The
	/// bonus must be read before SetGoodsKind, because ShowCashList draws the bonus badges from
	/// bonusValue.
	/// </summary>
	public void OnStartUI ()
	{
		rndEvent = true;

		Debug.Log ("[UI_Shop] OnStartUI()");

		giftNickName = string.Empty;

		GetBonusValue();
		SetGoodsKind();

		// When both saved prefs are non-empty, a purchase is still pending and is handed back to
		// ShopManager. The subscription labels are refreshed only when no purchase is pending.
		string key = Crypto.GetPrefsString("pviItemId", string.Empty);
		string payload = Crypto.GetPrefsString("payload", string.Empty);
		if(!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(payload)){
			ShopManager.Instance.OnMarketPurchaseString(key, string.Empty, ShopManager.Instance.ConvertStringToDictionary(payload));
		}else{
			CheckCash30();
		}

		// Shows the event marker on the third tab only when the server flag is exactly 1.
		int eventOn = ServerAsset.Instance.GetInt("BillingItemEventOn", 0);
		if(eventOn == 1){
			var icon_event = tabs.GetChild(2).Find("icon_event");
			if(icon_event != null)
				icon_event.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Hides every cash30 label, then gathers up to three subscription-like billing items whose
	/// _code is non-zero. Each item that has a recorded buy date gets a label. Type 2 shows its
	/// remaining days while inside the 30-day window, type 4 shows only its name, and other types
	/// show nothing. Label i pairs with list entry i, so a missing item shifts the later ones up
	/// one label.
	/// </summary>
	private void CheckCash30(){
		for(int child = 0; child < cash30.childCount; child++){
			cash30.GetChild(child).gameObject.SetActive(false);
		}

		System.DateTime lastBuyDate;
		lastBuyDate = new System.DateTime();

		List<AssetBillingItem> billingItemList = new List<AssetBillingItem>();
		AssetBillingItem cashMonth = AssetManager.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), BillingItemCode.cash30);
		AssetBillingItem cashPet = AssetManager.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), BillingItemCode.cash30pet);
		AssetBillingItem cashSkin = AssetManager.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), BillingItemCode.cash30skin);

		if(cashMonth._code != 0)
			billingItemList.Add(cashMonth);
		
		if(cashPet._code != 0)
			billingItemList.Add(cashPet);

		if(cashSkin._code != 0)
			billingItemList.Add(cashSkin);

		// Only the first min(label count, item count) entries are checked, so extra items never
		// index past the labels.
		int showCount = 0;
		int arrayCount = Mathf.Min (cash30.childCount, billingItemList.Count);
		
		for(int child = 0; child < arrayCount; child++){
			if (DordeRex.Singleton<UserManager>.Instance.GetBillingItemBuyDate(billingItemList[child].ID, ref lastBuyDate) == false)
				continue;

			if(billingItemList[child]._type == 2){
				if(DordeRex.Singleton<UserManager>.Instance.IsBuyBillingItemToDay(billingItemList[child].ID, 30, ref lastBuyDate)){
					// Remaining days are 30 plus GetDiffDay between the buy date and server time.
					// If GetDiffDay returns -12, the label reads 18 days.
					int remainDay = 30 + GameManager.Instance.GetDiffDay(lastBuyDate, DordeRex.Singleton<UserManager>.Instance.GetServerTime());
					cash30.GetChild(child).GetComponent<UILabel>().text = Localization.Get(billingItemList[child]._name)+ " : " + remainDay.ToString() + " " + Localization.Get("day");
					cash30.GetChild(child).gameObject.SetActive(true);
					showCount++;
				}
			}else if ( billingItemList[child]._type == 4) {
				cash30.GetChild(child).GetComponent<UILabel>().text = Localization.Get (billingItemList [child]._name);
				cash30.GetChild (child).gameObject.SetActive (true);
				showCount++;
			}
		}

		// The second pass counts only visible labels in j, so they stack without gaps, 32 units
		// apart, centred for showCount items.
		int j = 0;
		for(int child = 0; child < cash30.childCount; child++){
			if(cash30.GetChild(child).gameObject.activeInHierarchy)
			{
				cash30.GetChild(child).localPosition = GameManager.Instance.SetIconArrayPosY(showCount, j, 32);
				j++;
			}
		}
	}

	/// <summary>
	/// Yields one frame, so the extra camera is set on the frame after SetGoodsKind starts this
	/// coroutine.
	/// </summary>
	private IEnumerator SetCam(){
		yield return null;
		GameManager.Instance.SetExtraCam(true, new Vector3(0.0f, 47.8f, 10.0f), Quaternion.Euler(0.0f, -180.0f, 0.0f), 80, false, 130);
	}

	public void GachaOpenReady(){
		gachaOpenReady = true;
	}

	/// <summary>
	/// Puts the extra camera back with its closing parameters and removes the preview character.
	/// The gacha request is sent once, only if GachaOpenReady was called while the shop was open.
	/// </summary>
	void OnCloseUI ()
	{
		Debug.Log ("[UI_Shop] OnCloseUI()");

		GameManager.Instance.SetExtraCam(false, new Vector3(0.0f, 52.0f, 15.0f), Quaternion.Euler(10.0f, -170.0f, 0.0f), 60, false, 30);
		DestroyCha();

		if(gachaOpenReady){
			gachaOpenReady = false;
			GameObject.FindWithTag("ui").SendMessage("UIOn_GachaShop_Delay", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Hides the first two tabs, leaving only the gem tab at index 2.
	/// </summary>
	public void OnlyGemList(){
		tabs.GetChild(0).gameObject.SetActive(false);
		tabs.GetChild(1).gameObject.SetActive(false);
	}

	/// <summary>
	/// The tab index comes from the pressed button's ButtonHelper. With displayBillingShop at 0,
	/// tabs 0 and 2 show a notice, and SetGoodsKind then forces shopType back to 1.
	/// </summary>
	public void SelectTab(){
		int shopKind_Init = UIButton.current.transform.GetComponent<ButtonHelper>().index;
		if(displayBillingShop == 0){
			if(shopKind_Init == 0 || shopKind_Init == 2) {
				GameManager.Instance.SimpleError("testNotice");
			}
		}
		shopType = shopKind_Init;
		SetGoodsKind();
	}

	/// <summary>
	/// Only records the tab; nothing is rebuilt until SetGoodsKind runs, as in OnStartUI. Opening
	/// on tab 0 this way arms the fallback to the gold tab.
	/// </summary>
	public void SelectTab_Init(int _index){
		shopType = _index;

		if(_index == 0){
			eventPopup = true;
		}
	}

	/// <summary>
	/// Applies shopType to the screen. It styles the tabs, shows one goods panel, hides "empty",
	/// clears the preview, schedules the camera, then fills the panel for the chosen tab.
	/// </summary>
	public void SetGoodsKind()
	{
		if(displayBillingShop == 0){
			shopType = 1;
		}

		curGoodsName = string.Empty;

		GameObject.FindWithTag("ui").SendMessage("HideTopBar", false, SendMessageOptions.DontRequireReceiver);

		for(int i=0; i<tabs.childCount; i++){
			UISprite tab = tabs.GetChild(i).GetChild(0).GetComponent<UISprite>();
			Vector3 temp = tabs.GetChild(i).localPosition;
			// The selected tab sits at y -4 with a 70-high sprite; the others sit at y -10 with
			// height 56.
			if( i == shopType ) {
				temp.y = -4.0f;
				tab.spriteName = "bg_tab2";
				tab.height = 70;
			} else {
				temp.y = -10.0f;
				tab.spriteName = "bg_tab3";
				tab.height = 56;
			}

			tabs.GetChild(i).localPosition = temp;
		}

		// Every set_goods child whose index is not shopType is hidden, so "empty" stays hidden
		// unless ShowEvent or NextPage turns it on afterwards.
		int childCount = set_goods.childCount;
		set_goods.Find("empty").gameObject.SetActive(false);
		for(int i=0; i<childCount; i++){
			if( i == shopType ) set_goods.GetChild(i).gameObject.SetActive(true);
			else set_goods.GetChild(i).gameObject.SetActive(false);
		}

		DestroyCha();
		StartCoroutine(SetCam());
		switch(shopType)
		{
		case 0:
			// Background child 0 is shown only on the event tab.
			transform.Find("bg").GetChild(0).gameObject.SetActive(true);
			StartCoroutine(ShowEvent());
			break;
		case 1:
			transform.Find("bg").GetChild(0).gameObject.SetActive(false);
			ShowGoldList();
			SetTitle( Localization.Get("buygold"), string.Empty);
			break;
		case 2:
			transform.Find("bg").GetChild(0).gameObject.SetActive(false);
			StartCoroutine(ShowCashList());
			SetTitle( Localization.Get("buygem"), string.Empty);
			break;
		}
	}

	public bool CheckEnableServiceType(){
		return UserManager.Instance.IsServiceType();
	}

	/// <summary>
	/// The button's index is the position in billing list 0 for this platform. When no item is
	/// found, error 703 is shown and nothing is bought.
	/// </summary>
	public void SelectGoods_Cash(){
		Debug.Log("SelectGoods_Cash");

		int idx = UIButton.current.transform.GetComponent<ButtonHelper>().index;
		AssetBillingItem billing_item = DordeRex.Singleton<AssetManager>.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), 0, idx);

		if(billing_item == null){
			GameManager.Instance.SimpleError("errorMsg_703");
			return;
		}

		ShopManager.Instance.RequestBuy(billing_item);
	}

	/// <summary>
	/// Scans every shop item with _shopType 3 whose _goodsIndex equals the button index, and keeps
	/// the last match. It then opens a yes/no popup with the gem price and gold amount, and Yes
	/// calls SelectGoods_Gold_Confirm.
	/// </summary>
	public void SelectGoods_Gold(){
		int goodsIndex = UIButton.current.transform.GetComponent<ButtonHelper>().index;
		int count = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem.GetCount();
		for(int i = 0; i < count; i++) {
			GameAsset.AssetShopData _data = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem[i];
			if(_data._shopType != 3)
				continue;

			if(_data._goodsIndex != goodsIndex)
				continue;

			selectShopAsset = _data;
		}

		int useCash = selectShopAsset._buyGem;
		ActionParam param = new ActionParam();
		param[KeyString.INT] = useCash;
		param[KeyString.STRING] = eIconPath.ICON_CASH;
		GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, string.Format(Localization.Get("confirm_buy_gold"), useCash, selectShopAsset._goodsAmount), SelectGoods_Gold_Confirm, null, param);
	}

	/// <summary>
	/// Checks the selection again at confirm time. A price of zero or less exits silently, and a
	/// balance below the price shows the short-cash message. Otherwise it builds a saved reward
	/// packet: with _buyGem 50 and _goodsAmount 10000, the packet holds CASH -50 and GOLD +10000,
	/// with the shop code in paramStr, and RewardManager carries it out.
	/// </summary>
	public void SelectGoods_Gold_Confirm(){
		if(selectShopAsset._buyGem <= 0)
			return;
		
		int deCash = selectShopAsset._buyGem;
		if( DordeRex.Singleton<GuildManager>.Instance.GetCash() < deCash ) {
			GameManager.Instance.ShortCash();
			return;
		}

		CUserRewardPacket reward = new CUserRewardPacket();
		reward.reqType = (int)CUserRewardPacket.ReqType.SHOP_GOLD;
		reward.isSave = true;
		reward.showUI = true;
		reward.paramStr = selectShopAsset._code.ToString();

		reward.AddReward((int)eREWARDTYPE.CASH, 0, -deCash);
		reward.AddReward((int)eREWARDTYPE.GOLD, 0, selectShopAsset._goodsAmount);

		DordeRex.Singleton<RewardManager>.Instance.Create(reward);
	}

	/// <summary>
	/// Buys the slot currently shown in the carousel.
	/// </summary>
	public void ClickEventItem(){
		EventItem_DirectBuy(curEvent);
	}

	/// <summary>
	/// Looks up billing list 1 by slot index and applies the per-type purchase limits before
	/// calling RequestBuy. Type 2 is refused while IsBuyBillingItemToDay reports a buy within 30
	/// days. Types not listed in the switch go straight to purchase.
	/// </summary>
	public void EventItem_DirectBuy(int _buttonIndex){
		AssetBillingItem billing_item = DordeRex.Singleton<GameAsset.AssetManager>.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), 1, _buttonIndex);

		if(billing_item == null){
			GameManager.Instance.SimpleError("errorMsg_703");
			return;
		}

		Debug.Log("product ID = " + billing_item._ProductID + "  event Index = " + _buttonIndex.ToString());

		switch(billing_item._type) {
		case 1:		// 유저당 1회
		case 4:		// 1회 DB영속/세션레벨 (사용이력 있으면 폐지)
			if(DordeRex.Singleton<UserManager>.Instance.IsBuyBillingItem( billing_item.ID )){
				GameManager.Instance.SimpleError("errorMsg_701");
				return;
			}
			break;
		case 2:
			System.DateTime t;
			t = new System.DateTime();
			if(DordeRex.Singleton<UserManager>.Instance.IsBuyBillingItemToDay( billing_item.ID, 30, ref t)){
				GameManager.Instance.SimpleError("errorMsg_702");
				return;
			}
			break;
		case 3:		// 월 1회~
			if(DordeRex.Singleton<UserManager>.Instance.IsBuyBillingItemToMonth(billing_item.ID)){
				GameManager.Instance.SimpleError("errorMsg_702");
				return;
			}
			break;
		}

		ShopManager.Instance.RequestBuy(billing_item);
	}

	private void GetBonusValue(){
		// Read as a percentage, with 0 as the default when the server value is absent.
		bonusValue = ServerAsset.Instance.GetInt ("BillingBonusCash", 0);
	}

	public void GotoCafeEvent_Billing(){
		// Opens the event article only when the server gives a positive article id.
		int eventArticle = ServerAsset.Instance.GetInt("BillingItemEventUrl", 0);
		if(eventArticle > 0){
			GLink.sharedInstance().executeArticle(eventArticle);
		}
	}

	/// <summary>
	/// Coroutine that waits until market data status is non-zero. The MAXCASHITEM buttons are built
	/// only on the first run, when the container is empty. Every run refreshes titles, bonus badges
	/// and first-buy badges. Both loops index billing list 0 from 0 to 5, so it must hold at least
	/// six entries.
	/// </summary>
	IEnumerator ShowCashList(){

		int billingItemEventOn = ServerAsset.Instance.GetInt("BillingItemEventOn", 0);
		// The event banner is shown when the server flag is 1 or 2.
		set_goods.GetChild(shopType).Find("set_Event").gameObject.SetActive( billingItemEventOn==1 || billingItemEventOn==2 );

		List<AssetBillingItem> billing_item = null;
		Debug.Log("ShowCashList - Start");
		while( ShopManager.Instance.IsMarketDataComplete() == 0 ) yield return null;

		Debug.Log("ShowCashList - Finish");

		Transform set_gift = set_goods.GetChild(shopType).Find ("set_Gift");
		set_gift.gameObject.SetActive (enableGift);

		Transform set_goodsType = set_goods.GetChild (shopType).GetChild (0);

		billing_item = DordeRex.Singleton<GameAsset.AssetManager>.Instance.BillingItem.FindList(ShopManager.Instance.GetPlatformCode(), 0);
		if(set_goodsType.childCount == 0){
			for(int i = 0; i < MAXCASHITEM; i++) {
				GameObject newbt = NGUITools.AddChild(set_goodsType.gameObject, bt_goods_cash);
				Transform btTrans = newbt.transform;
				btTrans.Find("icon").GetComponent<UISprite>().spriteName = "shopicon_cash" + (i + 1).ToString();
				btTrans.Find ("icon").GetComponent<UISprite> ().spriteName = "shopicon_cash" + (i + 1).ToString();
				btTrans.Find("txt_point").gameObject.SetActive (true);
				btTrans.Find("txt_point").GetComponent<UILabel>().text = "+"+ billing_item[i]._vipPoint.ToString();
				Transform set_cost = btTrans.Find("set_cost");

				// After the wait, a positive status means store prices are available, so the
				// store's currency text and cost are shown. Otherwise, which here means a negative
				// status, the currency icon and the fixed cost from the asset table are used.
				if(ShopManager.Instance.IsMarketDataComplete() > 0){
					set_cost.Find("icon_cost_text").gameObject.SetActive (true);
					set_cost.Find("icon_cost").gameObject.SetActive (false);
					
					set_cost.Find("icon_cost_text").GetComponent<UILabel> ().text = Localization.Get (ShopManager.Instance.GetCurrency(billing_item[i]._ProductID));
					set_cost.Find ("num_cost").GetComponent<UILabel> ().text = ShopManager.Instance.GetCost(billing_item[i]._ProductID);
				}else{
					set_cost.Find("icon_cost_text").gameObject.SetActive (false);
					set_cost.Find("icon_cost").gameObject.SetActive (true);
					set_cost.Find ("icon_cost").GetComponent<UISprite> ().spriteName = ShopManager.Instance.GetCurrencyIcon();
					set_cost.Find ("num_cost").GetComponent<UILabel> ().text = ShopManager.Instance.GetCostFix(billing_item[i]);
				}

				Transform title = btTrans.Find("txt_title");
				title.GetChild(0).GetComponent<UISprite>().spriteName = eIconPath.ICON_CASH;


				// Lays out six buttons, three per row, using the 230 and 340 spacings.
				btTrans.localPosition = GameManager.Instance.SetIconArrayPosXY(MAXCASHITEM, MAXCASHITEM / 2, i, 230, 340);


				// 버튼설정
				btTrans.GetComponent<ButtonHelper>().index = i;
				EventDelegate.Add(btTrans.GetComponent<UIButton>().onClick, SelectGoods_Cash);
			}


			// The gift price label takes the gift item's icon name, drops its first five
			// characters and upper-cases the rest to form a localization key, then appends _cost.
			// The gem count comes from _BuyCash.
			if(enableGift){
				AssetBillingItem asset = AssetManager.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), BillingItemCode.cutomGift);
				if(asset != null){
					string iconName = asset._icon;
					if(!string.IsNullOrEmpty(iconName)){
						iconName = iconName.Substring(5).ToUpper();
					}

					set_gift.Find("bt_Gift").Find("txt_price").GetComponent<UILabel>().text = Localization.Get(iconName)+ " " + asset._cost.ToString();
					set_gift.Find("bt_Gift").Find("num_gem").GetComponent<UILabel>().text = asset._BuyCash.ToString();
				}
			}
		}

		for(int i=0; i<set_goodsType.childCount; i++){
			Transform btTrans = set_goodsType.GetChild(i);
			btTrans.Find("txt_itemTitle").GetComponent<UILabel>().text = Localization.Get("gem_" + (i + 1).ToString());

			// count stacks the badges: the first visible one sits at y 60 and a second at y 26,
			// that is 60 - 34.
			int count = 0;
			Transform set_bonus = btTrans.Find("set_bonus");
			if( bonusValue != 0 ){
				set_bonus.gameObject.SetActive(true);
				// Bonus gems are the percentage of _BuyCash, rounded. For example, 300 gems with
				// bonusValue 10 gives "+30".
				set_bonus.GetChild(0).GetComponent<UILabel>().text = "+" + Mathf.Round(billing_item[i]._BuyCash * bonusValue * 0.01f).ToString();
				set_bonus.localPosition = Vector3.up*(60-count*34);
				count++;
			}
			else
				set_bonus.gameObject.SetActive(false);
			
			Transform set_firstBuy = set_goodsType.GetChild(i).Find("set_firstbuy");
			// The first-buy badge shows _firstTimeCash only while the item has not been bought
			// this month.
			if( false == UserManager.Instance.IsBuyBillingItemToMonth(billing_item[i].ID)) {
				set_firstBuy.gameObject.SetActive(true);
				set_firstBuy.GetChild(0).GetComponent<UILabel>().text = "+" + billing_item[i]._firstTimeCash.ToString();
				set_firstBuy.localPosition = Vector3.up*(60-count*34);
				count++;
			}
			else
				set_firstBuy.gameObject.SetActive(false);
			
			Transform title = btTrans.Find("txt_title");;

			title.GetComponent<UILabel>().text = billing_item[i]._BuyCash.ToString();
			title.GetChild(0).GetComponent<UISprite>().spriteName = eIconPath.ICON_CASH;
		}
	}

	/// <summary>
	/// Builds the gold buttons once, from shop items with _shopType 3 in table order. It reads
	/// shopData[0..5], so the table needs at least six such items. Each button's index is its
	/// position i, and SelectGoods_Gold matches that index against _goodsIndex.
	/// </summary>
	private void ShowGoldList(){
		Transform set_goodsType = set_goods.GetChild (shopType).GetChild (0);
		if (set_goodsType.childCount == 0) {
			List<AssetShopData> shopData = new List<AssetShopData>();

			int count = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem.GetCount();
			for(int i = 0; i < count; i++) {
				AssetShopData _data = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem[i];
				if(_data._shopType != 3)
					continue;

				shopData.Add(_data);
			}

			for(int i = 0; i < MAXCASHITEM; i++) {
				GameObject newbt = NGUITools.AddChild(set_goodsType.gameObject, bt_goods_cash);
				Transform btTrans = newbt.transform;
				btTrans.Find ("icon").GetComponent<UISprite> ().spriteName = "shopicon_gold" + (i + 1).ToString ();
				
				Transform title = btTrans.Find("txt_title");
				title.GetComponent<UILabel>().text = shopData[i]._goodsAmount.ToString ("n0");
				title.GetChild (0).GetComponent<UISprite>().spriteName = eIconPath.ICON_GOLD;
				title.localScale = new Vector3(0.8f, 0.9f, 0.9f);

				btTrans.Find("txt_point").gameObject.SetActive (false);
				btTrans.localPosition = GameManager.Instance.SetIconArrayPosXY(MAXCASHITEM, MAXCASHITEM / 2, i, 230, 340);

				// 버튼설정
				btTrans.GetComponent<ButtonHelper>().index = i;

				btTrans.Find("set_firstbuy").gameObject.SetActive(false);
				btTrans.Find("set_bonus").gameObject.SetActive(false);
				btTrans.Find("txt_itemTitle").GetComponent<UILabel>().text = Localization.Get("goldItem" + (i + 1).ToString());

				EventDelegate.Add(btTrans.GetComponent<UIButton>().onClick, SelectGoods_Gold);

				Transform set_cost = btTrans.Find("set_cost");
				set_cost.Find("icon_cost_text").gameObject.SetActive (false);
				set_cost.Find("icon_cost").gameObject.SetActive (true);

				int gems = shopData[i]._buyGem;
				UILabel cost = set_cost.Find("num_cost").GetComponent<UILabel> ();
				// The "n0" format adds group separators, so 12000 shows as 12,000 in the current
				// culture.
				cost.text = gems.ToString("n0");
				set_cost.Find ("icon_cost").GetComponent<UISprite> ().spriteName = eIconPath.ICON_CASH;
			}
		}
	}

	/// <summary>
	/// Checks only the first non-zero price, in the order gems, gold, coins, and shows the matching
	/// shortage message on failure. An item with no positive price returns false with no message.
	/// Costs are passed to the Valid checks as negative amounts.
	/// </summary>
	bool ValidCheck(){
		bool valid = false;
		if (selectShopAsset._buyGem > 0) {
			int useCash = selectShopAsset._buyGem;
			valid = DordeRex.Singleton<GuildManager>.Instance.ValidCash(-useCash);
			if (!valid) {
				GameManager.Instance.ShortCash();
			}
		} else if (selectShopAsset._buyGold > 0) {
			valid = DordeRex.Singleton<GuildManager>.Instance.ValidGold(-selectShopAsset._buyGold);
			if(!valid) {
				GameManager.Instance.ShortGold();
			}
		} else if (selectShopAsset._buyCoin > 0) {
			valid = DordeRex.Singleton<GuildManager>.Instance.ValidCoin(-selectShopAsset._buyCoin);
			if(!valid) {
				string str = Localization.Get ("errorMsg_003");
				GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, str);
			}
		}else{
			return false;
		}
		return valid;
	}

	//////////////////////////////////////////////////
	// 상점 이벤트 슬라이드 관련
	//////////////////////////////////////////////////
	void Update(){
		if(shopType != 0)
			return;

		// A press that starts a new hold records the start x, resets the page phase and grabs the
		// current slot. While the hold continues, only the offset updates.
		if(Input.anyKey){
			if(!keyDown){
				dragOn = true;
				keyDown = true;
				changePage = 0;
				startPosX = Input.mousePosition.x;
				dragPosX = 0;

				eventContents = set_eventGoods.GetChild(curEvent);
			}else if(dragOn){
				dragPosX = Input.mousePosition.x - startPosX;
			}
		}else if(keyDown){
			keyDown = false;
			if(changePage == 0){
				//1페이지 차이가 40이상 안되고 손을 뗏을때
				changePage = 2;
			}
		}

		//슬라이딩의 방향
		if(changePage == 0){
			// A drag of more than 40 units commits to a page change. A drag of -60 gives dragDir
			// 1, so the page slides left. Smaller drags move the page and nudge the camera by 1%
			// of the offset.
			if(Mathf.Abs(dragPosX) > 40){
				dragDir = (dragPosX < 0)? 1 : -1;
				changePage = 1;
			}else if(Mathf.Abs(dragPosX) > 0){
				eventContents.localPosition = Vector3.right*dragPosX;
				GameObject.FindWithTag("ui").SendMessage("MoveCam_chaInfoDirect", dragPosX*0.01f, SendMessageOptions.DontRequireReceiver);
			}
		}else if(changePage == 1){
			//1페이지 차이를 넘기면 페이지를 바꿈
			if(Mathf.Abs(eventContents.localPosition.x) > 400){
				NextPage(dragDir);
			}
			else{
				eventContents.localPosition -= Vector3.right*Time.deltaTime*dragDir*3000;
				GameObject.FindWithTag("ui").SendMessage("MoveCam_chaInfoDirect", eventContents.localPosition.x*0.01f, SendMessageOptions.DontRequireReceiver);
			}
		}else{
			// Eases back towards the centre by deltaTime*20 of the remaining distance each frame.
			// This also brings in the new page that NextPage placed at ±800.
			eventContents.localPosition = Vector3.Lerp(eventContents.localPosition, Vector3.zero, Time.deltaTime*20);
		}


		// num_remainTime is set only for a type 3 event item. The end date is read from the server
		// values every frame, but the text changes only when the wall-clock second does.
		if(num_remainTime != null){
			string endValue = ServerAsset.Instance.Get("EventEquipSell_EdDate", "0");
			DateTime endTime = Convert.ToDateTime (endValue);
			
			DateTime nowTime = UserManager.Instance.GetServerTime();
			
			DateTime saveTimeInterval = DateTime.Now;
			if(saveTimeInterval.Second != saveDateTime.Second){
				saveDateTime = saveTimeInterval;
				
				TimeSpan timeDiff = endTime - nowTime;
				
				// A gap of 2 days 3 hours 4 minutes 5 seconds gives " : 2<day> 3<hour> 04:05",
				// with the unit words localized.
				string strTime = string.Format(" : {0}" + Localization.Get("day") + " {1}" + Localization.Get("hour") + " {2:00}:{3:00}", timeDiff.Days, timeDiff.Hours, timeDiff.Minutes, timeDiff.Seconds);
				num_remainTime.text = Localization.Get("Remain Time") + strTime;
			}
		}
	}
	
	private void DestroyCha(){
		if (m_pTempPlayer != null) {
			if( m_pTempPlayer.body != null ) {
				Destroy(m_pTempPlayer.body.gameObject);
			}
			m_pTempPlayer = null;
		}
	}

	/// <summary>
	/// One flag per event slot, filled by ShowEvent and read by NextPage and the dot layout. True
	/// means the slot is skipped.
	/// </summary>
	private bool[] disableEventItem = new bool[MAXEVENTITEM];		// 이벤트 아이템 사용 불가능
	
	/// <summary>
	/// Coroutine that waits for market data, then marks each slot as usable or not. It picks the
	/// current slot, lays out the dots, moves the buy button into place and fills in the price.
	/// After removing the old preview and waiting one frame, it builds a preview character or
	/// equipment icons from the package, then sets the titles and the timer.
	/// </summary>
	IEnumerator ShowEvent(){
		// 상점한번에 끌때
		// 닫았다가 다시 실행할때
		while( ShopManager.Instance.IsMarketDataComplete() == 0 ) yield return null;

		curGoodsName = string.Empty;

		int eventCount = 0;
		string startValue = ServerAsset.Instance.Get("EventEquipSell_StDate", "0");
		string endValue = ServerAsset.Instance.Get("EventEquipSell_EdDate", "0");
		DateTime startTime = Convert.ToDateTime (startValue);
		DateTime endTime = Convert.ToDateTime (endValue);

		DateTime nowTime = UserManager.Instance.GetServerTime();
		// Seeds the refresh stamp that Update compares by its Second field.
		saveDateTime = nowTime.AddMinutes(1);

		// A slot is disabled when it has no billing item or its type is -1. Types 1 and 4 are
		// disabled once bought at all, and type 2 inside its 30-day window. Type 3 is disabled
		// when bought this month or when server time falls outside the start and end dates. Any
		// other type stays enabled.
		for (int i = 0; i < MAXEVENTITEM; ++i) {
			disableEventItem[i] = false;
			AssetBillingItem asset = AssetManager.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), 1, i);
			
			if(asset == null) {
				disableEventItem[i] = true;
				continue;
			}
			if(asset._type == -1) {
				disableEventItem[i] = true;
				continue;
			}
			
			if(asset._type == 1) {
				if (DordeRex.Singleton<UserManager>.Instance.IsBuyBillingItem(asset.ID)) {
					disableEventItem[i] = true;
					continue;
				}
			}
			else if(asset._type == 4) {
				if(DordeRex.Singleton<UserManager>.Instance.IsBuyBillingItem(asset.ID)) {
					disableEventItem[i] = true;
					continue;
				}
			}
			else if(asset._type == 2) {
				DateTime lastBuyDate;
				lastBuyDate = new System.DateTime();
				if (DordeRex.Singleton<UserManager>.Instance.IsBuyBillingItemToDay(asset.ID, 30, ref lastBuyDate)) {
					disableEventItem[i] = true;
					continue;
				}
			}
			else if(asset._type == 3) {
				if (DordeRex.Singleton<UserManager>.Instance.IsBuyBillingItemToMonth(asset.ID)) {
					disableEventItem[i] = true;
					continue;
				}
				else{
					if( nowTime > endTime || nowTime < startTime){
						disableEventItem[i] = true;
						continue;
					}
					
				}
			}

			eventCount++;
		}

		// With no usable slot, a popup-opened shop switches to the gold tab; otherwise the tab
		// stays selected and the empty panel is shown. Both paths set the popupEventShop pref to 1
		// and stop.
		if( eventCount == 0 ){
			if(eventPopup){
				shopType = 1;
				SetGoodsKind();
				eventPopup = false;
			}else{
				//탭은 유지한다
				set_goods.GetChild(shopType).gameObject.SetActive(false);
				set_goods.Find("empty").gameObject.SetActive(true);
			}

			PlayerPrefs.SetInt("popupEventShop", 1);
			yield break;
		}

		// Starts from a random slot and walks forward to the first enabled one. eventCount is
		// above zero here, so eight steps always find one: from 6, with 6 and 7 disabled, it lands
		// on 0.
		if(rndEvent){
			curEvent = UnityEngine.Random.Range(0,MAXEVENTITEM);
			for(int i=0,count = MAXEVENTITEM;i<count;++i){
				if(disableEventItem[curEvent]){
					curEvent = (curEvent+1)%MAXEVENTITEM;
				}else{
					break;
				}
			}
			rndEvent = false;
		}

		Transform dots = set_goods.GetChild(0).Find("dots");
		int j = 0;
		// Only enabled dots are shown. j gives them consecutive positions 40 apart, centred for
		// eventCount dots, and the current slot's dot is coloured cyan.
		for(int i = 0; i < MAXEVENTITEM; ++i) {
			Transform dot = dots.GetChild(i);
			if(disableEventItem[i]) {
				dot.gameObject.SetActive(false);
			}
			else {
				dot.gameObject.SetActive(true);
				dot.localPosition = GameManager.Instance.SetIconArrayPosX(eventCount, j, 40);
				j++;
			}
		}

		AssetBillingItem billing_item = null;
		billing_item = DordeRex.Singleton<AssetManager>.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), 1, curEvent);
		
		for(int i=0;i<MAXEVENTITEM;++i){
			if(i == curEvent){
				set_eventGoods.GetChild(i).gameObject.SetActive(true);
				set_eventGoods.GetChild(i).localPosition = Vector3.zero;
				dots.GetChild(i).GetComponent<UISprite>().color = Color.cyan;

				// The buy button is reparented under the shown slot, so it moves with the page
				// during a swipe.
				bt_buyNow.parent = set_eventGoods.GetChild(i);
				bt_buyNow.localPosition = Vector3.up*-580;
			}else{
				set_eventGoods.GetChild(i).gameObject.SetActive(false);
				dots.GetChild(i).GetComponent<UISprite>().color = Color.gray;
			}
		}

		Transform txt_cost = bt_buyNow.Find("txt_price2");

		Transform icon_currency = txt_cost.Find("icon_currency");
		Transform icon_currency_text = txt_cost.Find("icon_currency_text");


		if(ShopManager.Instance.IsMarketDataComplete() > 0){
			icon_currency_text.gameObject.SetActive (true);
			icon_currency.gameObject.SetActive (false);
			txt_cost.GetComponent<UILabel> ().text = ShopManager.Instance.GetCost(billing_item._ProductID);
			
			icon_currency_text.GetComponent<UILabel> ().text = Localization.Get (ShopManager.Instance.GetCurrency(billing_item._ProductID));
		}else{
			icon_currency_text.gameObject.SetActive (false);
			icon_currency.gameObject.SetActive (true);
			txt_cost.GetComponent<UILabel> ().text = ShopManager.Instance.GetCostFix(billing_item);
			icon_currency.GetComponent<UISprite> ().spriteName = ShopManager.Instance.GetCurrencyIcon();
		}

		txt_cost.Find ("txt_point").GetComponent<UILabel> ().text = billing_item._vipPoint.ToString("n0");

		// Unity destroys objects at the end of the frame, so waiting one frame after DestroyCha
		// lets the old body go before a new preview is created.
		DestroyCha();
		yield return null;

		AssetPackageItem packageData = AssetManager.Instance.PackageItem.FindCode(billing_item._itemIndex);

		Transform item = set_eventGoods.GetChild(curEvent);

		string mainTitle = Localization.Get(billing_item._name);
		string subTitle = string.Empty;
		if(!string.IsNullOrEmpty(billing_item._subName)){
			subTitle = Localization.Get(billing_item._subName);
		}

		// No package data means no preview. A package with _characterIndex above 0 previews that
		// character with SetDefaultKnight(5, 5). Otherwise any equipment rewards are previewed on
		// a temporary knight.
		if(packageData == null){
			
		}else if(packageData._characterIndex > 0){
			m_pTempPlayer = DordeRex.Singleton<KnightManager>.Instance.GetCreateTempPlayer (0, packageData._characterIndex, -1, false);
			if( m_pTempPlayer == null )yield break;
			m_pTempPlayer.SetDefaultKnight(5, 5);
		}else{
			List<int> itemCodes = IsEquipItemExist(packageData);
			if(itemCodes.Count > 0){
				int job = 0;

				bool creatPlayer = false;
				int grade = 0;

				// reward.cs에 비슷한 코드 참고.  (IsEquipItemExist)
				
				string name = string.Empty;
				List<string> iconName = new List<string>();
				List<int> rarity = new List<int>();

				int equipSexType = -1;
				int equipJobType = eTYPE.JOB_NULL;

				// The first equipment found in the table sets the job, the name and the temporary
				// player. A job of JOB_NULL picks a knight by the item's sex type. Every found
				// item is then equipped by slot type, weapon, armor or ring. Grade, sex type and
				// job type end up holding the last valid item's values.
				for(int i=0; i<itemCodes.Count; i++){
					AssetEquipData equipData = AssetManager.Instance.EquipList.FindCode(itemCodes[i]);

					if(equipData == null){
						continue;
					}
					equipSexType = equipData._sexType;
					equipJobType = equipData._jobType;

					grade = equipData._grade;
					rarity.Add(equipData._rarity);
					iconName.Add(RewardManager.Instance.GetIconName ((int)eREWARDTYPE.EQUIP, equipData._code));
					if(false == creatPlayer){
						creatPlayer = true;
						job = equipData._jobType;

						var tempJob = job;
						
						if(tempJob == eTYPE.JOB_NULL){
							switch((AssetSexType)equipData._sexType){
							case AssetSexType.MALE:
								tempJob = eTYPE.JOB_KNIGHT;
								break;
							case AssetSexType.FEMALE:
								tempJob = eTYPE.JOB_SPIDER;
								break;
							default:
								tempJob = eTYPE.JOB_WARRIOR;
								break;
							}
						}
						
						name = RewardManager.Instance.GetName((int)eREWARDTYPE.EQUIP, equipData._code);
						m_pTempPlayer = DordeRex.Singleton<KnightManager>.Instance.GetCreateTempPlayer (0, DordeRex.Singleton<GameAsset.AssetManager>.Instance.KnightList.FindJob((short)tempJob)._code);
					}
					
					if((eTYPE.EQUIP)equipData._type == eTYPE.EQUIP.eEQ_WEAPON ){
						m_pTempPlayer.myEquip.NewEquipItem(0, eTYPE.EQUIP.eEQ_WEAPON, equipData._code);
					}else if((eTYPE.EQUIP)equipData._type == eTYPE.EQUIP.eEQ_ARMOR){
						m_pTempPlayer.myEquip.NewEquipItem(0, eTYPE.EQUIP.eEQ_ARMOR, equipData._code);
					}else if((eTYPE.EQUIP)equipData._type == eTYPE.EQUIP.eEQ_RING){
						m_pTempPlayer.myEquip.NewEquipItem(0, eTYPE.EQUIP.eEQ_RING, equipData._code);
					}
				}

				// A job above 0 titles the package by job and grade; otherwise it uses the first
				// item's name and the grade.
				if(job > 0){
					mainTitle = string.Format(Localization.Get("pack_title_job"), Localization.Get("knight_name_"+job), grade.ToString());
				}else{
					mainTitle = string.Format(Localization.Get("pack_title_new"), name, grade.ToString());
				}

				string error = string.Empty;

				// The restriction note names the job when one is set, otherwise the sex type when
				// it isn't -1, and is left out when neither applies.
				if(equipJobType > 0){
					error = " (" + string.Format(Localization.Get("errorMsg_011"), Localization.Get("knight_name_"+ equipJobType) ) + ")";
				}else if(equipSexType != -1) {
					error = " (" + string.Format(Localization.Get("errorMsg_011"), Localization.Get("Sex" + equipSexType) ) + ")";
				}

				subTitle = string.Format(Localization.Get("pack_subTitle"), grade) + error;

				// Both icon slots in "context" get the grade's star circle. Sprites and rarity
				// colours are set only for the icons that exist, so with one item the second slot
				// shows just the circle.
				for(int i=0;i<2;i++){
					Transform icon = item.Find("context").GetChild(i);
					icon.GetChild(0).GetComponent<UISprite>().spriteName = "star_circle_" + grade.ToString();

					if(iconName.Count > i){
						icon.GetChild(1).GetComponent<UISprite>().spriteName = iconName[i];
						UISprite spr_ol = icon.GetChild(1).GetChild(0).GetComponent<UISprite>();
						spr_ol.spriteName = iconName[i] + "_ol";

						spr_ol.spriteName = iconName[i] + "_ol";
						spr_ol.color = GameManager.Instance.SetGradeColorEquip(rarity[i]);
					}
				}
			}
		}

		// Hands the preview to the Player-tagged object, turns it slightly, and moves the camera
		// by dragDir*3 before asking for the animated move to 0.
		if(m_pTempPlayer != null) {
			GameObject.FindWithTag("Player").SendMessage("LoadKnightTemp", m_pTempPlayer, SendMessageOptions.DontRequireReceiver);
			m_pTempPlayer.body.rotation = Quaternion.Euler (0, -10, 0);
			GameObject.FindWithTag("ui").SendMessage("MoveCam_chaInfoDirect", dragDir*3, SendMessageOptions.DontRequireReceiver);
			GameObject.FindWithTag("ui").SendMessage("MoveCam_chaInfo", 0, SendMessageOptions.DontRequireReceiver);
		}

		// Cleared so Update stops refreshing the timer unless this slot is type 3.
		num_remainTime = null;

		curGoodsName = mainTitle;
		// eventitem의 이름으로 title을 보여주자
		string txt_event = string.Empty;

		// Type 1 gets a one-time tag. Type 3 gets a limited-time tag and starts the countdown to
		// the event end date. Other types show no event text.
		switch(billing_item._type){
		case 1:
			txt_event = Localization.Get("1time limite");
			break;
		case 3:
			txt_event = Localization.Get("Time Limite");
			num_remainTime = item.Find("context/txt_notice").GetComponent<UILabel>();
			TimeSpan timeDiff = endTime - nowTime;
			string strTime = string.Format(" : {0}" + Localization.Get("day") + " {1}" + Localization.Get("hour") + " {2:00}:{3:00}", timeDiff.Days, timeDiff.Hours, timeDiff.Minutes, timeDiff.Seconds);
			num_remainTime.text = Localization.Get("Remain Time") + strTime;
			break;
		}

		SetTitle ( mainTitle, txt_event);

		Transform txt_subTitle = item.Find("txt_subTitle");
		if(txt_subTitle != null && !string.IsNullOrEmpty(subTitle)){
			txt_subTitle.GetComponent<UILabel>().text = subTitle;
		}
	}

	public void ShowEquipDetail(){
	}

	/// <summary>
	/// Writes the same text to the label and its two children. The event line is hidden when its
	/// text is empty. The title animation is stopped, then played, so it restarts from the
	/// beginning on every change.
	/// </summary>
	private void SetTitle(string _mainTxt, string _eventTxt){
		Transform title = set_title.GetChild(0);
		
		title.GetComponent<UILabel>().text = _mainTxt;
		title.GetChild(0).GetComponent<UILabel>().text = _mainTxt;
		title.GetChild(1).GetComponent<UILabel>().text = _mainTxt;
		
		Transform title2 = set_title.GetChild(1);
		if(!string.IsNullOrEmpty(_eventTxt)){
			title2.gameObject.SetActive(true);
			title2.GetComponent<UILabel>().text = _eventTxt;
			title2.GetChild(0).GetComponent<UILabel>().text = _eventTxt;
			title2.GetChild(1).GetComponent<UILabel>().text = _eventTxt;
		}else{
			title2.gameObject.SetActive(false);
		}

		set_title.animation.Stop();
		set_title.animation.Play();
	}
	
	/// <summary>
	/// Collects the item indexes of reward slots 1 to 14 whose type is EQUIP, in slot order. It
	/// returns an empty list when there are none.
	/// </summary>
	private List<int> IsEquipItemExist(AssetPackageItem packageData){
		List<int> equipItemCode = new List<int>();
		if(packageData._rewardType1 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex1);
		}
		if(packageData._rewardType2 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex2);
		}
		if(packageData._rewardType3 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex3);
		}
		if(packageData._rewardType4 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex4);
		}
		if(packageData._rewardType5 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex5);
		}
		if(packageData._rewardType6 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex6);
		}
		if(packageData._rewardType7 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex7);
		}
		if(packageData._rewardType8 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex8);
		}
		if(packageData._rewardType9 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex9);
		}
		if(packageData._rewardType10 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex10);
		}
		if(packageData._rewardType11 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex11);
		}
		if(packageData._rewardType12 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex12);
		}
		if(packageData._rewardType13 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex13);
		}
		if(packageData._rewardType14 == (int)eREWARDTYPE.EQUIP) {
			equipItemCode.Add(packageData._itemIndex14);
		}
		
		return equipItemCode;
	}
	
	/// <summary>
	/// Steps curEvent by dragDir and wraps it. Since C# % keeps the sign, -1 % 8 is -1, so
	/// MAXEVENTITEM is added to give 7. Disabled slots are skipped for up to eight steps, and if
	/// every slot is disabled the empty panel is shown.
	/// </summary>
	public void NextPage(int _dir){
		curEvent = (curEvent+dragDir)%MAXEVENTITEM;
		if(curEvent < 0){
			curEvent += MAXEVENTITEM;
		}

		bool enableEvent = false;
		for(int i=0;i<MAXEVENTITEM;++i){
			if(disableEventItem[curEvent]){
				curEvent = (curEvent+dragDir)%MAXEVENTITEM;
				if(curEvent < 0){
					curEvent += MAXEVENTITEM;
				}
			}else{
				enableEvent = true;
				break;
			}
		}
		
		if(enableEvent == false){
			set_goods.GetChild(shopType).gameObject.SetActive(false);
			set_goods.Find("empty").gameObject.SetActive(true);
			return;
		}

		eventContents = set_eventGoods.GetChild(curEvent);

		// ShowEvent runs synchronously up to its first yield, which includes centring the slot.
		// The ±800 offset set afterwards therefore wins, and phase 2 then slides the page in from
		// the swipe side.
		StartCoroutine(ShowEvent());
		eventContents.localPosition = Vector3.right*dragDir*800;
		changePage = 2;
	}

	/// <summary>
	/// Marks the event popup as seen, then closes the shop.
	/// </summary>
	public void Skip(){
		PlayerPrefs.SetInt("popupEventShop", 1);
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Shop);
	}

	/// <summary>
	/// Returns the caption for reward slot _index of the current event item. For _rewardType 27,
	/// index 1 gives the bonus cash and index 2 the bought cash. Otherwise the package slot is
	/// read: currency-like rewards show as "count name" and EQUIP or SUPPLY as "name x count".
	/// Other types, or an index outside 1 to 14, return an empty string.
	/// </summary>
	public string GetPackageGoodsCount(int _index){
		string iconCount = string.Empty;

		AssetBillingItem packageBillingItem = DordeRex.Singleton<GameAsset.AssetManager>.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), 1, curEvent);

		if(packageBillingItem._rewardType == 27) {
			string itemName = RewardManager.Instance.GetName ((int)eREWARDTYPE.CASH, 0);

			switch (_index) {
			case 1:
				iconCount = packageBillingItem._BonusCash + itemName;
				break;
			case 2:
				iconCount = Localization.Get ("pack2_Num1") + packageBillingItem._BuyCash + itemName;
				break;
			}

			return iconCount;
		}

		AssetPackageItem packageData = DordeRex.Singleton<GameAsset.AssetManager>.Instance.PackageItem.FindCode(packageBillingItem._itemIndex);

		if(packageData == null)
			return string.Empty;

		// count starts at 1, but every index that matches a slot overwrites it with that slot's
		// value.
		int count = 1;
		int rewardType = 0;
		int itemCode = 0;
		switch(_index){
		case 1:
			count = packageData._itemCount1;
			rewardType = packageData._rewardType1;
			itemCode = packageData._itemIndex1;
			break;
		case 2:
			count = packageData._itemCount2;
			rewardType = packageData._rewardType2;
			itemCode = packageData._itemIndex2;
			break;
		case 3:
			count = packageData._itemCount3;
			rewardType = packageData._rewardType3;
			itemCode = packageData._itemIndex3;
			break;
		case 4:
			count = packageData._itemCount4;
			rewardType = packageData._rewardType4;
			itemCode = packageData._itemIndex4;
			break;
		case 5:
			count = packageData._itemCount5;
			rewardType = packageData._rewardType5;
			itemCode = packageData._itemIndex5;
			break;
		case 6:
			count = packageData._itemCount6;
			rewardType = packageData._rewardType6;
			itemCode = packageData._itemIndex6;
			break;
		case 7:
			count = packageData._itemCount7;
			rewardType = packageData._rewardType7;
			itemCode = packageData._itemIndex7;
			break;
		case 8:
			count = packageData._itemCount8;
			rewardType = packageData._rewardType8;
			itemCode = packageData._itemIndex8;
			break;
		case 9:
			count = packageData._itemCount9;
			rewardType = packageData._rewardType9;
			itemCode = packageData._itemIndex9;
			break;
		case 10:
			count = packageData._itemCount10;
			rewardType = packageData._rewardType10;
			itemCode = packageData._itemIndex10;
			break;
		case 11:
			count = packageData._itemCount11;
			rewardType = packageData._rewardType11;
			itemCode = packageData._itemIndex11;
			break;
		case 12:
			count = packageData._itemCount12;
			rewardType = packageData._rewardType12;
			itemCode = packageData._itemIndex12;
			break;
		case 13:
			count = packageData._itemCount13;
			rewardType = packageData._rewardType13;
			itemCode = packageData._itemIndex13;
			break;
		case 14:
			count = packageData._itemCount14;
			rewardType = packageData._rewardType14;
			itemCode = packageData._itemIndex14;
			break;
		}
		
		switch((eREWARDTYPE)rewardType){
		case eREWARDTYPE.CASH:
		case eREWARDTYPE.GOLD:
		case eREWARDTYPE.ACORN:
			iconCount = count + " " +RewardManager.Instance.GetName (rewardType, itemCode);
			break;
		case eREWARDTYPE.EQUIP:
		case eREWARDTYPE.SUPPLY:
			iconCount = RewardManager.Instance.GetName (rewardType, itemCode)  + " x " + count;
			break;
		}
		return iconCount;
	}
	
	public void UIOn_GachaShop() {
		// RequireReceiver makes Unity log an error if the ui object has no handler for this
		// message.
		GameObject.FindWithTag("ui").SendMessage("UIOn_GachaShop", SendMessageOptions.RequireReceiver);
	}
}
