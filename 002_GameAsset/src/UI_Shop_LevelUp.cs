/*
 * Shows a three-tab shop panel that lists level-up package rewards and lets the player buy the
 * package or claim rewards. Awake pools ten reward rows. OnStartUI picks the starting tab and
 * calls SetTab, which sets curInitiateNum and restyles the tabs. ShowUI receives one reward index
 * per tab, looks up billingItem for curInitiateNum and fills the rows from the LevelPack entries
 * whose _innateNumber matches it. Reward clicks send a reward packet whose callback runs SetTab
 * again. Buy does nothing until ShowUI has set billingItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DordeRex;
using TalvoLio;
using PrinoNia;
using GameAsset;
using PacketModel;

public class UI_Shop_LevelUp : MonoBehaviour {

	UI_House script_UI_House;

	public GameObject bt_item;
	Transform items;

	AssetBillingItem billingItem;

	bool startUI = false;
	bool gachaOpenReady = false;

	int curTabIndex = 0;
	int curInitiateNum = 0;

	/// <summary>
	/// Holds one reward index per tab, in tab order, set by ShowUI. Once the package is bought,
	/// rows with a lower package _index get the set_bts child 2 button.
	/// </summary>
	int[] curRewardIndex = new int[3];//0,1,2




	void Awake()
	{
		ShopManager.Instance.IsMarketDataComplete();


		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House> ();

		items = transform.GetChild (0);

		// Rows are placed 80 units apart from y 200 down, so row 0 sits at 200 and row 9 at -520.
		// ShowUI fills them by child order and overwrites each ButtonHelper index with the package
		// _index.
		for (int i = 0; i < 10; i++) {
			Transform _item = NGUITools.AddChild (items.gameObject, bt_item).transform;
			_item.localPosition = Vector3.up * (i*-80+200);

			Transform _reward = _item.Find("set_bts/bt_Reward");
			_reward.GetComponent<ButtonHelper>().index = i;
			EventDelegate.Add(_reward.GetComponent<UIButton>().onClick, ButtonClickObject);
		}

		

	}

	void OnStartUI()
	{
		startUI = false;

		// The highest of the three purchased numbers decides the starting tab. When none is
		// bought, the final branch gives the same result as the 3000002 branch.
		if (Singleton<UserManager>.Instance.IsBuyBillingInnateNumber (3000004)) {
			curTabIndex = 2;
			curInitiateNum = 3000004;
		} else if (Singleton<UserManager>.Instance.IsBuyBillingInnateNumber (3000003)) {
			curTabIndex = 1;
			curInitiateNum = 3000003;
		} else if (Singleton<UserManager>.Instance.IsBuyBillingInnateNumber(3000002)) {
			curTabIndex = 0;
			curInitiateNum = 3000002;
		} else {
			curTabIndex = 0;
			curInitiateNum = 3000002;
		}
		SetTab ();
	}

	public void GachaOpenReady()
	{
		gachaOpenReady = true;
	}

	void OnCloseUI()
	{
		// A GachaOpenReady call since the last close is used up here and opens the gacha shop
		// instead of the wing package.
		if (gachaOpenReady) {
			gachaOpenReady = false;
			script_UI_House.UIOn_GachaShop_Delay();
		} else {
			GameObject.FindWithTag("ui").GetComponent<UI_House>().ShowWingPackage();
		}
	}



	public void SetTabClick()
	{
		curTabIndex = UIButton.current.GetComponent<ButtonHelper> ().index;
		SetTab ();
	}

	public void SetTab()
	{
		// Tab 0 and any out-of-range tab both map to 3000002. SetTab does not rebuild the rows
		// itself.
		switch (curTabIndex) {
		case 0:
			curInitiateNum = 3000002;
			break;
		case 1:
			curInitiateNum = 3000003;
			break;
		case 2:
			curInitiateNum = 3000004;
			break;
		default:
			curInitiateNum = 3000002;
			break;
		}

		Transform tabs = transform.Find ("tabs");
		for(int i=0; i<3;i++)
		{
			Transform _tab = tabs.GetChild(i);
			Transform _tabLabel = _tab.GetChild(0);
			if(i == curTabIndex)
			{
				_tabLabel.GetComponent<UISprite>().color = Color.white;
				_tabLabel.localPosition = Vector3.zero;
			}
			else
			{
				_tabLabel.GetComponent<UISprite>().color = new Color(0.8f,0.5f,0.2f);
				_tabLabel.localPosition = Vector3.up * -6f;
			}
		}


		// Sets z to 500. ShowUI sets z back to 0 when it shows the panel. The guild request is
		// sent on every tab change.
		transform.localPosition = new Vector3 (0f, 40f, 500f);
		NetGuild.Send_UpdateGuild(4,0,0,string.Empty);
	}




	/// <summary>
	/// Rotates the list without dropping entries. Entries at or after the current index come first,
	/// then the earlier ones, each group in its original order. For example, indices 0,1,2,3,4 with
	/// _curIndex 2 become 2,3,4,0,1.
	/// </summary>
	List<AssetLevelupPackage> ListSort(List<AssetLevelupPackage> itemAsset, int _curIndex)
	{
		List<AssetLevelupPackage> _list = new List<AssetLevelupPackage>();

		for (int i = 0; i < itemAsset.Count; i++) 
		{
			if(itemAsset[i]._index >= _curIndex)
			{
				_list.Add(itemAsset[i]);
			}
		}

		for (int i = 0; i < itemAsset.Count; i++) 
		{
			if(itemAsset[i]._index < _curIndex)
			{
				_list.Add(itemAsset[i]);
			}
		}
		
		return _list;
	}




	//가격 얻어오기
	//UI보이기 1
	public void ShowUI(int _index1, int _index2, int _index3)
	{
		transform.localPosition = new Vector3 (0f, 40f, 0f);

		// Stores the reward indices before anything reads them, since the sort and the row states
		// below index this array by curTabIndex.
		curRewardIndex[2] =			_index3;
		curRewardIndex[1] =			_index2;
		curRewardIndex[0] =			_index1;




		billingItem = Singleton<AssetManager>.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), curInitiateNum);


		// The price labels fill in later, once market data is ready.
		StartCoroutine(SetButtonDirectBuy());

		

		int count = Singleton<AssetManager> .Instance.LevelPack.GetCount();
		List<AssetLevelupPackage> _assetLevelupPackage = new List<AssetLevelupPackage>();

		for(int i = 0; i < count; i ++)
		{
			AssetLevelupPackage pack = Singleton<AssetManager> .Instance.LevelPack[i];
			if(pack._innateNumber == billingItem._innateNumber)
			{
				_assetLevelupPackage.Add(pack);
			}
		}
		_assetLevelupPackage = ListSort (_assetLevelupPackage, curRewardIndex[curTabIndex]);

		for(int i = 0; i < items.childCount;i++)
		{
			items.GetChild(i).gameObject.SetActive(false);
		}

		Color _col = Color.white;
		switch (curTabIndex) {
		case 1:
			_col = new Color(0.7f,0.2f, 0.2f);
			break;
		case 2:
			_col = new Color(0.6f,0.2f, 0.6f);
			break;
		default:
			_col = new Color(0.65f,0.3f, 0.15f);
			break;
		}

		bool _buy = Singleton<UserManager>.Instance.IsBuyBillingInnateNumber (curInitiateNum);
		transform.Find ("bt_buyNow").gameObject.SetActive (!_buy);
		transform.Find ("bt_buyComplete").gameObject.SetActive (_buy);


		if (!_buy) 
		{
			transform.Find ("bt_buyNow/ef").gameObject.SetActive (true);
		}

		int gl = Singleton<GuildManager>.Instance.GetLevel();
		// Only the first ShowUI after OnStartUI or a reward claim checks this. If the tab has no
		// rows at or past its reward index, it moves to the next tab. For example, 5 packages with
		// reward index 5 on tab 0 move to tab 1, while tab 2 stays at 2. The rest of this call
		// still draws the list that was already built.
		if (!startUI) {
			startUI = true;
			if(_assetLevelupPackage.Count <= curRewardIndex[curTabIndex])
			{
				curTabIndex += 1;
				curTabIndex = Mathf.Clamp(curTabIndex,0,2);
				SetTab();
			}
		}


		for(int i = 0; i < _assetLevelupPackage.Count;i++)
		{
			Transform _item = items.GetChild(i);
			_item.gameObject.SetActive(true);

			_item.Find("num_reward").GetComponent<UILabel>().text = _assetLevelupPackage[i]._rewardValue.ToString();
			Transform _set_bts = _item.Find("set_bts");

			string colorStr = "[c][00ff00]";
			// The guild level is compared with the package level: green when it is reached, red
			// when it is not. The initial value of colorStr is always overwritten.
			if(gl>=_assetLevelupPackage[i]._level)
				colorStr = "[c][00ff00]";
			else
				colorStr = "[c][ff0000]";

			string txt_title00 = string.Format(Localization.Get("pack10_Rule"), colorStr+ _assetLevelupPackage[i]._level+"[-][/c]");
			_item.Find("txt_title").GetComponent<UILabel>().text = txt_title00;
			_item.Find("bg").GetComponent<UISprite>().color = _col;
			_item.Find("set_bts/bt_Reward").GetComponent<ButtonHelper>().index = _assetLevelupPackage[i]._index;
			
			// set_bts has four child buttons. Child 0 appears only on the row at the reward index
			// once the level is reached. Child 1 appears on later rows and shows the required
			// level in cyan or red. Child 2 appears on earlier rows. Child 3 appears when the
			// package is not bought.
			if(_buy)
			{
				if(curRewardIndex[curTabIndex] <= _assetLevelupPackage[i]._index)
				{
					UILabel _num_reward = _set_bts.GetChild(1).GetChild(0).GetComponent<UILabel>();
					_num_reward.text = _assetLevelupPackage[i]._level.ToString();

					if(gl>=_assetLevelupPackage[i]._level)
					{
						_num_reward.color = Color.cyan;

						if(curRewardIndex[curTabIndex] == _assetLevelupPackage[i]._index)
						{	
							_set_bts.GetChild(0).gameObject.SetActive(true);
							_set_bts.GetChild(1).gameObject.SetActive(false);
							_set_bts.GetChild(2).gameObject.SetActive(false);
							_set_bts.GetChild(3).gameObject.SetActive(false);
							continue;					
						}
					}
					else{
						_num_reward.color = Color.red;
					}
					_set_bts.GetChild(0).gameObject.SetActive(false);
					_set_bts.GetChild(1).gameObject.SetActive(true);
					_set_bts.GetChild(2).gameObject.SetActive(false);
					_set_bts.GetChild(3).gameObject.SetActive(false);
					continue;
				}
				else{
					_set_bts.GetChild(0).gameObject.SetActive(false);
					_set_bts.GetChild(1).gameObject.SetActive(false);
					_set_bts.GetChild(2).gameObject.SetActive(true);
					_set_bts.GetChild(3).gameObject.SetActive(false);

				}
			}
			else{
				//상품미구입
				_set_bts.GetChild(0).gameObject.SetActive(false);
				_set_bts.GetChild(1).gameObject.SetActive(false);
				_set_bts.GetChild(2).gameObject.SetActive(false);
				_set_bts.GetChild(3).gameObject.SetActive(true);

			}

		}



		// Runs after the rows are switched on, so the scroll view fits only the active rows.
		items.GetComponent<UIScrollView>().ResetPosition();

		UILabel _txt_info = transform.Find ("set_info/txt_info").GetComponent<UILabel> ();
		// The key uses the tab number plus one, so tab 1 reads "pack10_info2".
		_txt_info.text = Localization.Get ("pack10_info" + (curTabIndex + 1));

	}

	IEnumerator SetButtonDirectBuy()
	{
		// Waits one frame at a time while the market status is 0. A positive status shows the
		// store price with localized currency text. Any other status shows the fixed cost with a
		// currency icon.
		while(ShopManager.Instance.IsMarketDataComplete() == 0)
		{
			yield return null;
		}


		Transform set_cost = transform.Find("bt_buyNow/txt_price2");
		Transform icon_currency = set_cost.Find("icon_currency");
		Transform txt_currency = set_cost.Find("txt_currency");
		
		

		if(ShopManager.Instance.IsMarketDataComplete() > 0)
		{
			string currency = ShopManager.Instance.GetCurrency(billingItem._ProductID);
			string cost = ShopManager.Instance.GetCost(billingItem._ProductID);

			set_cost.GetComponent<UILabel>().text = cost;
			icon_currency.GetComponent<UISprite>().spriteName = string.Empty;
			txt_currency.GetComponent<UILabel>().text = Localization.Get(currency);
		}
		else
		{
			set_cost.GetComponent<UILabel>().text = ShopManager.Instance.GetCostFix (billingItem);
			icon_currency.GetComponent<UISprite>().spriteName = ShopManager.Instance.GetCurrencyIcon ();
			txt_currency.GetComponent<UILabel>().text = string.Empty;
		}

		// Reads billingItem, so this relies on ShowUI having assigned it before starting the
		// coroutine.
		transform.Find("bt_buyNow/txt_point").GetComponent<UILabel>().text = "+"+billingItem._vipPoint.ToString();
	}



	void ButtonClickObject()//리워드 보상
	{
		// This is the package _index written onto the button by ShowUI, not the row position.
		int index = UIButton.current.GetComponent<ButtonHelper>().index;




		int count = Singleton<AssetManager> .Instance.LevelPack.GetCount();
		AssetLevelupPackage _assetLevelupPackage = null;
		for(int i = 0; i < count; i ++)
		{
			AssetLevelupPackage pack = Singleton<AssetManager> .Instance.LevelPack[i];
			if(pack._innateNumber == curInitiateNum && index == pack._index)
			{
				_assetLevelupPackage = pack;
				break;
			}
		}

		// If no package matches the current innate number and clicked index, nothing is sent.
		if(_assetLevelupPackage == null)
		    return;

		// Resets startUI so the next ShowUI checks the tab advance again.
		startUI = false;
		CUserRewardPacket packet = new CUserRewardPacket();
		Singleton<RewardManager>.Instance.SetCallbackAction(SetTab);

		packet.reqType = 67;
		// The package code goes as the string parameter. SetTab is passed both as the callback
		// action and as an argument to Create.
		packet.paramStr = _assetLevelupPackage._code.ToString();
		packet.isSave = true;
		packet.showUI = true;
		Singleton<RewardManager> .Instance.Create(packet, SetTab, null);

	}

	public void Buy()
	{
		// Before ShowUI has run, billingItem is null, so no purchase is requested.
		if(billingItem != null)
			ShopManager.Instance.RequestBuy(billingItem);
	}

	public void StopToday()
	{
		// Stores 1 under the "levelupPackage" key, then closes this panel through UI_Control.
		PlayerPrefs.SetInt ("levelupPackage", 1);
		Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Shop_LevelUp);
	}
}
