/*
 * Runs the equipment collection book. Tabs filter by type, grade and rarity, matching equipment is
 * laid out as icons, and items the player owns are shown in full colour. Opening the screen asks
 * EquipHistoryManager for history. ShowGiftUI_CB then stores the normal and epic counters and the
 * owned codes, sets loadComplete, refreshes the progress panel and starts ShowItem. ShowItem waits
 * for loadComplete, so tab clicks made before the callback are drawn once it arrives. GetReward
 * requests a gift once a counter reaches 10, and GetReward_CB stores the new counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using TalvoLio;
using PacketModel;

public class UI_Book : MonoBehaviour
{
	int selectEquipType;
	int selectEquipGrade, selectEquipRarity;
	Transform tabX, tabX2, tabY;
	Transform items;
	Transform set_reward;

	public GameObject bt_equip;

	int normalCount, epicCount;

	int maxPartCount;

	bool loadComplete;

	List<int> codes = new List<int>();

	void Awake()
	{
		Transform tr = transform;

		tabX = tr.Find("tabX");
		tabY = tr.Find("tabY");
		tabX2 = tr.Find("tabX2");
		items = tr.GetChild(0);
		set_reward = tr.Find("set_reward");

		// Computed once, while selectEquipType still holds its default of 0.
		maxPartCount = AssetManager.Instance.EquipList.FindEquipCountPart(selectEquipType);

		// Colours the five rarity tabs by grade 1 to 5, replacing Color.clear with translucent
		// black so each tab stays visible.
		for (int i = 0; i < 5; i++)
		{
			Color col = GameManager.Instance.SetGradeColorEquip(i + 1);
			if (col == Color.clear) col = new Color(0, 0, 0, 0.3f);
			tabX2.GetChild(i).GetChild(0).GetChild(0).GetComponent<UISprite>().color = col;
		}
	}

	void OnStartUI()
	{
		// On the first open the type is still 0, so the first grade, type and rarity are selected:
		// grade 1, type 11, rarity 1.
		if (selectEquipType == 0)
		{
			GetEquipGrade(0);
			GetEquipType(0);
			GetEquipRarity(0);
			SetTab_Grade(0);
			SetTab_Type(0);
			SetTab_Rarity(0);
		}

		ShowGiftUI();
	}

	void OnCloseUI()
	{

	}

	/// <summary>
	/// Each tab handler updates its filter, highlights the tab, closes any open detail popup and
	/// redraws the list.
	/// </summary>
	public void SetButton_Grade()
	{
		int index = UIButton.current.GetComponent<ButtonHelper>().index;
		GetEquipGrade(index);
		SetTab_Grade(index);
		UI_Control.Instance.CloseUI(eGUISetID.Popup_Detail);
		StartCoroutine(ShowItem());
	}
	public void SetButton_Type()
	{
		int index = UIButton.current.GetComponent<ButtonHelper>().index;
		GetEquipType(index);
		SetTab_Type(index);
		UI_Control.Instance.CloseUI(eGUISetID.Popup_Detail);
		StartCoroutine(ShowItem());
	}

	public void SetButton_Rarity()
	{
		int index = UIButton.current.GetComponent<ButtonHelper>().index;
		GetEquipRarity(index);
		SetTab_Rarity(index);
		UI_Control.Instance.CloseUI(eGUISetID.Popup_Detail);
		StartCoroutine(ShowItem());
	}

	void GetEquipGrade(int _index)
	{
		selectEquipGrade = _index + 1;
	}
	void GetEquipRarity(int _index)
	{
		selectEquipRarity = _index + 1;
	}
	/// <summary>
	/// Maps tab indices 0 to 4 onto type codes 11 to 15. Any other index keeps the previous type.
	/// </summary>
	void GetEquipType(int _index)
	{
		switch (_index)
		{
		case 0: selectEquipType = 11; break;
		case 1: selectEquipType = 12; break;
		case 2: selectEquipType = 13; break;
		case 3: selectEquipType = 14; break;
		case 4: selectEquipType = 15; break;
		}
	}
	/// <summary>
	/// The selected tab uses bg_tab2 and is taller (50 against 44).
	/// </summary>
	void SetTab_Grade(int _index)
	{
		for (int i = 0; i < tabX.childCount; i++)
		{
			if (_index == i)
			{
				UISprite spr = tabX.GetChild(i).GetChild(0).GetComponent<UISprite>();
				spr.spriteName = "bg_tab2";
				spr.SetDimensions(110, 50);
			}
			else
			{
				UISprite spr = tabX.GetChild(i).GetChild(0).GetComponent<UISprite>();
				spr.spriteName = "bg_tab3";
				spr.SetDimensions(110, 44);
			}
		}
	}
	void SetTab_Type(int _index)
	{
		for (int i = 0; i < tabY.childCount; i++)
		{
			if (_index == i)
			{
				UISprite spr = tabY.GetChild(i).GetChild(0).GetComponent<UISprite>();
				spr.spriteName = "bg_tab2";
				spr.SetDimensions(76, 70);
			}
			else
			{
				UISprite spr = tabY.GetChild(i).GetChild(0).GetComponent<UISprite>();
				spr.spriteName = "bg_tab3";
				spr.SetDimensions(76, 60);
			}
		}
	}
	void SetTab_Rarity(int _index)
	{

		for (int i = 0; i < 5; i++)
		{
			Transform tab = tabX2.GetChild(i);
			if (_index == i)
			{
				tab.GetChild(0).GetComponent<UILabel>().color = Color.white;
				tab.GetChild(1).GetComponent<UISprite>().color = new Color(1, 0.25f, 0.25f, 1);
			}
			else
			{
				tab.GetChild(0).GetComponent<UILabel>().color = new Color(1, 0.8f, 0.5f, 1);
				tab.GetChild(1).GetComponent<UISprite>().color = new Color(0.5f, 0.18f, 0.1f, 1);
			}
		}
	}

	/// <summary>
	/// Splits the code into its lower six digits and its millions prefix. It then checks the owned
	/// codes for that prefix and higher ones, up to 24000000. For example, 21000123 checks
	/// 21000123, 22000123, 23000123 and 24000123, then stops.
	/// </summary>
	bool CheckContain(int _code)
	{
		int code = _code % 1000000;
		int skip = (_code / 1000000) * 1000000;

		for (int i = 0; i < 5; i++)
		{
			if (codes.Contains(code + skip) == true)
			{
				return true;
			}
			else
			{
				if (skip < 24000000) skip += 1000000;
				else break;
			}
		}
		return false;
	}
	IEnumerator ShowItem()
	{
		while (loadComplete == false) yield return null;
		List<AssetEquipData> dataList = AssetManager.Instance.EquipList.FindEquipListAll(selectEquipType, selectEquipGrade, selectEquipRarity);

		int max = dataList.Count;

		int i = 0;

		for (i = 0; i < items.childCount; i++)
		{
			items.GetChild(i).gameObject.SetActive(false);
		}

		Color disableColor = new Color(0.4f, 0.4f, 0.4f, 0.4f);
		for (i = 0; i < max; i++)
		{
			// A null entry ends the coroutine before the scroll view is reset.
			if (dataList[i] == null) yield break;
			// Reuses existing icons and creates new ones only when the list is longer. New icons
			// open the detail view on click.
			if (items.childCount <= i)
			{
				GameObject temp = NGUITools.AddChild(items.gameObject, bt_equip);
				temp.transform.GetChild(1).GetComponent<UISprite>().color = new Color(1, 0.5f, 0.2f, 0.4f);
				EventDelegate.Add(temp.GetComponent<UIButton>().onClick, ShowDetail);
			}

			Transform item = items.GetChild(i);
			item.gameObject.SetActive(true);
			// Stores the equipment code, which ShowDetail reads back.
			item.GetComponent<ButtonHelper_Long>().index = dataList[i]._code;

			UISprite img = item.GetChild(0).GetComponent<UISprite>();
			UISprite img_ol = item.GetChild(0).GetChild(0).GetComponent<UISprite>();

			// Owned items get full colour and a rarity-coloured outline, while the rest are dimmed
			// and have no outline.
			if (CheckContain(dataList[i]._code) == true)
			{
				img.color = Color.white;
				img_ol.spriteName = dataList[i]._resName + "_ol";
				img_ol.color = GameManager.Instance.SetGradeColorEquip(dataList[i]._rarity);
			}
			else
			{
				img.color = disableColor;
				img_ol.color = Color.clear;
			}
			img.spriteName = dataList[i]._resName;

			item.GetChild(2).GetComponent<UISprite>().spriteName = "star_circle_" + selectEquipGrade.ToString();
			item.localPosition = GameManager.Instance.SetIconArrayPosXY2(max, 8, i, 80, 86);
		}

		items.GetComponent<UIScrollView>().ResetPosition();
	}

	public void ShowDetail()
	{
		int index = (int)UIButton.current.GetComponent<ButtonHelper_Long>().index;
		GameManager.Instance.ShowItemDetail(index);
		
	}

	void ShowGiftUI()
	{
		EquipHistoryManager.Instance.Send_LoadData(0);
	}

	public void ShowGiftUI_CB(int _normalCount, int _epicCount, List<int> _codes)
	{
		normalCount = _normalCount;
		epicCount = _epicCount;
		Debug.Log( "normalCount : " + normalCount + "epicCount : " + epicCount  );
		// An empty code list keeps the codes from before.
		if (_codes.Count > 0)
		{
			codes = _codes;

		}
		loadComplete = true;
		RefreshPossessUI();

		StartCoroutine(ShowItem());
	}


	void RefreshPossessUI()
	{
		Transform normalSet	= set_reward.GetChild(0);
		Transform epicSet	= set_reward.GetChild(1);
		int epic = 0;

		for (int i = 0; i < codes.Count; i++)
		{
			AssetEquipData data = AssetManager.Instance.EquipList.FindCode(codes[i]);

			// Counts owned codes whose asset has rarity 5 as epic.
			if (data._rarity == 5) epic++;
		}


		normalSet.GetChild(0).GetComponent<UILabel>().text =	codes.Count.ToString() + " / " + maxPartCount.ToString();
		normalSet.GetChild(1).GetComponent<UIProgressBar>().value = (float)codes.Count / (float)maxPartCount;
		normalSet.GetChild(2).GetComponent<UIProgressBar>().value = normalCount/10f;

		Transform btTxt = normalSet.Find("bt_reward/txt_num");
 
		// The badge shows how many rewards of 10 can be claimed. For example, a count of 23 shows
		// 2.
		if (normalCount >= 10)
		{
			btTxt.gameObject.SetActive(true);
			btTxt.GetComponent<UILabel>().text = (normalCount / 10).ToString();
		}
		else
		{
			btTxt.gameObject.SetActive(false);
		}

		epicSet.GetChild(0).GetComponent<UILabel>().text =		epic.ToString() + " / " + maxPartCount.ToString();
		epicSet.GetChild(1).GetComponent<UIProgressBar>().value = (float)epic / (float)maxPartCount;
		epicSet.GetChild(2).GetComponent<UIProgressBar>().value = epicCount / 10f;
		btTxt = epicSet.Find("bt_reward/txt_num");
		if (epicCount >= 10)
		{
			btTxt.gameObject.SetActive(true);
			btTxt.GetComponent<UILabel>().text = (epicCount / 10).ToString();
		}
		else
		{
			btTxt.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Button index 1 claims the normal reward and index 2 the epic reward, each needing a count of
	/// at least 10. Any other index does nothing.
	/// </summary>
	public void GetReward()
	{
		int index = UIButton.current.GetComponent<ButtonHelper>().index;

		switch (index)
		{
		case 1:
			if (normalCount < 10 ) return;
			break;
		case 2:
			if (epicCount < 10 ) return;
			break;
		default: 
			return;
		}

		CUserRewardPacket sendPacket = new CUserRewardPacket();
		sendPacket.reqType = (int)AssetContentData.eContentType.EQUIPGIFT;
		sendPacket.isSave = true;
		sendPacket.showUI = true;
		// Sends the button index as the parameter, so the server can tell which reward was
		// claimed.
		sendPacket.paramStr = index.ToString();
		RewardManager.Instance.Create(sendPacket, null, null);

	}

	public void GetReward_CB( int _normalCount, int _epicCount)
	{
		normalCount = _normalCount;
		epicCount = _epicCount;
		RefreshPossessUI();
	}
}
