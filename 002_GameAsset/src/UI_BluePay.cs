/*
 * Shows the diamond packages for sale that match the current platform name and country code, and
 * records which package the player picks. ShowCountUI filters the BluePay asset list into
 * dataList, grows the button list as needed and fills one button per entry. Clicking a button runs
 * SetCount, which stores the chosen asset for GetSelectProduct. While Pay3rd reports a purchase in
 * progress, the list is not rebuilt.
 */
using TalvoLio;
using GameAsset;
using UnityEngine;
using System.Collections.Generic;
using DordeRex;

public class UI_BluePay : MonoBehaviour
{
	Transform set_goods;
	public GameObject bt_diamond;

	string countryCode = string.Empty;
	string platformName = string.Empty;

	List<AssetBluepay> dataList = new List<AssetBluepay>();
	AssetBluepay	selectBluePayItem = new AssetBluepay();

	void Awake()
	{
		set_goods = transform.GetChild(2);
	}

	void Start()
	{
		// A country code of "VN" shows child 1, and any other code shows child 0.
		if( countryCode == "VN")
		{
			transform.GetChild(1).gameObject.SetActive(true);
		}
		else
		{
			transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	void OnStartUI()
	{
		ShowDiamondCount();
		Pay3rd.Instance.DoubleCheck();
	}
	void OnCloseUI()
	{

	}

	public void ClickOn()
	{
		Debug.Log("0000");

		if (Pay3rd.Instance.GetProcessing() == true ) return;
	}
	
	public void ShowCountUI()
	{
		if (Pay3rd.Instance.GetProcessing() == true) return;
		dataList.Clear();
		int max = AssetManager.Instance.BluePay.GetCount();
		for (int i = 0; i < max; i++)
		{
			AssetBluepay asset = AssetManager.Instance.BluePay[i];

			if (asset._platform == platformName &&  countryCode == asset._CountryCode)
			{
				dataList.Add(asset);
			}
		}
		// If no package matches, the panel stays hidden.
		if(dataList.Count == 0 )return;
		set_goods.gameObject.SetActive(true);

		Transform set_list		= set_goods.GetChild(0);
		Transform tr_img_card	= set_goods.GetChild(1);

		for (int i = 0; i < set_list.childCount; i++)
		{
			set_list.GetChild(i).gameObject.SetActive(false);
		}


		// The card is 90 units tall per entry plus 120. For example, 3 entries give 390.
		tr_img_card.GetComponent<UISprite>().SetDimensions( 636, (dataList.Count * 90) + 120);
		for (int i = 0; i < dataList.Count; i++)
		{
			Transform temp = null;

			// Adds buttons only until set_list has one per entry, and wires each new button to
			// SetCount. Extra buttons from earlier, longer lists stay hidden.
			if (set_list.childCount < dataList.Count)
			{
				temp= NGUITools.AddChild(set_list.gameObject, bt_diamond).transform;

				EventDelegate.Add(temp.GetComponent<UIButton>().onClick, SetCount);
			}
		}

		for (int i = 0; i < dataList.Count; i++)
		{
			Transform tempTr =  set_list.GetChild(i);
			tempTr.gameObject.SetActive(true);

			// The button index is the entry's list position.
			tempTr.GetComponent<ButtonHelper>().index = i;
			
			tempTr.localPosition = GameManager.Instance.SetIconArrayPosY2(dataList.Count,i,90);
			tempTr.GetChild(0).GetComponent<UILabel>().text = dataList[i]._BuyCash.ToString();

			tempTr.GetChild(1).GetComponent<UILabel>().text = dataList[i]._cost.ToString();
			tempTr.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName =  dataList[i]._icon;

		}
	}
	public AssetBluepay GetSelectProduct()
	{
		return selectBluePayItem;
	}

	public void CloseCountUI()
	{
		set_goods.gameObject.SetActive(false);
	}

	/// <summary>
	/// Looks for the entry whose _index equals the button index. If none matches, selectBluePayItem
	/// is left null.
	/// </summary>
	public void SetCount()
	{
		int index = UIButton.current.GetComponent<ButtonHelper>().index;

		selectBluePayItem = null;
		for (int i = 0; i < dataList.Count; i++)
		{
			if ((int)dataList[i]._index == index)
			{
				selectBluePayItem = dataList[i];
				break;
			}
		}

		if (selectBluePayItem == null) return;
	}

	public void PayEtcConfirm()
	{
	}

	public void ShowDiamondCount()
	{
		transform.Find("set_count").GetChild(0).GetComponent<UILabel>().text = GuildManager.Instance.GetDiamond().ToString();
	}
}
