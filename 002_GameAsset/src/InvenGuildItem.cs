using System;
using PacketModel;
using UnityEngine;

/// <summary>
/// Shows the guild item inventory as a grid of slot buttons, opens a detail popup for the clicked
/// item, and sends combine or sell requests whose callbacks redraw the grid through ShowItem.
/// </summary>
public class InvenGuildItem : MonoBehaviour
{
	private void Awake()
	{
		// Replaces the MAX.INVEN_GUILD default with the manager's max_slot, so OpenPopupUI rejects
		// slot indices at or beyond it even though ShowItem still draws MAX.INVEN_GUILD slots.
		this.maxSlot = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.itemInventory.max_slot;
	}

	public void StartUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.InvenGuildItem);
	}

	public void CloseUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.InvenGuildItem);
	}

	private void OpenPopupUI()
	{
		// select_itemSlot starts at -1, so nothing opens until a slot has been clicked.
		if (this.select_itemSlot < 0 || this.select_itemSlot >= this.maxSlot)
		{
			return;
		}
		// The popup is switched on through UI_House first; only then is the Popup_Detail component
		// fetched and filled in.
		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_PopDetail();
		UI_PopupDetail component = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Popup_Detail).GetComponent<UI_PopupDetail>();
		component.SetPos(Vector3.up * -380f);
		component.SetSize(580, 260);
		string sprName = this.selectItemData.assetData._sprName;
		string itemNameString = this.selectItemData.GetItemNameString();
		string itemInfoString = this.selectItemData.GetItemInfoString();
		short grade = this.selectItemData.assetData._grade;
		component.SetTitle(true, itemNameString);
		component.SetInfo(true, itemInfoString, new Vector3(32f, 20f, 0f));
		component.SetIconImg(true, sprName, grade, 0, 0);
		component.SetSellBtn(true, new OnButtonDelegate(this.SellItem));
		// Combining is offered only when _combine is positive, and only with at least five items;
		// otherwise an error line replaces the buttons.
		if (this.selectItemData.assetData._combine > 0)
		{
			if (this.selectItemData.GetCount() < 5)
			{
				component.SetError(true, new Vector3(40f, -70f, 0f), Localization.Get("combineError"));
			}
			else
			{
				component.SetCombineBtn(true, new OnButtonDelegate(this.CombineItem), new OnButtonDelegate(this.CombineItem10), BALANCE.CostCombine(grade));
			}
		}
	}

	public void ClosePopupUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
	}

	private void OnStartUI()
	{
		// Closes any detail popup left open before redrawing the slots.
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
		this.ShowItem();
	}

	private void OnCloseUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
	}

	private void SendMessageClick()
	{
		// The slot index is found by matching the clicked button's transform against c_item. An
		// empty slot still updates select_itemSlot but leaves selectItemData null, so no mark or
		// popup appears and combine or sell return early.
		Transform clicked = UIButton.current.transform;
		for (int i = 0; i < MAX.INVEN_GUILD; i++)
		{
			if (clicked == this.c_item[i])
			{
				this.select_itemSlot = i;
				this.selectItemData = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.FindIndex(this.select_itemSlot);
				if (this.selectItemData != null)
				{
					// Child 3 of the slot prefab is the selection mark; children 0 to 2 are the
					// icon, count label and grade star.
					GameManager.Instance.SelectMark_RoundBox(this.c_item[i].GetChild(3).GetComponent<UISprite>());
					this.OpenPopupUI();
				}
				break;
			}
		}
	}

	public void ShowItem()
	{
		// With spacing 80 and 8 columns, halfWidth is 320, so slot 0 sits at x = -320 + 0.5 × 80 =
		// -280 and slot 9 at x = -200, one row down. halfHeight uses integer division, so a
		// partial last row is not counted.
		float halfWidth = this.spacing * this.maxColumns * 0.5f;
		float halfHeight = MAX.INVEN_GUILD / this.maxColumns * this.spacing * 0.5f;
		GameObject grid = base.transform.GetChild(0).gameObject;
		for (int i = 0; i < MAX.INVEN_GUILD; i++)
		{
			// Slot buttons are created only on the first call; later calls just refresh their
			// contents.
			if (!this.slotExist)
			{
				GameObject slot = NGUITools.AddChild(grid, this.bt_item);
				this.c_item[i] = slot.transform;
				this.c_item[i].localPosition = new Vector3(-halfWidth + (i % this.maxColumns + 0.5f) * this.spacing, halfHeight - (i / this.maxColumns + 0.5f) * this.spacing, 0f);
				EventDelegate.Add(this.c_item[i].GetComponent<UIButton>().onClick, new EventDelegate.Callback(this.SendMessageClick));
			}
			TalvoLio.HiGuildItem hiGuildItem = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.FindIndex(i);
			UISprite icon = this.c_item[i].GetChild(0).GetComponent<UISprite>();
			UILabel countLabel = this.c_item[i].GetChild(1).GetComponent<UILabel>();
			UISprite gradeStar = this.c_item[i].GetChild(2).GetComponent<UISprite>();
			if (hiGuildItem != null)
			{
				icon.spriteName = hiGuildItem.assetData._sprName;
				countLabel.text = hiGuildItem.GetCount().ToString();
				gradeStar.spriteName = "star_circle_" + hiGuildItem.assetData._grade.ToString();
			}
			else
			{
				// Clearing empty slots removes icons left over from a previous refresh.
				icon.spriteName = string.Empty;
				countLabel.text = string.Empty;
				gradeStar.spriteName = string.Empty;
			}
		}
		this.slotExist = true;
	}

	public void CombineItem()
	{
		if (this.selectItemData == null)
		{
			return;
		}
		// At exactly five, the combine minimum, the popup is closed before the request is sent.
		if (this.selectItemData.GetCount() == 5)
		{
			this.ClosePopupUI();
		}
		// ShowItem is registered with RewardManager and also passed to CombineItem, so the grid
		// redraws after the result.
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction(new Action(this.ShowItem));
		DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.CombineItem(this.selectItemData, 1, new Action(this.ShowItem), null);
	}

	public void CombineItem10()
	{
		if (this.selectItemData == null)
		{
			return;
		}
		if (this.selectItemData.GetCount() == 5)
		{
			this.ClosePopupUI();
		}
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction(new Action(this.ShowItem));
		DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.CombineItem(this.selectItemData, 10, new Action(this.ShowItem), null);
	}

	public void SellItem()
	{
		if (this.selectItemData == null)
		{
			return;
		}
		// The whole stack is sold. For example, a _sellGold of 30 with 4 items shows 120 beside
		// the coin icon.
		int itemCount = this.selectItemData.GetCount();
		ActionParam actionParam = new ActionParam();
		actionParam["int"] = this.selectItemData.assetData._sellGold * itemCount;
		actionParam["string"] = "icon_coin";
		GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, string.Format(Localization.Get("confirm_sell"), itemCount), new Action(this.SellItemConfirm), new Action(this.SellItemCancel), actionParam, null);
	}

	public void SellItemConfirm()
	{
		// Below guild level 7 a toast blocks the sale, and the popup stays open.
		if (DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() < 7)
		{
			string param = string.Format(Localization.Get("errorMsg_021"), 7);
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, param, null, null, null, null);
			return;
		}
		int code = this.selectItemData.GetCode();
		int itemCount = this.selectItemData.GetCount();
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction(new Action(this.SellItem_CB));
		CUserRewardPacket cuserRewardPacket = new CUserRewardPacket();
		cuserRewardPacket.reqType = 23;
		cuserRewardPacket.isSave = true;
		cuserRewardPacket.showUI = true;
		cuserRewardPacket.paramStr = code.ToString();
		// The first entry carries the item code with a negative count to remove the stack; the
		// second carries the gold total computed the same way as in SellItem.
		cuserRewardPacket.AddReward(20, code, -itemCount, 0L, string.Empty);
		int count = this.selectItemData.assetData._sellGold * itemCount;
		cuserRewardPacket.AddReward(1, 0L, count, 0L, string.Empty);
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create(cuserRewardPacket, new Action(this.SellItem_CB), null);
	}

	private void SellItem_CB()
	{
		this.ShowItem();
		this.ClosePopupUI();
	}

	public void SellItemCancel()
	{
		this.ClosePopupUI();
	}

	/// <summary>
	/// Prefab for each slot button; ShowItem and SendMessageClick rely on its child order.
	/// </summary>
	public GameObject bt_item;

	/// <summary>
	/// Set after the first ShowItem so that slots are never created twice.
	/// </summary>
	private bool slotExist;

	private TalvoLio.HiGuildItem selectItemData;

	private int select_itemSlot = -1;

	/// <summary>
	/// Holds the slot transforms by index, which is also the index passed to FindIndex.
	/// </summary>
	private Transform[] c_item = new Transform[MAX.INVEN_GUILD];

	private int maxSlot = MAX.INVEN_GUILD;

	/// <summary>
	/// Together with spacing, sets the grid layout used in ShowItem.
	/// </summary>
	private int maxColumns = 8;

	private int spacing = 80;
}
