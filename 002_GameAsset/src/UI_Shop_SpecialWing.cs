/*
 * Builds a five-step package shop. It waits for store market data, fills each entry from the
 * billing and package tables, and locks or unlocks entries by purchase history. Awake starts a
 * coroutine that polls ShopManager every frame. Once the data reports nonzero, ShowUI creates the
 * five buttons, sets shopReady and calls OnStartUI, which does nothing before that point. Purchase
 * allows buying only in sequence, and RefreshUI re-runs the lock-state pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GameAsset;
using TalvoLio;
using DordeRex;

public class UI_Shop_SpecialWing : MonoBehaviour
{
	//script
	private UI_House script_UI_House;

	public GameObject bt_item;

	//component
	//inspector
	private Transform 	items;

	/// <summary>
	/// Set only at the end of ShowUI, so the lock-state pass never runs before items exists.
	/// </summary>
	private bool		 shopReady;

	//system
	private void Awake()
	{
		ShopManager.Instance.IsMarketDataComplete();

		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();

		StartCoroutine(SetButtonDirectBuy());
	}

	private void Start()
	{
	}

	private void OnStartUI()
	{
		if(!shopReady)
			return;

		int curIndex = 0;

		// Checks from highest to lowest, so the highest owned number wins, and curIndex is one
		// past that item's position. For example, owning 4000003 gives 3: items 0-2 show complete,
		// item 3 can be bought and item 4 is locked. Owning 4000005 gives 5, so all five items
		// show complete. Owning none gives 0, so only the first item is buyable.
		if(UserManager.Instance.IsBuyBillingInnateNumber(4000005))
			curIndex = 5;
		else if(UserManager.Instance.IsBuyBillingInnateNumber(4000004))
			curIndex = 4;
		else if(UserManager.Instance.IsBuyBillingInnateNumber(4000003))
			curIndex = 3;
		else if(UserManager.Instance.IsBuyBillingInnateNumber(4000002))
			curIndex = 2;
		else if(UserManager.Instance.IsBuyBillingInnateNumber(4000001))
			curIndex = 1;

		Debug.Log("curIndex " +curIndex);
		
		for(int i = 0; i < items.childCount; i++)
		{
			Transform item = items.GetChild(i);
			
			if(i == curIndex)//can buy
			{
				item.Find("set_lock").gameObject.SetActive(false);
				item.Find("bt_buyNow").gameObject.SetActive(true);
				item.Find("set_buyComplete").gameObject.SetActive(false);
			}
			else if(i > curIndex)//locked
			{
				item.Find("set_lock").gameObject.SetActive(true);
				item.Find("bt_buyNow").gameObject.SetActive(false);
				item.Find("set_buyComplete").gameObject.SetActive(false);
			}
			else//complete
			{
				item.Find("set_lock").gameObject.SetActive(false);
				item.Find("bt_buyNow").gameObject.SetActive(false);
				item.Find("set_buyComplete").gameObject.SetActive(true);
			}
		}
	}	
	
	public void RefreshUI()
	{
		OnStartUI();
	}

	private void ShowUI()
	{
		items = transform.GetChild(0);
		
		for(int i = 0; i < 5; i++)
		{
			// ShowUI runs once per component, so the five entries are added to the first child
			// only once.
			Transform item = NGUITools.AddChild(items.gameObject, bt_item).transform;
			item.localPosition = GameManager.Instance.SetIconArrayPosY(5, i, 170);
			
			Transform button = item.Find("bt_buyNow");
			EventDelegate.Add(button.GetComponent<UIButton>().onClick, new EventDelegate.Callback(Purchase));

			// Item i maps to billing number 4000001 + i. The same number is stored on the button
			// so Purchase can look the entry up again.
			int curIndex					= 4000001 + i;
			AssetBillingItem billingItem	= AssetManager.Instance.BillingItem.FindItem(	ShopManager.Instance.GetPlatformCode(), curIndex);
			AssetPackageItem packageItem	= AssetManager.Instance.PackageItem.FindCode(	billingItem._itemIndex);

			button.GetComponent<ButtonHelper>().index = curIndex;

			// Each package carries four reward slots. Names, icons and counts are gathered into
			// arrays so the j loop can fill child j under the item's first child.
			string[] 	rwardTypeString = new string[4];
						rwardTypeString[0]		=	RewardManager.Instance.GetName(packageItem._rewardType1, packageItem._itemIndex1);
						rwardTypeString[1]		=	RewardManager.Instance.GetName(packageItem._rewardType2, packageItem._itemIndex2);
						rwardTypeString[2]		=	RewardManager.Instance.GetName(packageItem._rewardType3, packageItem._itemIndex3);
						rwardTypeString[3]		=	RewardManager.Instance.GetName(packageItem._rewardType4, packageItem._itemIndex4);
			string[]	rwardIconString = new string[4];
						rwardIconString[0]		=	RewardManager.Instance.GetIconName(packageItem._rewardType1, packageItem._itemIndex1);
						rwardIconString[1]		=	RewardManager.Instance.GetIconName(packageItem._rewardType2, packageItem._itemIndex2);
						rwardIconString[2]		=	RewardManager.Instance.GetIconName(packageItem._rewardType3, packageItem._itemIndex3);
						rwardIconString[3]		=	RewardManager.Instance.GetIconName(packageItem._rewardType4, packageItem._itemIndex4);
			int[]		rwardCount		= new int[4];
						rwardCount[0]	=	packageItem._itemCount1;
						rwardCount[1]	=	packageItem._itemCount2;
						rwardCount[2]	=	packageItem._itemCount3;
						rwardCount[3]	=	packageItem._itemCount4;


			for(int j = 0; j < 4; j++)
			{
				Transform sub_item	= item.GetChild(0).GetChild(j);
				Transform name		= sub_item.Find("name");
				Transform icon		= sub_item.Find("icon");
				Transform count		= sub_item.Find("count");

				// A reward slot that lacks a name, icon or count child just skips that field.
				if(name != null)
				{
					name.GetComponent<UILabel>().text = rwardTypeString[j];
				}
					
				if(icon != null)
				{
					icon.GetComponent<UISprite>().spriteName = rwardIconString[j];
				}

				if(count != null)
				{
					count.GetComponent<UILabel>().text = rwardCount[j].ToString();
				
				}
			}

			Transform title 		= item.Find("txt_title");
			Transform subtitle_vip	= title.GetChild(0);
			
			Transform price		= item.Find("bt_buyNow/txt_price");	
			Transform icon_cur	= price.Find("icon_currency");
			Transform txt_cur	= price.Find("txt_currency");
			
			// The coroutine calls ShowUI only after a nonzero result, so this else branch handles
			// a negative one. In that case the price comes from the billing table's fixed cost
			// with a currency icon, instead of the store's cost and currency text.
			if(ShopManager.Instance.IsMarketDataComplete() > 0)
			{
				string currency	= ShopManager.Instance.GetCurrency(billingItem._ProductID);
				string cost		= ShopManager.Instance.GetCost(billingItem._ProductID);	

				price.GetComponent<UILabel>().text = cost;
				icon_cur.GetComponent<UISprite>().spriteName =string.Empty;
				txt_cur.GetComponent<UILabel>().text = Localization.Get(currency);
			}
			else
			{
				price.GetComponent<UILabel>().text = ShopManager.Instance.GetCostFix(billingItem);
				icon_cur.GetComponent<UISprite>().spriteName = ShopManager.Instance.GetCurrencyIcon();
				txt_cur.GetComponent<UILabel>().text = string.Empty;
			}

			// The title is formatted with the 1-based position, so item 0 shows the number 1.
			title.GetComponent<UILabel>().text = string.Format(Localization.Get("package_wing"), i + 1);
			subtitle_vip.GetComponent<UILabel>().text = "+" + billingItem._vipPoint.ToString();
		}

		shopReady = true;
		
		OnStartUI();
	}

	private IEnumerator SetButtonDirectBuy()
	{
		// Polls once per frame, and ShowUI runs a single time, when the result first becomes
		// nonzero.
		while(ShopManager.Instance.IsMarketDataComplete() == 0)
		{
			yield return null;
		}
		
		ShowUI();
	}
	
	public void Purchase()
	{
		// The clicked button's index is the billing number stored on it in ShowUI.
		int curIndex					= UIButton.current.GetComponent<ButtonHelper>().index;
		AssetBillingItem billingItem	= AssetManager.Instance.BillingItem.FindItem(	ShopManager.Instance.GetPlatformCode(), curIndex);

		// Rejects repeat buys and out-of-order buys. For 4000003 the loop requires 4000001 and
		// 4000002 to be owned already, while for 4000001 the loop runs zero times.
		if(UserManager.Instance.IsBuyBillingInnateNumber(curIndex))
			return;

		for(int i =  4000001; i < curIndex; i++)
		{
			if(!UserManager.Instance.IsBuyBillingInnateNumber(i))
				return;
		}


		if(billingItem != null)
		{
			ShopManager.Instance.RequestBuy(billingItem);
		}
	}

	public void StopToday()
	{
		// Stores 1 under the key wingPackage before closing the shop.
		PlayerPrefs.SetInt("wingPackage", 1);
		Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Shop_SpecialWing);
	}
}
