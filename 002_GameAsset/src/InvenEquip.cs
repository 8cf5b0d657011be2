/*
 * Runs the equipment inventory screen for one slot type of the selected knight. It builds a
 * 16-slot item grid and 8 page tabs, and pages through the inventory list by tab click or by a
 * horizontal drag handled in Update. A click on an item opens a detail popup, from which the item
 * can be equipped, unequipped, upgraded with magic stones, dissolved, sold, extracted onto the
 * knight's look, composed with a second item of the same grade, or transcended with two more
 * items. Each server-bound action builds a CUserRewardPacket, registers a callback with
 * RewardManager, and the callback redraws the grid and the knight panel. The shared fields
 * pEquipItem, the material items, composeMode and multiSelectMode decide what a grid click does,
 * and OnStartUI sets the slot type and page that every later draw reads.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using PrinoNia;
using TalvoLio;
using GameAsset;
using PacketModel;

/// <summary>
/// MonoBehaviour on the inventory panel. Awake expects the item grid parent at child 0 of child 0,
/// the tab parent at child 1, and children named set_unlock, pop_event and set_magicStone.
/// </summary>
public class InvenEquip : MonoBehaviour 
{
	/// <summary>
	/// Slot prefab, cloned 16 times in Awake. Each clone needs ButtonHelper_Long and UIButton, plus
	/// children 0 to 5: icon with outline, background, grade star, upgrade label, equipped mark and
	/// new mark, which DrawItemSlot reads by index.
	/// </summary>
	public GameObject bt_item_equip;
	/// <summary>
	/// Tab prefab, cloned 8 times. Each clone needs a UIButton, a sprite at child 0 for the dot or
	/// lock icon, and a child named spr_bg that SetTabColor tints.
	/// </summary>
	public GameObject bt_equipitem_type;

	/// <summary>
	/// Knight panel script, found through UI_Control in Awake. It supplies the chosen slot type and
	/// slot position, and it is redrawn after equip changes.
	/// </summary>
	InvenKnightEquip script_knightInfo;
	UI_House script_UI_House;
	/// <summary>
	/// Detail popup script, fetched lazily the first time OpenPopupUI shows the popup.
	/// </summary>
	UI_PopupDetail script_pop;
	
	/// <summary>
	/// Filled once in Awake with 16 entries. A slot's position in this list is its position on the
	/// current page, not an inventory index.
	/// </summary>
	List<Transform> ltEquipItemObj; //아이템 슬롯 목록
	List<Transform> ltEquipPageObj; //카테고리 목록

	/// <summary>
	/// ID of the highlighted item, with 0 meaning none. OpenPopupUI returns at once on 0, and
	/// DrawItemSlot re-marks the slot whose ButtonHelper_Long index equals it.
	/// </summary>
	System.Int64 select_equipitem_id;
	int select_equipType = -1; //선택한 장비슬롯 종류
	int select_equipType_slot; //선택한 장비슬롯 순번
	int select_page_index; //선택한 탭 페이지 순번
	/// <summary>
	/// Page index used while composeMode is non-zero. It is kept apart from select_page_index, so
	/// ShowItem after closing compose or transcend draws the page shown before.
	/// </summary>
	int select_page_index_compose;

	/// <summary>
	/// Item shown in the detail popup, and the base item for upgrade, dissolve, extraction, compose
	/// and transcend. OpenPopupUI reloads it from select_equipitem_id; the compose and transcend
	/// callbacks clear it.
	/// </summary>
	HiEquipItemData pEquipItem;
	/// <summary>
	/// First material slot: the only material for compose, and the left slot for transcend.
	/// </summary>
	HiEquipItemData pEquipItem_compose;
	/// <summary>
	/// Right material slot, used only by transcend.
	/// </summary>
	HiEquipItemData pEquipItem_compose2;

	Transform items;
	/// <summary>
	/// Starts false and is set in Awake only when the server value TranscendOn reads 1. It gates
	/// both the transcend button in the popup and the popup itself.
	/// </summary>
	bool enableTranscending;

	/// <summary>
	/// Grid layout: 8 columns, 82 units apart, so the 16 slots form two rows.
	/// </summary>
	int maxColumns = 8;
	int spacing = 82;
	/// <summary>
	/// Knight's sex and job, read by IsValidEquip to tint items the knight cannot wear. A sex of -1
	/// turns the sex test off, and a job of 0 or less turns the job test off.
	/// </summary>
	int sort_sex_type = -1;
	int sort_job_type = -1;
	/// <summary>
	/// Cash price shown for unlocking a page. SetSelectPageIndex compares it with 40 to decide
	/// whether to show the discount badge.
	/// </summary>
	int equipSlotExtendCost;

	/// <summary>
	/// Number of whole 16-item pages of compose candidates, written by DrawItemPageCompose and used
	/// by NextPage while composeMode is non-zero.
	/// </summary>
	int maxComposePage = 0;

	short composeMode = 0; // 0:none 1:compose 2:trascend

	/// <summary>
	/// Both popups are fetched once and kept. Their button handlers are attached only at that first
	/// fetch, so reopening does not stack handlers.
	/// </summary>
	Transform pop_compose;
	Transform pop_transcend;
	/// <summary>
	/// Knight codes that wore the base and the material items, recorded just before a compose or
	/// transcend request. The callbacks use them to put the new item on the base's knight and to
	/// clear slots on the material knights.
	/// </summary>
	int mainEquipKnightCode = 0;
	int subEquipKnightCode = 0;
	int subEquipKnightCode2 = 0;

	/// <summary>
	/// Upgrade cap for grades above 5, read by GetMaxEquipUpgrade. OnStartUI replaces it with the
	/// server value on every open.
	/// </summary>
	int limitEquipUpgrade = 5;

	/// <summary>
	/// Background tint for a slot whose item fits the knight. Emptied slots also get it.
	/// </summary>
	Color defaultColor = new Color(1.0f, 0.6f, 0.3f, 0.4f);

	/// <summary>
	/// Last stone count shown. RefreshMagicStoneUI animates from it and emits particles for the
	/// increase.
	/// </summary>
	int curMagicStoneCount = 0;

	/// <summary>
	/// Child 0 is the multi-select toggle, which compose and transcend hide. Child 1 is the bulk
	/// action button, shown only while items are picked.
	/// </summary>
	public Transform bt_funtion_all;
	/// <summary>
	/// While true, a grid click adds the item to ltTempEquipID or removes it, instead of opening
	/// the popup.
	/// </summary>
	private bool multiSelectMode = false;
	/// <summary>
	/// IDs picked for bulk sell or bulk dissolve. Equipped and locked items are never added.
	/// </summary>
	List<long> ltTempEquipID = new List<long>();

	private void Awake()
	{
		// The UI_House object is found by the tag "ui" once, and every tutorial mark and popup
		// open goes through it.
		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		script_knightInfo = DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.KnightInfo).GetComponent<InvenKnightEquip>();
		items = this.transform.GetChild(0).GetChild(0);

		// 16개 슬롯

		ltEquipItemObj = new List<Transform>();

		// Half the grid size, used to center the grid on its parent. fStx is 82*8*0.5 = 328. fSty
		// uses integer division: 16/8 is 2 rows, 2*82 is 164, and half of that is 82.
		float fStx = spacing * maxColumns * 0.5f;
		float fSty = (16 / maxColumns * spacing) * 0.5f;

		GameObject setObj = items.gameObject;
		
		// The 16 here must match the 16-item page size used by DrawItemSlot and ShowItem_Compose.
		for(int i=0; i<16; i++){
			
			GameObject bObj = NGUITools.AddChild(setObj, bt_item_equip);
			Transform bt = bObj.transform;
			// Slot i sits at column i%8 and row i/8. For example, i = 9 gives column 1, row 1, so
			// x = -328 + 1.5*82 = -205 and y = 82 - 1.5*82 = -41.
			bt.localPosition = new Vector3(-fStx + (i%maxColumns + 0.5f)*spacing, fSty - (i/maxColumns + 0.5f)*spacing, 0);
			// An index of 0 marks an empty slot, and OnButton_ItemClick ignores clicks on it.
			bt.GetComponent<ButtonHelper_Long>().index = 0;
			// All slots share one handler, which finds the pressed slot through UIButton.current.
			EventDelegate.Add(bt.GetComponent<UIButton>().onClick, OnButton_ItemClick);
			ltEquipItemObj.Add(bt);
		}

		// 8개 슬롯
		ltEquipPageObj = new List<Transform>();

		GameObject setObj2 = this.transform.GetChild(1).gameObject;
	
		for(int i=0; i<8; i++){
			
			GameObject bObj = NGUITools.AddChild(setObj2, bt_equipitem_type);
			Transform bt = bObj.transform;
			// Tabs are spaced 40 apart from -140, so tab 7 sits at 140.
			bt.localPosition = new Vector3(-140 + i*40, 0,0);
			// All tabs share one handler, which finds the tab index by comparing UIButton.current
			// with ltEquipPageObj.
			EventDelegate.Add(bt.GetComponent<UIButton>().onClick, BtnClick_SelectItemPage);
			
			ltEquipPageObj.Add(bt);
			
		}

		// Any value other than 1 leaves transcending off, because the field starts false.
		int on = ServerAsset.Instance.GetInt("TranscendOn", 1);
		if(on == 1)
		{
			enableTranscending = true;
		}
	}

	/// <summary>
	/// Called each time the screen opens. It pulls the slot type and slot position chosen in the
	/// knight panel, then redraws the tabs, page 0, the sorted list and the stone count.
	/// </summary>
	public void OnStartUI()
	{
		select_equipType = script_knightInfo.GetSelectEquipSlotType();
		select_equipType_slot = script_knightInfo.GetSelectItemSlot();

		// Re-read on every open so the unlock panel and the discount badge follow the current
		// server value.
		equipSlotExtendCost = ServerAsset.Instance.GetInt("EquipSlotExtendCost", 40);

		// With no selected knight, only the sex filter is switched off; sort_job_type keeps
		// whatever it held before.
		KnightPlayer knight = KnightManager.Instance.selectPlayer;
		if( knight != null)
		{
			sort_sex_type = knight.assetData._sex;
			sort_job_type = knight.assetData._job;
		}
		else
			sort_sex_type = -1;
		
		select_page_index = 0;
		// Tabs are redrawn before SetSelectPageIndex, so the lock icons match the unlocked page
		// count of this slot type.
		DrawItemPage(select_equipType);
		SetSelectPageIndex(select_page_index);

		// Sorting runs before ShowItem, so the grid reflects the sorted order.
		InvenManager.Instance.SortItemList(select_equipType);
		// Passing false writes the count directly, without the count-up animation or particles.
		RefreshMagicStoneUI(false);
		ShowItem();
		script_knightInfo.ShowSubMenu(false);
		
		// MultiSelectModeOn toggles, so this switches the mode off if it is still set.
		// DrawItemSlot inside ShowItem already clears it when the list exists.
		if(multiSelectMode){
			MultiSelectModeOn();
		}
		// Read after the grid is drawn. Only the popup's upgrade and compose buttons use it.
		limitEquipUpgrade = ServerAsset.Instance.GetInt("LimitEquipUpgrade", 5);
	}
	
	/// <summary>
	/// Undoes OnStartUI: restores the knight panel submenu, leaves multi-select, resets composeMode
	/// and dims the slot highlight in the knight panel.
	/// </summary>
	void OnCloseUI(){
		script_knightInfo.ShowSubMenu(true);
		
		if(multiSelectMode){
			MultiSelectModeOn();
		}

		// In the forge tutorial, the mark moves back to the first look slot so the player is led
		// to pick it again.
		if(GameManager.Instance.GetTutorialIndex() == (int)eTutorial.forge)
			script_UI_House.Mark_Tutorial(true, script_knightInfo.set_costume.GetChild(0), Vector3.zero);

		composeMode = 0;

		// Child 1 of the chosen slot in set_costume gets a translucent black tint, so
		// select_equipType_slot must be a valid child index there.
		UISprite spr = script_knightInfo.set_costume.GetChild(select_equipType_slot).GetChild(1).GetComponent<UISprite>();
		spr.color = new Color(0,0,0,0.3f);
	}
	
	/// <summary>
	/// Compose candidates never sit behind a page purchase, so the unlock panel is hidden and the
	/// grid always shown.
	/// </summary>
	void DrawItemPageCompose(int _itemCount){
		
		Transform other = this.transform.Find("set_unlock");
		other.gameObject.SetActive(false);

		items.gameObject.SetActive(true);

		// Integer division counts whole pages only. For example, 35 candidates give 2, so tabs 0
		// and 1 show dots and tabs 2 to 7 show lock icons.
		maxComposePage = _itemCount / 16;

		for(int i=0;i<8;i++){
			Transform type = ltEquipPageObj[i];
			if(i >= maxComposePage){
				type.GetChild(0).GetComponent<UISprite>().spriteName = "icon_lock2";
			}else{
				type.GetChild(0).GetComponent<UISprite>().spriteName = "dot";
			}
		}
	}
	
	/// <summary>
	/// Tabs at or beyond the unlocked page count show a lock. For example, 3 unlocked pages leave
	/// tabs 0 to 2 as dots and tabs 3 to 7 locked; SetSelectPageIndex then shows the purchase panel
	/// for a locked tab.
	/// </summary>
	void DrawItemPage(int _equipSlotType){
		int pageCount = InvenManager.Instance.GetMaxItemPage(_equipSlotType);

		for(int i=0;i<8;i++){
			Transform type = ltEquipPageObj[i];
			if(i >= pageCount){
				type.GetChild(0).GetComponent<UISprite>().spriteName = "icon_lock2";
			}else{
				type.GetChild(0).GetComponent<UISprite>().spriteName = "dot";
			}
		}
	}

	/// <summary>
	/// composeMode 2 makes grid clicks fill the transcend material slots and makes OpenPopupUI
	/// return before opening the detail popup.
	/// </summary>
	void OnStartTranscend()
	{
		// Layer 20 is held while the popup is open, and OnCloseTranscend sets it back to 0.
		GameManager.Instance.SetUIcamLayer(20);
		composeMode = 2;

		// The multi-select toggle is hidden so bulk mode cannot start while materials are being
		// chosen.
		bt_funtion_all.GetChild(0).gameObject.SetActive(false);
		
		if(pop_transcend == null)
		{
			pop_transcend = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Popup_Transcend);

			EventDelegate.Add(pop_transcend.Find("set_1/bt_trascending").GetComponent<UIButton>().onClick, TranscendConfirm_Gold);
			EventDelegate.Add(pop_transcend.Find("set_2/bt_trascending").GetComponent<UIButton>().onClick, TranscendConfirm_Gem);
			EventDelegate.Add(pop_transcend.Find("Slots/Slot L").GetComponent<UIButton>().onClick, RemoveSlot_L);
			EventDelegate.Add(pop_transcend.Find("Slots/Slot R").GetComponent<UIButton>().onClick, RemoveSlot_R);

			int transcendCash = ServerAsset.Instance.GetInt("TranscendCash", 50);
			pop_transcend.Find("set_2/bt_trascending/num_price").GetComponent<UILabel>().text = transcendCash.ToString();

			// The gold label is priced with CostCompose(5), since OpenComposeUI opens this popup
			// only for grade 5 items.
			pop_transcend.Find("set_1/bt_trascending/num_price").GetComponent<UILabel>().text = BALANCE.CostCompose(5).ToString();
		}
		
		// pEquipItem must be set. This runs from the popup's button, which exists only after
		// OpenPopupUI assigned the item.
		int grade = pEquipItem.GetGrade();

		Transform from = pop_transcend.Find("From").GetChild(0);
		Transform from1 = pop_transcend.Find("From").GetChild(1);
		Transform from2 = pop_transcend.Find("From").GetChild(2);

		UISprite from_bg = from.GetChild(0).GetComponent<UISprite>();
		UISprite from_light = from.GetChild(0).GetChild(0).GetComponent<UISprite>();
		UISprite fromStar = from.Find("spr_star").GetComponent<UISprite>();

		Transform to = pop_transcend.Find("To");
		UISprite to_bg = to.GetChild(0).GetComponent<UISprite>();
		UISprite to_light = to.GetChild(0).GetChild(0).GetComponent<UISprite>();
		
		string starLibName = "star_circle_" + grade;
		
		from_bg.spriteName = pEquipItem.assetEquip._resName;
		from_light.spriteName = pEquipItem.assetEquip._resName +"_ol";
		from_light.color = GameManager.Instance.SetGradeColorEquip( pEquipItem.GetRarity() );
		fromStar.spriteName = starLibName;
		
		// Both material slots stay hidden until grid clicks fill them.
		from1.gameObject.SetActive(false);
		from2.gameObject.SetActive(false);

		// The preview looks up the same unique ID at the next grade. If none exists, the To sprite
		// keeps whatever it showed before.
		AssetEquipData newAsset = AssetManager.Instance.EquipList.FindEquipUniqueID(pEquipItem.assetEquip._type, pEquipItem.assetEquip._uniqueID, pEquipItem.GetGrade()+1 );
		if(newAsset != null){
			to_bg.spriteName = newAsset._resName;
			to_light.color = GameManager.Instance.SetGradeColorEquip( pEquipItem.GetRarity() );
		}
	
		// The grid switches to candidates only: same grade as the base, +9 or higher, and not the
		// base itself.
		ShowItem_Compose();

		script_knightInfo.SetActiveCostume(false);
		script_knightInfo.SetActiveStatus(false);
	}

	/// <summary>
	/// Undoes OnStartTranscend and drops the chosen materials. OpenPopupUI then reopens the detail
	/// popup for select_equipitem_id, which after a success is the newest item picked in
	/// Transcend_CB.
	/// </summary>
	void OnCloseTranscend()
	{
		GameManager.Instance.SetUIcamLayer(0);
		composeMode = 0;
		
		bt_funtion_all.GetChild(0).gameObject.SetActive(true);

		script_knightInfo.SetActiveCostume(true);
		script_knightInfo.SetActiveStatus(true);
		
		pEquipItem_compose = null;
		pEquipItem_compose2 = null;
		
		OpenPopupUI(); 
		ShowItem();

		DrawItemPage(select_equipType);

		script_knightInfo.ShowLookCostume(false);
	}

	/// <summary>
	/// Items with param1 equal to 1 are locked; Lock toggles this flag. Grade 5 opens transcend,
	/// but only when it is enabled, and grades below 5 open compose. Grades above 5 do nothing
	/// here.
	/// </summary>
	void OpenComposeUI(){

		if(pEquipItem.GetParam1() == 1)
		{
			GameManager.Instance.SimpleError("Locked Item");
			return;
		}

		if(pEquipItem.GetGrade() == 5){

			if(enableTranscending)
				script_UI_House.UIOn_PopTranscend();

		}else if(pEquipItem.GetGrade() < 5){

			script_UI_House.UIOn_PopCompose();

		}
	}

	/// <summary>
	/// Pays with gold. It needs both materials set, neither of them equipped, and the base's
	/// knight, if any, not in a raid.
	/// </summary>
	void TranscendConfirm_Gold()
	{
		if(pEquipItem_compose == null || pEquipItem_compose2 == null){
			
			GameManager.Instance.SimpleError("trascending notice");
			return;
		}

		if(pEquipItem_compose.IsEquiped() || pEquipItem_compose2.IsEquiped())
		{
			GameManager.Instance.SimpleError("error equiped");
			return;
		}
		
		// A knightCode above 0 means a knight wears the base, and Find is expected to return that
		// knight.
		int main = pEquipItem.Data.knightCode;
		if(main > 0 && KnightManager.Instance.Find(main).GetEnterRaid()){
			
			GameManager.Instance.SimpleError("errorMsg_031");
			return;
		}
		
		// The codes are reset first so the callback never acts on knights from an earlier request.
		mainEquipKnightCode = 0;
		subEquipKnightCode = 0;
		subEquipKnightCode2 = 0;
		
		if( pEquipItem.IsEquiped() )
			mainEquipKnightCode = pEquipItem.Data.knightCode;
		if( pEquipItem_compose.IsEquiped() )
			subEquipKnightCode = pEquipItem_compose.Data.knightCode;
		if( pEquipItem_compose2.IsEquiped() )
			subEquipKnightCode2 = pEquipItem_compose2.Data.knightCode;
		
		// The callback is both registered here and passed to Create below.
		RewardManager.Instance.SetCallbackAction(Transcend_CB);
		
		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_TRANSCEND_EQUIP;
		package.isSave = true;
		package.showUI = true;

		package.paramStr = "1"; //gold

		package.AddReward((int)eRewardType.GOLD, 0, -BALANCE.CostCompose( pEquipItem.GetGrade() ) ,0);
		package.AddReward((int)eRewardType.EQUIP, pEquipItem.GetID(), -1, 0, string.Empty);
		package.AddReward((int)eRewardType.EQUIP, pEquipItem_compose.GetID(), -1, 0, string.Empty);
		package.AddReward((int)eRewardType.EQUIP, pEquipItem_compose2.GetID(), -1, 0, string.Empty);

		// The packet charges CostCompose of the base grade in gold and removes the base and both
		// materials with count -1. paramStr "1" marks the gold path. No result item is listed, so
		// Transcend_CB finds it with FindLastItemId.
		RewardManager.Instance.Create(package, Transcend_CB);
	}

	/// <summary>
	/// Same checks and bookkeeping as TranscendConfirm_Gold. Only the payment differs: paramStr "2"
	/// and a cash charge.
	/// </summary>
	void TranscendConfirm_Gem()
	{
		if(pEquipItem_compose == null || pEquipItem_compose2 == null){
			
			GameManager.Instance.SimpleError("trascending notice");
			return;
		}

		if(pEquipItem_compose.IsEquiped() || pEquipItem_compose2.IsEquiped())
		{
			GameManager.Instance.SimpleError("error equiped");
			return;
		}
		
		int main = pEquipItem.Data.knightCode;
		if(main > 0 && KnightManager.Instance.Find(main).GetEnterRaid()){
			
			GameManager.Instance.SimpleError("errorMsg_031");
			return;
		}
		
		mainEquipKnightCode = 0;
		subEquipKnightCode = 0;
		subEquipKnightCode2 = 0;
		
		if( pEquipItem.IsEquiped() )
			mainEquipKnightCode = pEquipItem.Data.knightCode;
		if( pEquipItem_compose.IsEquiped() )
			subEquipKnightCode = pEquipItem_compose.Data.knightCode;
		if( pEquipItem_compose2.IsEquiped() )
			subEquipKnightCode2 = pEquipItem_compose2.Data.knightCode;
		
		RewardManager.Instance.SetCallbackAction(Transcend_CB);
		
		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_TRANSCEND_EQUIP;
		package.isSave = true;
		package.showUI = true;

		package.paramStr = "2"; //cash
		// Read with the same key and default as the price label set in OnStartTranscend, so the
		// charge matches the number shown.
		int cash = ServerAsset.Instance.GetInt("TranscendCash", 50);

		package.AddReward((int)eRewardType.CASH, 0, -cash,0);
		package.AddReward((int)eRewardType.EQUIP, pEquipItem.GetID(), -1, 0, string.Empty);
		package.AddReward((int)eRewardType.EQUIP, pEquipItem_compose.GetID(), -1, 0, string.Empty);
		package.AddReward((int)eRewardType.EQUIP, pEquipItem_compose2.GetID(), -1, 0, string.Empty);

		RewardManager.Instance.Create(package, Transcend_CB);
	}


	/// <summary>
	/// Closes the popup, clears the base and materials, and makes the newest item of this slot
	/// type, as FindLastItemId returns it, the new selection.
	/// </summary>
	void Transcend_CB()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Transcend);

		pEquipItem = null;
		pEquipItem_compose = null;
		pEquipItem_compose2 = null;
		
		select_equipitem_id = InvenManager.Instance.FindLastItemId(select_equipType);
		
		bool setOk1 = false;
		bool setOk2 = false;
		bool setOk3 = false;
		
		// If the base was worn, the new item goes on that same knight. Knights that wore a
		// material have that slot cleared. The knight panel is redrawn only if at least one of
		// these calls reports success.
		if(mainEquipKnightCode > 0)
			setOk1 = InvenManager.Instance.SetKnightEquip(mainEquipKnightCode, select_equipType, select_equipitem_id);
		if(subEquipKnightCode > 0){
			setOk2 = InvenManager.Instance.KnightEqiupCancel(subEquipKnightCode, select_equipType);
		}

		if(subEquipKnightCode2 > 0){
			setOk3 = InvenManager.Instance.KnightEqiupCancel(subEquipKnightCode2, select_equipType);
		}

		if(setOk1 || setOk2 || setOk3){
			
			script_knightInfo.DrawUI();
			script_knightInfo.ChangeSort();
		}
	}

	/// <summary>
	/// Clicking the left material slot empties it and hides its icon. The next grid click fills the
	/// first empty slot again.
	/// </summary>
	void RemoveSlot_L()
	{
		if( pEquipItem_compose != null){

			pEquipItem_compose = null;
			Transform from1 = pop_transcend.Find("From").GetChild(1);
			from1.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Right-slot counterpart of RemoveSlot_L.
	/// </summary>
	void RemoveSlot_R()
	{
		if( pEquipItem_compose2 != null){
			
			pEquipItem_compose2 = null;
			Transform from2 = pop_transcend.Find("From").GetChild(2);
			from2.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Compose counterpart of OnStartTranscend, with one material slot. composeMode 1 routes grid
	/// clicks to fill that slot.
	/// </summary>
	void OnStartCompose(){

		GameManager.Instance.SetUIcamLayer(20);

		composeMode = 1;

		bt_funtion_all.GetChild(0).gameObject.SetActive(false);

		if(pop_compose == null){
			pop_compose = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Popup_Compose);
			EventDelegate.Add( pop_compose.Find("bt_combine").GetComponent<UIButton>().onClick, ComposeConfirm);
		}

		int grade = pEquipItem.GetGrade();
		// The gold cost depends only on the base grade, and ComposeConfirm charges the same
		// CostCompose value.
		pop_compose.Find("bt_combine/num_upgrade").GetComponent<UILabel>().text = BALANCE.CostCompose(grade).ToString();

		Transform from = pop_compose.Find("From").GetChild(0);
		Transform from1 = pop_compose.Find("From").GetChild(1);

		UISprite from_bg = from.GetChild(0).GetComponent<UISprite>();
		UISprite from_light = from.GetChild(0).GetChild(0).GetComponent<UISprite>();
		UISprite fromStar = from.Find("spr_star").GetComponent<UISprite>();

		UISprite from1_bg = from1.GetChild(0).GetComponent<UISprite>();
		UISprite from1_light = from1.GetChild(0).GetChild(0).GetComponent<UISprite>();
		UISprite from1Star = from1.Find("spr_star").GetComponent<UISprite>();

		Transform to = pop_compose.Find("To");
		// The result area is reset to one centered preview. The second preview is shown only for
		// the 20%/80% split in OnButton_ItemClick.
		to.GetChild(1).gameObject.SetActive(false);
		to.GetChild(0).localPosition = Vector3.zero;

		// For example, a grade 3 base shows star_circle_3 on both inputs and star_circle_4 on the
		// result.
		string starLibName = "star_circle_" + grade;
		string starLibName1 = "star_circle_" + (grade+1).ToString();

		from_bg.spriteName = pEquipItem.assetEquip._resName;
		from_light.spriteName = pEquipItem.assetEquip._resName +"_ol";
		from_light.color = GameManager.Instance.SetGradeColorEquip( pEquipItem.GetRarity() );
		fromStar.spriteName = starLibName;

		// The material slot is blanked until a grid click picks an item.
		from1_bg.spriteName = string.Empty;
		from1_light.spriteName = string.Empty;
		from1Star.spriteName = starLibName;

		to.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty;
		to.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = starLibName1;
		to.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = starLibName1;
		to.GetChild(0).GetChild(1).GetComponent<UILabel>().text = string.Empty;


		ShowItem_Compose();

		script_knightInfo.SetActiveCostume(false);
		script_knightInfo.SetActiveStatus(false);
	}

	/// <summary>
	/// Undoes OnStartCompose, drops the material and reopens the detail popup for the selected
	/// item.
	/// </summary>
	void OnCloseCompose(){

		GameManager.Instance.SetUIcamLayer(0);
		composeMode = 0;
		
		bt_funtion_all.GetChild(0).gameObject.SetActive(true);

		script_knightInfo.SetActiveCostume(true);
		script_knightInfo.SetActiveStatus(true);
		
		pEquipItem_compose = null;
		pEquipItem_compose2 = null;
		
		OpenPopupUI(); 
		ShowItem();

		DrawItemPage(select_equipType);

		script_knightInfo.ShowLookCostume(false);
	}


	/// <summary>
	/// Stops silently if the base or the material is missing, if their grades differ, or if either
	/// is below +9. It shows an error if the material is equipped, if the base's knight is in a
	/// raid, or if gold is short.
	/// </summary>
	public void ComposeConfirm()
	{
		if(pEquipItem == null)
			return;


		if(pEquipItem_compose == null)
			return;


		if(pEquipItem.GetGrade() != pEquipItem_compose.GetGrade())
		{
			return;
		}

		// +9 is required of both items, which is also the rule ShowItem_Compose uses to list
		// candidates.
		if(pEquipItem.Data.upgrade < 9 || pEquipItem_compose.Data.upgrade < 9)
		{
			return;
		}

		if( pEquipItem_compose.IsEquiped() ){
			GameManager.Instance.SimpleError("error equiped");
			return;
		}

		int main = pEquipItem.Data.knightCode;
		if(main > 0 && KnightManager.Instance.Find(main).GetEnterRaid()){

			GameManager.Instance.SimpleError("errorMsg_031");
			return;
		}

		// Gold is checked on the client before sending, against the same cost the packet deducts.
		if(GuildManager.Instance.GetGold() < BALANCE.CostCompose( pEquipItem.GetGrade() ) ){

			GameManager.Instance.ShortGold();
			return;
		}

		// The result is always exactly one grade above the base, since minGrade and maxGrade are
		// equal.
		int nextGrade = pEquipItem.GetGrade() + 1;

		// 옷이랑 액세서리는 귀속성의 유무 판별 없이 조합되도록 변경해달라네요
		EquipOptionData option = new EquipOptionData();
		option.equipType = pEquipItem.GetEquipSlotType();
		option.minGrade = nextGrade;
		option.maxGrade = nextGrade;
		
		// Head and Pet results keep the option's default sex. Other slots take the base item's own
		// sex, or else the sex of the knight wearing the base.
		if(select_equipType == (int)eItemSlotType.Head || select_equipType == (int)eItemSlotType.Pet){
		}
		else if(pEquipItem.GetSexType() >= 0)
		{
			option.sexType = pEquipItem.GetSexType();
		}
		else if( pEquipItem.Data.knightCode > 0 )
		{
			option.sexType = KnightManager.Instance.Find(pEquipItem.Data.knightCode).assetData._sex;
		}


		// Same job on both items keeps that job, where 0 stays 0. If the jobs differ and the base
		// has one, Random.Range(0, 100) returns 0 to 99, so only 81 to 99 keep the job (19 of 100
		// values); otherwise the job is 0. A base job of 0 always gives 0.
		if(pEquipItem.GetJobType() == pEquipItem_compose.GetJobType() ) {
			if(pEquipItem.GetJobType() != 0)
				option.jobType = pEquipItem.GetJobType();
			else
				option.jobType = 0;
		}
		else if(pEquipItem.GetJobType() != 0)
		{
			if(Random.Range(0, 100) > 80)
				option.jobType = pEquipItem.GetJobType();
			else
				option.jobType = 0;
		}
		else {
			option.jobType = 0;
		}

		// The result code is drawn on the client and sent as a reward entry in the packet.
		int fResultEquip = RewardManager.Instance.GetRandomEquipCode(option);
		ConfirmedRewardData confirm = new ConfirmedRewardData((int)eRewardType.EQUIP, fResultEquip, 1);
		if( confirm != null ){

			// The equipped check above leaves subEquipKnightCode at 0 here; only the base can be
			// worn.
			mainEquipKnightCode = 0;
			subEquipKnightCode = 0;
			
			if( pEquipItem.IsEquiped() )
				mainEquipKnightCode = pEquipItem.Data.knightCode;
			if( pEquipItem_compose.IsEquiped() )
				subEquipKnightCode = pEquipItem_compose.Data.knightCode;
			
			RewardManager.Instance.SetCallbackAction(Compose_CB);
			
			CUserRewardPacket package = new CUserRewardPacket();
			package.reqType = (int)ePacketType.REQ_COMPOSE_EQUIP;
			package.isSave = true;
			package.showUI = true;
			package.AddReward((int)eRewardType.GOLD, 0, -BALANCE.CostCompose( pEquipItem.GetGrade() ) ,0);
			package.AddReward((int)eRewardType.EQUIP, pEquipItem.GetID(), -1, 0, string.Empty);
			package.AddReward((int)eRewardType.EQUIP, pEquipItem_compose.GetID(), -1, 0, string.Empty);
			package.AddReward(confirm.rewardType, confirm.itemCode, confirm.count ,0);

			// The packet charges the gold, removes both items with count -1 and adds one item of
			// the drawn code.
			RewardManager.Instance.Create(package, Compose_CB);
		}
	}

	/// <summary>
	/// Compose counterpart of Transcend_CB with one material: the newest item of this slot type is
	/// selected and goes on the base's knight, if the base was worn.
	/// </summary>
	void Compose_CB()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Compose);

		pEquipItem = null;
		pEquipItem_compose = null;
		pEquipItem_compose2 = null;
		
		select_equipitem_id = InvenManager.Instance.FindLastItemId(select_equipType);
		
		bool setOk1 = false;
		bool setOk2 = false;
		
		if(mainEquipKnightCode > 0)
			setOk1 = InvenManager.Instance.SetKnightEquip(mainEquipKnightCode, select_equipType, select_equipitem_id);
		if(subEquipKnightCode > 0){
			setOk2 = InvenManager.Instance.KnightEqiupCancel(subEquipKnightCode, select_equipType);
		}
		
		if(setOk1 || setOk2){
			
			script_knightInfo.DrawUI();
			script_knightInfo.ChangeSort();
		}
	}

	/// <summary>
	/// Shows a yes/no popup with the stone cost and the stone icon of this slot position. For
	/// example, slot position 2 uses "magicstone3".
	/// </summary>
	void Upgrade(){
	
		ActionParam param = new ActionParam();

		param["int"] = (object)BALANCE.CostUpgradeEquip( pEquipItem.GetGrade(), pEquipItem.Data.upgrade );
		param["string"] = "magicstone" + (select_equipType_slot+1).ToString();

		GameManager.Instance.CommonPopup(
			GameManager.eCommonPopupType.YESNO,
			Localization.Get("confirm_upgrade"),
			UpgradeConfirfm,
			PopupCancel,
			param
			);

		// In the forge tutorial, the mark moves onto the popup's yes button.
		if(GameManager.Instance.GetTutorialIndex() == (int)eTutorial.forge)
			script_UI_House.Mark_Tutorial(true, GameManager.Instance.GetPopUpYesButton(), Vector3.zero);
	}
	
	/// <summary>
	/// Rechecks the cap and the stones at confirm time, since the confirmation popup sits between
	/// the button press and this call.
	/// </summary>
	public void UpgradeConfirfm(){
		
		if(pEquipItem == null){
			return;
		}

		if(pEquipItem.Data.upgrade >= GetMaxEquipUpgrade(pEquipItem.GetGrade())){
			GameManager.Instance.SimpleError("errorMsg_019");
			return;
		}
		
		if(GameManager.Instance.GetTutorialIndex() == (int)eTutorial.forge)
			GameManager.Instance.CompleteTutorialIndex();

		// The cost comes from the grade and the current upgrade level, and the stock is counted
		// for this slot position's stone type only.
		int costMagicStone = BALANCE.CostUpgradeEquip(pEquipItem.GetGrade(),pEquipItem.Data.upgrade);
		int curMagicStone = GuildItemManager.Instance.GetMagicStoneCount(select_equipType_slot);
		if(curMagicStone < costMagicStone){
			
			GameManager.Instance.SimpleError("errorMsg_005");
			return;
		}
		
		int itemCode = GuildItemManager.Instance.GetMagicStoneItemCode(select_equipType_slot);

		RewardManager.Instance.SetCallbackAction(Upgrade_CB);
		
		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_UPGRADE_EQUIP;
		package.isSave = true;
		package.showUI = true;
		
		package.AddReward((int)eRewardType.GUILD_ITEM, itemCode, -costMagicStone, 0);
		package.paramStr = pEquipItem.GetID().ToString();
		// The new level is sent as text, so an item at +3 sends "4". The item ID goes in paramStr,
		// and the only reward entry is the stone deduction.
		int upgradeValue = pEquipItem.Data.upgrade + 1;
		package.resultStr1 = upgradeValue.ToString();
	
		
		RewardManager.Instance.Create(package, Upgrade_CB);	
	}
	
	/// <summary>
	/// pEquipItem is still the upgraded item here, so its new level feeds the "+N" floating popup.
	/// The detail popup reopens so its buttons follow the new level; at the cap, compose replaces
	/// upgrade.
	/// </summary>
	void Upgrade_CB(){

		ItemPopupData itemPopup = new ItemPopupData();
		itemPopup.SetAutoDestroy(true);
		itemPopup.SetPosY(0);
		itemPopup.AddItem((int)eRewardType.EQUIP, pEquipItem.GetCode(),"+"+pEquipItem.GetUpgrade().ToString());
		ItemPopupManager.Instance.NewItemPopup(itemPopup);

		script_knightInfo.DrawUI();
		ShowItem();
		OpenPopupUI();
		RefreshMagicStoneUI(true);

		if(pEquipItem.IsEquiped())
			script_knightInfo.ChangeSort();
	}

	/// <summary>
	/// Locked items are refused. Grade 4 and above, or any upgrade, adds a warning popup before the
	/// stone confirmation in DissolveReady.
	/// </summary>
	public void Dissolve(){
		
		if(pEquipItem.GetParam1() == 1)
		{
			GameManager.Instance.SimpleError("Locked Item");
			return;
		}
		
		// 아이템 분해시 재료로 돌아가는 마법석이 있을 때 출력
		if(pEquipItem.GetGrade() >= 4 || pEquipItem.GetUpgrade() > 0)
		{
			GameManager.Instance.CommonPopup(
				GameManager.eCommonPopupType.YESNO,
				Localization.Get("notice Dissolve"),
				DissolveReady,
				PopupCancel
			);
		}else{
			DissolveReady();
		}
	}

	/// <summary>
	/// The confirmation shows the asset's _magicStone value with the slot's stone icon.
	/// </summary>
	public void DissolveReady(){
		
		ActionParam param = new ActionParam();

		param["int"] = (object)pEquipItem.assetEquip._magicStone;
		param["string"] = "magicstone" + (select_equipType_slot+1).ToString();

		GameManager.Instance.CommonPopup(
			GameManager.eCommonPopupType.YESNO,
			Localization.Get("confirm_dissolve"),
			DissolveConfirm,
			PopupCancel,
			param
		);
	}

	/// <summary>
	/// Needs guild level 7. The request grants GetDissolveMagicStone stones of this slot position's
	/// type and removes the item.
	/// </summary>
	public void DissolveConfirm(){
	
		if(pEquipItem == null){
			
			return;
		}

		if(GuildManager.Instance.GetLevel() < 7){
			
			string txt_result = string.Format( Localization.Get("errorMsg_021"), 7 );
			GameManager.Instance.SimpleError_Direct(txt_result); //Lv 7가 필요합니다.
			return;
		}
		
		int returnDissolveAmount = pEquipItem.GetDissolveMagicStone();
		int itemCode = GuildItemManager.Instance.GetMagicStoneItemCode(select_equipType_slot);
	
		RewardManager.Instance.SetCallbackAction(Dissolve_CB);
		
		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_DISSOLVE_EQUIP;
		package.showUI = true;
		package.isSave = true;
		package.paramStr = pEquipItem.GetID().ToString();
		
		package.AddReward((int)eRewardType.GUILD_ITEM, itemCode, returnDissolveAmount, 0);
		package.AddReward((int)eRewardType.EQUIP, pEquipItem.GetID(), -1, 0, string.Empty);
		
		RewardManager.Instance.Create(package, Dissolve_CB);
	}
	
	/// <summary>
	/// Closes the popup, redraws the grid without the item and animates the stone count up to the
	/// new total.
	/// </summary>
	void Dissolve_CB(){

		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
		ShowItem();
		RefreshMagicStoneUI(true);
	}

	/// <summary>
	/// Allowed only for Costume, Head, Weapon and Pet items. A sex of -1 and a job of 0 mean any
	/// knight. The item must not be equipped. The first failing test shows its error and returns
	/// false.
	/// </summary>
	bool JudgeExtraction(){

		if(!IsCostumeEnableType(select_equipType)){
			return false;
		}

		// selectPlayer is used without a null test here.
		KnightPlayer knight = KnightManager.Instance.selectPlayer;

		if(pEquipItem.assetEquip._sexType != -1 && pEquipItem.assetEquip._sexType != knight.assetData._sex){
			
			GameManager.Instance.SimpleError("errorMsg_009");
			return false;
		}
		else if(pEquipItem.assetEquip._jobType != 0 && pEquipItem.assetEquip._jobType != knight.assetData._job){
			
			GameManager.Instance.SimpleError("errorMsg_012");
			return false;
		}else if(pEquipItem.IsEquiped()){

			GameManager.Instance.SimpleError("Change Notice2");
			return false;
		}

		return true;
	}

	/// <summary>
	/// Checks run in this order: level 7, lock, then JudgeExtraction. After that, a confirmation
	/// priced at 3 cash with the soul icon is shown.
	/// </summary>
	public void Extraction(){

		if(GuildManager.Instance.GetLevel() < 7){
			
			string txt_result = string.Format( Localization.Get("errorMsg_021"), 7 );
			GameManager.Instance.SimpleError_Direct(txt_result); //Lv 7가 필요합니다.
			return;
		}

		if(pEquipItem.GetParam1() == 1)
		{
			GameManager.Instance.SimpleError("Locked Items");
			return;
		}

		if(JudgeExtraction()==false){

			return;
		}

		ActionParam param = new ActionParam();

		param["int"] = 3;
		param["string"] = "icon_soul";

		string txtMessage = "Change Notice";

		KnightPlayer knight = KnightManager.Instance.selectPlayer;

		// Slot positions 0 to 3 map to equipCode1 to equipCode4. A non-zero code means the knight
		// already has an extracted look there, so the warning text changes.
		switch(select_equipType_slot){
		case 0:
			if((int)knight.equipCode1 !=0)
				txtMessage = "Change Notice3";
			break;
		case 1:
			if((int)knight.equipCode2 != 0)
				txtMessage = "Change Notice3";
			break;
		case 2:
			if((int)knight.equipCode3 != 0)
				txtMessage = "Change Notice3";
			break;
		case 3:
			if((int)knight.equipCode4 != 0)
				txtMessage = "Change Notice3";
			break;
		}

		GameManager.Instance.CommonPopup(
			GameManager.eCommonPopupType.YESNO,
			Localization.Get(txtMessage),
			ExtractionReady,
			PopupCancel,
			param
		);
	}

	 /// <summary>
	 /// The extra warning shows for grades above 5 or upgraded items, a different threshold from
	 /// Dissolve's grade 4.
	 /// </summary>
	 void ExtractionReady(){

		// 아이템 분해시 재료로 돌아가는 마법석이 있을 때 출력
		if(pEquipItem.GetGrade() > 5|| pEquipItem.GetUpgrade() > 0)
		{
			GameManager.Instance.CommonPopup(
				GameManager.eCommonPopupType.YESNO,
				Localization.Get("notice Dissolve"),
				ExtractionConfirm,
				PopupCancel
			);
		}else{
			ExtractionConfirm();
		}
	}

	/// <summary>
	/// JudgeExtraction runs again because up to two popups sit between the first check and this
	/// request.
	/// </summary>
	void ExtractionConfirm()
	{
		if(JudgeExtraction()==false){
			
			return;
		}

		// The packet removes the item, charges 3 cash, and sends the knight code in resultStr1
		// with the item ID in paramStr.
		KnightPlayer knight = KnightManager.Instance.selectPlayer;

		RewardManager.Instance.SetCallbackAction(Extraction_CB);
		
		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_EXTRACT_EQUIP;
		package.isSave = true;
		package.paramStr = pEquipItem.GetID().ToString();
		package.resultStr1 = knight.code.ToString();
		
		package.AddReward((int)eRewardType.CASH, 0, -3, 0);
		package.AddReward((int)eRewardType.EQUIP, pEquipItem.GetID(), -1, 0, string.Empty);
		
		RewardManager.Instance.Create(package, Extraction_CB);
	}
	
	/// <summary>
	/// pEquipItem still points at the removed item, so its asset code becomes the knight's look
	/// code for the slot position.
	/// </summary>
	void Extraction_CB(){

		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
		ShowItem();

		KnightPlayer knight = KnightManager.Instance.selectPlayer;

		int eqCode = pEquipItem.assetEquip._code;

		// Positions 0 and 2 reload character parts 1 and 3, position 1 changes the body on the
		// house player, and position 3 reloads the pet.
		switch(select_equipType_slot){
		case 0:
			knight.SetEquipCode1(eqCode);
			CharacterManager.Instance.SetCharacter(1, eqCode, knight.id);
			break;
		case 1:
			knight.SetEquipCode2(eqCode);
			GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>().ChangeBodyFocusKnight(knight,eqCode);
			break;
		case 2:
			knight.SetEquipCode3(pEquipItem.assetEquip._code);
			CharacterManager.Instance.SetCharacter(3, eqCode, knight.id);
			break;
		case 3:
			knight.SetEquipCode4(eqCode);
			GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>().LoadPet(knight);
			break;
		}

		script_knightInfo.DrawEquipItem();

		GameManager.Instance.SimpleError("Change Completed");

		// The thumbnail and stats are refreshed so the new look and its ability show on the
		// knight. The ability total shown for the popup item is then cleared.
		knight.SetThumbnail(false);
		knight.UpdateStatus();

		ResetSetTxtTotalAbility();
	}

	/// <summary>
	/// Plays the legacy Animation component on child 0 of set_magicStone.
	/// </summary>
	public void PointEffect_Stone(){
		
		this.transform.Find("set_magicStone").GetChild(0).animation.Play();
	}

	/// <summary>
	/// The icon follows the slot position, for example position 0 uses "magicstone1".
	/// </summary>
	void RefreshMagicStoneUI(bool _animation){
		
		int curMagicStone = GuildItemManager.Instance.GetMagicStoneCount(select_equipType_slot);

		Transform setMagicStone = this.transform.Find("set_magicStone");
		setMagicStone.GetChild(1).GetComponent<UISprite>().spriteName = "magicstone"+(select_equipType_slot+1).ToString();
		UILabel numStone = setMagicStone.GetChild(0).GetComponent<UILabel>();

		if( ! _animation )
			numStone.text = curMagicStone.ToString();
		else{

			StartCoroutine(GameManager.Instance.PointAnimation(numStone, 0 , 1.0f, curMagicStoneCount, curMagicStone));

			// Particles are emitted only for a rise. For example, going from 12 to 20 emits 8,
			// while a fall just animates the label.
			if(curMagicStone > curMagicStoneCount)
				script_UI_House.EmitOn_Stone(select_equipType_slot,curMagicStone - curMagicStoneCount);
		}

		// Stored so the next animated refresh starts from the value shown now.
		curMagicStoneCount = curMagicStone;
	}

	/// <summary>
	/// Only these four slot types can be extracted onto a knight's look.
	/// </summary>
	bool IsCostumeEnableType(int _slotType){
		
		switch(_slotType){
		case (int)eItemSlotType.Costume:
		case (int)eItemSlotType.Head:
		case (int)eItemSlotType.Weapon:
		case (int)eItemSlotType.Pet:
			return true;
		}
		return false;
	}

	/// <summary>
	/// Grades up to 5 cap at +9, and higher grades use the server cap. For example, a grade 6 item
	/// at +5 with a cap of 5 gets no upgrade button.
	/// </summary>
	int GetMaxEquipUpgrade(int _grade)
	{
		if(_grade > 5)
			return limitEquipUpgrade;

		return 9;
	}
	
	/// <summary>
	/// Reloads pEquipItem from the selected ID on every call, even in compose or transcend mode,
	/// where it then returns before opening anything.
	/// </summary>
	public void OpenPopupUI(){
		
		if(select_equipitem_id == 0){
			return;
		}
		
		pEquipItem = InvenManager.Instance.GetItem(select_equipType, select_equipitem_id);
		
		if(pEquipItem == null){
			return;
		}

		// In compose mode, material clicks end here, so the base item stays selected and no popup
		// opens.
		if(composeMode > 0)
		{
			return;
		}

		script_UI_House.UIOn_PopDetail();

		if(script_pop == null)
			script_pop = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Popup_Detail).GetComponent<UI_PopupDetail>();

		// The new mark is cleared once and saved. The grid slot holding the item has its child 5
		// hidden, so no full redraw is needed.
		if(pEquipItem.Data.newMark){
			pEquipItem.Data.SetNewMark(false);
			InvenManager.Instance.SaveData((int)eItemType.Equipment, select_equipType, select_equipitem_id);
			
			// The slot showing the selected item has the new-item mark as child 5.
			for(int i=0; i<ltEquipItemObj.Count; i++){
				if(ltEquipItemObj[i].GetComponent<ButtonHelper_Long>().index == select_equipitem_id)
					ltEquipItemObj[i].GetChild(5).gameObject.SetActive(false);
			}
		}
		
		script_pop.SetPos(new Vector3(130, -80, 0));
		script_pop.SetSize(470,376);

		// Polishing is offered only for rarity below 5 on non-event items.
		if(pEquipItem.GetRarity() < 5 && pEquipItem.assetEquip._eventType == 0)
		{
			script_pop.SetPolishingBtn(true, OpenPolishingUI);
		}

		string txtName = pEquipItem.GetItemTitleString() + "[sup] " + Localization.Get("item_Rarity" + pEquipItem.assetEquip._rarity) +"[/sup]";

		script_pop.SetEquipItemCode(pEquipItem.GetCode());
		script_pop.SetShareBtn(true);
		script_pop.SetLockBtn(true, pEquipItem.GetParam1()==1);
		script_pop.SetIconImg(true, pEquipItem.GetSpriteName(), pEquipItem.GetGrade(), pEquipItem.GetUpgrade(), pEquipItem.assetEquip._rarity);
		
		int abilTextIndex = 0;
		
		List<AssetAbilityData> abils = pEquipItem.abilityList;
		for(int i=0; i<abils.Count; i++){
			
			// Shown value = base value * RarityValue(rarity) + upgrade * per-level value. For
			// example, 10 * 1.2 + 3 * 2 = 18, rounded to one decimal.
			float calcValue = abils[i]._value * BALANCE.RarityValue(pEquipItem.assetEquip._rarity) + pEquipItem.GetUpgrade() * abils[i]._lvupValue;
			string txtValue = string.Format(Localization.Get(abils[i]._name),"[c][0066ff]" +System.Math.Round( calcValue , 1) + "[-][/c]" );
			
			script_pop.SetAbilityText(abilTextIndex, true, txtValue);
			
			abilTextIndex++;
		}
		
		// 코스튬 능력
		if(pEquipItem.assetEquip._abilExCode1 > 0)
		{
			AssetAbilityData abil = AssetManager.Instance.AbilityList.FindCode(pEquipItem.assetEquip._abilExCode1);

			string txtEx = "[c][ddbbaa][" + Localization.Get("Change Costume") +"] "+ string.Format(Localization.Get(abil._name),abil._value) + "[-][/c]";
			script_pop.SetAbilityText(abilTextIndex, true, txtEx);
		}

		// 총합 표시
		script_knightInfo.SetTxtTotalAbility(pEquipItem);
		
		int sexType = pEquipItem.GetSexType();
		int jobType = pEquipItem.GetJobType();
		
		KnightPlayer knight = KnightManager.Instance.selectPlayer;
		
		string title_isAvailable = string.Empty;
		// A job restriction wins over a sex restriction in the text. With neither, the text stays
		// empty.
		if(jobType > 0)
		{
			title_isAvailable = "(" + string.Format(Localization.Get("errorMsg_011"), Localization.Get("knight_name_" + pEquipItem.assetEquip._jobType )) + ")";
		}
		else if(sexType != -1)
		{
			title_isAvailable = "(" + string.Format(Localization.Get("errorMsg_011"), Localization.Get("Sex"+sexType.ToString() )) + ")";
		}
		
		bool equipOk = true;
		
		// Below the cap, non-event items get the upgrade button. At the cap, non-event items get
		// compose below grade 5, or transcend at grade 5 when enabled. Event items get neither.
		if(pEquipItem.Data.upgrade < GetMaxEquipUpgrade(pEquipItem.GetGrade()) ){

			if(pEquipItem.assetEquip._eventType == 0){
				SetUpgradeBtn();
			}
		}else{
			if(pEquipItem.assetEquip._eventType == 0){		
				if(pEquipItem.GetGrade() < 5)
				{
					script_pop.SetComposeBtn(true, false, OpenComposeUI);
				}
				else if(pEquipItem.GetGrade() == 5 && enableTranscending)
				{
					script_pop.SetComposeBtn(true, true, OpenComposeUI);
				}
			}
		}
		
		// For unequipped items, dissolve is always offered, and equip is enabled only when the job
		// and sex fit. Extraction appears only when the item fits, is a look slot type and is
		// grade 5 or below.
		if(pEquipItem.IsEquiped() == false)
		{
			string sMhagicstone = "magicstone" + (select_equipType_slot+1).ToString();
			script_pop.SetDissolveBtn(true, sMhagicstone, Dissolve);
			
			if(knight.assetData._job != jobType && jobType > 0)
			{
				equipOk = false;
				script_pop.SetEquipBtn(true, false, EquipItem);
			}
			else if(knight.assetData._sex != sexType && sexType != -1)
			{
				equipOk = false;
				script_pop.SetEquipBtn(true, false, EquipItem);
			}
			else
			{
				script_pop.SetEquipBtn(true, true, EquipItem);

				if( IsCostumeEnableType(select_equipType) && pEquipItem.GetGrade() <= 5 )
				{
					script_pop.SetExtractionBtn(true, Extraction);
				}
			}
		}
		else
		{
			// For equipped items, only unequip is offered. The wearer's portrait is shown when it
			// is not the selected knight.
			script_pop.SetUnEquipBtn(true, UnEquipItem);
			
			int _knightCode = pEquipItem.Data.knightCode;
			KnightPlayer cha = KnightManager.Instance.Find(_knightCode);
			
			if(cha != KnightManager.Instance.selectPlayer)
				script_pop.SetPortrait(cha);
		}

		int tutorialIndex = GameManager.Instance.GetTutorialIndex();
		switch((eTutorial)tutorialIndex){
		case eTutorial.equip:
			if(! pEquipItem.IsEquiped() &&
			   select_equipType ==(int)eItemSlotType.Pet){

				script_UI_House.Mark_Tutorial(true, script_pop.GetEquipBtn(), Vector3.zero);
			}
			break;
		case eTutorial.forge:
			if(select_equipType ==(int)eItemSlotType.Costume)
				script_UI_House.Mark_Tutorial(true, script_pop.GetUpgradeBtn(), Vector3.zero);
			break;
		}

		script_pop.SetTitle(true, txtName);

		// 세트템 판별
		AssetEquipData other = null;

		// A set partner is sought only for Costume and Weapon items. Its line is green when that
		// partner is owned and grey otherwise.
		if(pEquipItem.assetEquip._type == (int)eItemSlotType.Costume || 
		pEquipItem.assetEquip._type == (int)eItemSlotType.Weapon)
		{
			other = FindAnotherSet(pEquipItem.assetEquip);
		}
		
		if(other != null)
		{
			string txtColor = "aaaaaa";
			string txtDesc = string.Empty;
			
			if( InvenManager.Instance.ExistItemIndex(other._type, other._index) )
				txtColor = "00ff00";
				
			txtDesc = "[c][" + txtColor +"]*"+Localization.Get("setAbility") + " : " +Localization.Get("equipName_"+ other._resName )+ "[-][/c]";
			
			if( !string.IsNullOrEmpty(txtDesc) ){
				script_pop.SetError(true, Vector3.up * -198.0f, txtDesc);
			}
		}
		
		// The availability line is blue when the item can be equipped and red otherwise. It is
		// written even when the title is empty.
		if(equipOk){
			script_pop.SetInfo(true, "\n[c][0000ff]"+title_isAvailable+"[-][/c]", new Vector3(0, 94,0));
		}else{
			script_pop.SetInfo(true, "\n[c][ff0000]"+title_isAvailable+"[-][/c]", new Vector3(0, 94,0));
		}

		// The camera shifts aside for the popup, and ClosePopupUI moves it back to 0.
		script_UI_House.MoveCam_chaInfo(-3.2f);
		script_knightInfo.pop_char_status.Find("arrows").gameObject.SetActive(false);
		
		script_knightInfo.ShowLookCostume(false);
	}

	/// <summary>
	/// Linear scan over all equipment assets for the first one with the same _index but a different
	/// _type. Returns null if none matches.
	/// </summary>
	AssetEquipData FindAnotherSet(AssetEquipData _equipAsset)
	{
		int cnt = AssetManager.Instance.EquipList.GetCount();
		for(int i=0; i<cnt; i++){
			
			if(_equipAsset._index == AssetManager.Instance.EquipList[i]._index
			&& _equipAsset._type != AssetManager.Instance.EquipList[i]._type)
			{
				return AssetManager.Instance.EquipList[i];
			}
		}
		
		return null;
	}

	void OpenPolishingUI()
	{
		script_UI_House.UIOn_Polishing();
	}
	
	/// <summary>
	/// The cost text turns red when the stones of this slot position fall short. The button stays
	/// active either way, and UpgradeConfirfm rechecks.
	/// </summary>
	void SetUpgradeBtn(){

		int curMagicStone = GuildItemManager.Instance.GetMagicStoneCount(select_equipType_slot);
		int cost = BALANCE.CostUpgradeEquip(pEquipItem.GetGrade(),pEquipItem.Data.upgrade);
		
		if(cost > curMagicStone)
		{
			script_pop.SetUpgradeBtn(true, Upgrade, cost.ToString(), Color.red, "magicstone" + (select_equipType_slot+1).ToString());
		}
		else
		{
			script_pop.SetUpgradeBtn(true, Upgrade, cost.ToString(), Color.white, "magicstone" + (select_equipType_slot+1).ToString());
		}
	}
	
	/// <summary>
	/// Clears the selection ring, restores tutorial marks, moves the camera back and shows the
	/// knight panel arrows.
	/// </summary>
	public void ClosePopupUI(){
		
		GameManager.Instance.SelectMark_RoundBox(null);

		int tutorialIndex = GameManager.Instance.GetTutorialIndex();

		if(tutorialIndex == (int)eTutorial.dress){

			if(select_equipType == (int)eItemSlotType.Pet){
				script_UI_House.Mark_Tutorial(true, ltEquipItemObj[0], Vector3.zero);
			}
			else{
				script_UI_House.Mark_Tutorial(true, script_knightInfo.set_costume.GetChild(2), Vector3.zero);
			}
		}

		switch((eTutorial)tutorialIndex){
		case eTutorial.equip:
			if(select_equipType ==(int)eItemSlotType.Pet){
				
				script_UI_House.Mark_Tutorial(true, ltEquipItemObj[0], Vector3.zero);
			} else{
				script_UI_House.Mark_Tutorial(true, script_knightInfo.set_costume.GetChild(2), Vector3.zero);
			}
			break;
		case eTutorial.forge:

			if(select_equipType == (int)eItemSlotType.Costume){
				script_UI_House.Mark_Tutorial(true, ltEquipItemObj[0], Vector3.zero);
			}else{
				script_UI_House.Mark_Tutorial(true, script_knightInfo.set_costume.GetChild(0), Vector3.zero);
			}
			break;
		}
	
		script_UI_House.MoveCam_chaInfo(0);
		script_knightInfo.pop_char_status.Find("arrows").gameObject.SetActive(true);
		script_knightInfo.ShowLookCostume(true);
	}
	
	/// <summary>
	/// Jumps to the knight wearing the item, but only when that knight has a body loaded. It closes
	/// both the popup and this screen.
	/// </summary>
	public void SelectEquipKnight(){
		
		int _knightCode = pEquipItem.Data.knightCode;
		KnightPlayer cha = KnightManager.Instance.Find(_knightCode);
		
		if(cha.body != null)
		{
			DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
			DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.InvenEquip);
			
			script_knightInfo.SetTargetCha(cha);
		}
	}

	public void ResetSetTxtTotalAbility()
	{
		script_knightInfo.SetTxtTotalAbility(null);
	}
	
	/// <summary>
	/// Returns true when it moved to another page. The page count comes from the inventory, or from
	/// maxComposePage in compose mode.
	/// </summary>
	bool NextPage(int _dir){
		
		int pageIndex = 0;

		int maxPage = 0;

		if(composeMode == 0)
			maxPage = InvenManager.Instance.GetMaxItemPage(select_equipType);
		else
			maxPage = maxComposePage;

		// Tab indices run 0 to 7, so a count of 8 is lowered to 7.
		if(maxPage == 8) maxPage = 7;

		if(composeMode == 0)
			pageIndex = select_page_index + _dir;
		else
			pageIndex = select_page_index_compose + _dir;

		// The index may reach maxPage inclusive. For example, 3 unlocked pages (0 to 2) let a drag
		// reach page 3, which SetSelectPageIndex shows as the purchase panel. Out of range, the
		// page stays as it was.
		if(pageIndex < 0 || pageIndex > maxPage){
			pageIndex = Mathf.Clamp(pageIndex,0, maxPage);
			return false;
		}else{
			SetSelectPageIndex(pageIndex);

			if(composeMode == 0)
				ShowItem();
			else
				ShowItem_Compose();
			
			return true;
		}
	}

	/// <summary>
	/// Finds which tab was pressed by reference and opens that page in the current mode.
	/// </summary>
	void BtnClick_SelectItemPage(){

		Transform obj = UIButton.current.transform;

		for(int i=0; i<ltEquipPageObj.Count; i++){

			if(obj == ltEquipPageObj[i]){

				SetSelectPageIndex(i);

				if(composeMode == 0)
					ShowItem();
				else
					ShowItem_Compose();
				break;
			}
		}
	}

	/// <summary>
	/// Re-reads the slot type from the knight panel first. It refuses -1 or any page outside 0 to 7
	/// without changing anything.
	/// </summary>
	bool SetSelectPageIndex(int _pageIndex){

		select_equipType = script_knightInfo.GetSelectEquipSlotType();
		
		if(select_equipType == -1)
			return false;

		if(_pageIndex < 0 || _pageIndex >= 8) {
			return false;
		}

		SetTabColor(_pageIndex);

		if(composeMode == 0)
			select_page_index = _pageIndex;
		else
			select_page_index_compose = _pageIndex;

		int curPageCount = InvenManager.Instance.GetMaxItemPage(select_equipType);
		
		Transform other = this.transform.Find("set_unlock");

		// A page at or beyond the unlocked count shows the purchase panel and hides the grid.
		if(_pageIndex + 1 > curPageCount){

			other.gameObject.SetActive(true);

			other.Find("set_cost").GetComponent<UILabel>().text = 40.ToString();
			Transform costNormal = other.Find("set_cost");
			Transform costEvent  = other.Find("set_cost_event");

			if(equipSlotExtendCost != 40)
			{
				costNormal.gameObject.SetActive(false);
				costEvent.gameObject.SetActive(true);
				costEvent.Find("num_cost2").GetComponent<UILabel>().text = equipSlotExtendCost.ToString();
				costEvent.Find("num_cost").GetComponent<UILabel>().text = 40.ToString();
				
				// Discount shown as 100 minus the price share. For example, a cost of 30 gives
				// 30*100/40 = 75 and shows "-25%".
				float persent = ( ((float)equipSlotExtendCost) * 100.0f ) / 40.0f;
				costEvent.Find("icon_event/num").GetComponent<UILabel>().text = "-" + (100 - (int)persent).ToString("N0") + "%";
			
			}else{
				
				costNormal.gameObject.SetActive(true);
				costEvent.gameObject.SetActive(false);

				costNormal.GetComponent<UILabel>().text = 40.ToString();
			}

			this.transform.Find("pop_event").gameObject.SetActive(false);
			items.gameObject.SetActive(false);

		}else{
			// On an unlocked page, the event badge shows only while the price differs from 40.
			Transform eventInfo = this.transform.Find("pop_event");
			if(equipSlotExtendCost != 40)
			{
				eventInfo.gameObject.SetActive(true);
				
				float persent = ( ((float)equipSlotExtendCost) * 100.0f ) / 40.0f;
				eventInfo.GetChild(0).GetComponent<UILabel>().text = "-" + (100 - (int)persent).ToString("N0") + "%";

			}else{
				
				eventInfo.gameObject.SetActive(false);
			}

			other.gameObject.SetActive(false);
			items.gameObject.SetActive(true);
		}
		
		return true;
	}

	/// <summary>
	/// Checks for and charges a flat 40 cash. paramStr carries the slot type and resultStr1 the
	/// current page.
	/// </summary>
	public void BuyEquipSlotConfirm(){

		if(GuildManager.Instance.GetCash() < 40){
			//보유캐쉬가 부족합니다
			GameManager.Instance.ShortCash();
			return;
		}

		RewardManager.Instance.SetCallbackAction(BuyEquipSlotConfirm_CB);

		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_UPDATE_GUILD;
		package.isSave = true;
		package.showUI = true;
		
		package.paramStr = select_equipType.ToString();
		package.resultStr1 = select_page_index.ToString();
		
		package.AddReward((int)eRewardType.CASH, 0, -40, 0);
		
		RewardManager.Instance.Create(package, BuyEquipSlotConfirm_CB);
	}

	/// <summary>
	/// Marks the page unlocked locally, redraws the tabs and reselects the same page so the grid
	/// replaces the purchase panel.
	/// </summary>
	void BuyEquipSlotConfirm_CB(){

		InvenManager.Instance.SetExtendInven(select_equipType);
		DrawItemPage(select_equipType);
		SetSelectPageIndex(select_page_index);
	}

	/// <summary>
	/// The chosen tab turns cyan and the rest get the default tint.
	/// </summary>
	void SetTabColor(int _page){

		for(int i=0; i<ltEquipPageObj.Count; i++){
			if(i == _page){
				ltEquipPageObj[i].Find("spr_bg").GetComponent<UISprite>().color = Color.cyan;
			}else{
				ltEquipPageObj[i].Find("spr_bg").GetComponent<UISprite>().color = new Color(1,0.7f,0.5f);
			}
		}
	}

	public void SetSelectItemId(System.Int64 _id){
		Debug.Log("select_equipitem_id   " + _id);
		select_equipitem_id = _id;
	}
	
	/// <summary>
	/// Handles a click by priority: multi-select first, then compose, then transcend, then plain
	/// selection. Every path except multi-select ends by marking the slot and calling OpenPopupUI.
	/// </summary>
	void OnButton_ItemClick(){
		
		Transform target = UIButton.current.transform;
		System.Int64 id  = target.GetComponent<ButtonHelper_Long>().index;
		
		if(id == 0){
			return;
		}
		
		// 대량 판매
		if(multiSelectMode){
			
			// Locked items can never be picked in bulk.
			HiEquipItemData _equipItem = InvenManager.Instance.FindItem(id);
			if(_equipItem.GetParam1() == 1){
				GameManager.Instance.SimpleError("Locked Items");
				return;
			}

			// A second click unpicks the item and restores its tint, based on whether the item
			// fits the knight.
			if( ltTempEquipID.Contains(id)){
				
				ltTempEquipID.Remove(id);
				
				bool isValid_equip = IsValidEquip(_equipItem);
				
				if(isValid_equip){
					target.GetChild(1).GetComponent<UISprite>().color = defaultColor;
				}else{
					target.GetChild(1).GetComponent<UISprite>().color = new Color(1,0.6f,0.5f);
				}
			}else{
				
				// Equipped items cannot be picked, so bulk sell and dissolve never touch a worn
				// item.
				if(!_equipItem.IsEquiped()){
					ltTempEquipID.Add(id);
					target.GetChild(1).GetComponent<UISprite>().color = Color.green;
				}else{
					GameManager.Instance.SimpleError("errorMsg_024");
				}
			}
			
			SetMultiSelectButton(true, ltTempEquipID.Count);
			return;
		}
		
		// 합성 슬롯 채우기
		if(composeMode == 1){
			
			HiEquipItemData _equipItem2 = InvenManager.Instance.FindItem(id);
			if(_equipItem2.GetParam1() == 1){
				GameManager.Instance.SimpleError("Locked Item");
				return;
			}
			
			// Each click replaces the single compose material. The grid lists only same-grade +9
			// items other than the base.
			pEquipItem_compose = _equipItem2;
			
			if( pEquipItem_compose != null){

				Transform to = pop_compose.Find("From").GetChild(1);

				to.GetChild(0).GetComponent<UISprite>().spriteName = pEquipItem_compose.assetEquip._resName;
				UISprite from_light = to.GetChild(0).GetChild(0).GetComponent<UISprite>();
				from_light.spriteName = pEquipItem_compose.assetEquip._resName +"_ol";
				from_light.color = GameManager.Instance.SetGradeColorEquip( pEquipItem_compose.GetRarity() );
				
				Transform result = pop_compose.Find("To");
				
				int grade = pEquipItem.GetGrade() + 1;
				
				EquipOptionData option = new EquipOptionData();
				option.equipType = pEquipItem.GetEquipSlotType();
				option.minGrade = grade;
				option.maxGrade = grade;
				
				int srcCode = 0;
				
				// Same job on both items gives one "100%" preview, showing a concrete item only
				// when that job is non-zero. If the base has a job and the material differs, two
				// previews show 20% and 80%, the left one an item of the base job. Otherwise a
				// single random preview is shown.
				if(pEquipItem.GetJobType() == pEquipItem_compose.GetJobType()){

					result.GetChild(1).gameObject.SetActive(false);
					result.GetChild(0).localPosition = Vector3.zero;
					result.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "100%";

					if(pEquipItem.GetJobType() != 0){
						option.jobType = pEquipItem.GetJobType();
						srcCode = RewardManager.Instance.GetRandomEquipCode(option);
					}
					
				}
				else if(pEquipItem.GetJobType() != 0){
					
					result.GetChild(1).gameObject.SetActive(true);
					result.GetChild(0).localPosition = Vector3.right * -60;
					result.GetChild(1).localPosition = Vector3.right * 60;
					
					option.jobType = pEquipItem.GetJobType();
					srcCode = RewardManager.Instance.GetRandomEquipCode(option);
					
					result.GetChild(0).GetChild(1).GetComponent<UILabel>().text = 20 + "%";
					result.GetChild(1).GetChild(1).GetComponent<UILabel>().text = 80 + "%";
				}else{
					result.GetChild(1).gameObject.SetActive(false);
					result.GetChild(0).localPosition = Vector3.zero;
					result.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "100%";
				}
				
				// A code of 0 means no concrete preview was drawn, so the "random" sprite is
				// shown.
				if(srcCode != 0){
					string resName = AssetManager.Instance.EquipList.FindCode(srcCode)._resName;
					result.GetChild(0).GetComponent<UISprite>().spriteName = resName;
				}else{
					result.GetChild(0).GetComponent<UISprite>().spriteName = "random";
				}
			}
			
		}
		// 초월 슬롯 채우기
		else if(composeMode == 2){
			
			HiEquipItemData _equipItem2 = InvenManager.Instance.FindItem(id);
			if(_equipItem2.GetParam1() == 1){
				GameManager.Instance.SimpleError("Locked Item");
				return;
			}

			// Transcend fills the left slot first, then the right. Clicking the item already in
			// the other slot is undone by the reference check. With both slots full, clicks are
			// ignored until a slot is emptied.
			if(pEquipItem_compose == null){
				pEquipItem_compose = _equipItem2;
				if(pEquipItem_compose == pEquipItem_compose2){
					pEquipItem_compose = null;
					return;
				}
			}else if(pEquipItem_compose2 == null){
				pEquipItem_compose2 = _equipItem2;
				if(pEquipItem_compose == pEquipItem_compose2){
					pEquipItem_compose2 = null;
					return;
				}
			}else{
				return;
			}
			
			if( pEquipItem_compose != null){
				
				
				Transform slot1 = pop_transcend.Find("From").GetChild(1);
				slot1.gameObject.SetActive(true);

				UISprite slot1_bg = slot1.GetChild(0).GetComponent<UISprite>();
				UISprite slot1_light = slot1.GetChild(0).GetChild(0).GetComponent<UISprite>();				
				UISprite slot1_grade = slot1.Find("spr_star").GetComponent<UISprite>();


				string starLibName1 = "star_circle_" + pEquipItem_compose.GetGrade();
				string resName1 = pEquipItem_compose.GetSpriteName();

				slot1_bg.spriteName = resName1;
				slot1_light.spriteName = resName1 +"_ol";
				slot1_light.color = GameManager.Instance.SetGradeColorEquip( pEquipItem_compose.GetRarity() );
				slot1_grade.spriteName = starLibName1;

			}

			if( pEquipItem_compose2 != null){
				
				Transform slot2 = pop_transcend.Find("From").GetChild(2);
				slot2.gameObject.SetActive(true);
				
				UISprite slot2_bg = slot2.GetChild(0).GetComponent<UISprite>();
				UISprite slot2_light = slot2.GetChild(0).GetChild(0).GetComponent<UISprite>();
				UISprite slot2_grade = slot2.Find("spr_star").GetComponent<UISprite>();

				string starLibName2 = "star_circle_" + pEquipItem_compose2.GetGrade();
				string resName2 = pEquipItem_compose2.GetSpriteName();

				slot2_bg.spriteName = resName2;
				slot2_light.spriteName = resName2 +"_ol";
				slot2_light.color = GameManager.Instance.SetGradeColorEquip( pEquipItem_compose2.GetRarity() );			
				slot2_grade.spriteName = starLibName2;
			}
			
		}else if(select_equipitem_id != id){
			
			select_equipitem_id = id;
		}
		
		GameManager.Instance.SelectMark_RoundBox(target.GetChild(1).GetComponent<UISprite>());
		OpenPopupUI();
	}

	/// <summary>
	/// An item fails when both sides set a sex and they differ, or both set a job above 0 and they
	/// differ. For example, knight sex 0 with item sex 1 fails, while item sex -1 passes.
	/// </summary>
	bool IsValidEquip(HiEquipItemData equipItem){
		
		bool isValid_equip = true;
		
		if(sort_sex_type != -1 && equipItem.GetSexType() != -1 && sort_sex_type != equipItem.GetSexType() ){
			isValid_equip = false;
		}
		
		if(sort_job_type > 0 && equipItem.GetJobType() > 0 && sort_job_type != equipItem.GetJobType() ){
			isValid_equip = false;
		}
		
		return isValid_equip;
	}
	
	/// <summary>
	/// A null list returns before anything changes, leaving the grid as it was. Every draw
	/// otherwise ends multi-select and drops picked IDs.
	/// </summary>
	void DrawItemSlot(int _equipSlotType){
		
		BetterList<HiEquipItemData> invenItem = InvenManager.Instance.GetItemList(_equipSlotType);
		if(invenItem == null){
			return;
		}
		
		multiSelectMode = false;
		ltTempEquipID.Clear();
		
		SetMultiSelectButton(multiSelectMode, 0);
		
		int drawCount = 0;
		// A page is 16 items. For example, page 2 starts at list index 32 and fills at most 16
		// slots.
		int start = select_page_index * 16;
		bool selectOn = false;
		
		for(int i=start; i<invenItem.size; i++){
			
			if(drawCount >= ltEquipItemObj.Count){
				break;
			}
			
			HiEquipItemData _equipItem = invenItem[i];
			
			bool isValid_equip = IsValidEquip(_equipItem);

			Transform slot = ltEquipItemObj[drawCount];
			slot.GetComponent<ButtonHelper_Long>().index = _equipItem.GetID();
			
			UISprite bg_img = slot.GetChild(0).GetComponent<UISprite>();

			UISprite img = slot.GetChild(0).GetChild(0).GetComponent<UISprite>();
			UISprite bg = slot.GetChild(1).GetComponent<UISprite>();

			UISprite grade = slot.GetChild(2).GetComponent<UISprite>();
			UILabel num = slot.GetChild(3).GetComponent<UILabel>();

			string resName = _equipItem.GetSpriteName();

			bg_img.spriteName = resName;
			img.spriteName = resName + "_ol";
			img.color = GameManager.Instance.SetGradeColorEquip(_equipItem.GetRarity());

			grade.spriteName = "star_circle_"+_equipItem.GetGrade().ToString();
			
			// The selection ring follows the selected item only when it is on this page; otherwise
			// the ring is cleared after the loop.
			if(select_equipitem_id == _equipItem.GetID()){
				
				GameManager.Instance.SelectMark_RoundBox(bg);
				selectOn = true;
			}
			
			int upgrade = _equipItem.GetUpgrade();
			if(upgrade > 0){
				num.gameObject.SetActive(true);
				num.text = "+" + upgrade.ToString();
			}else{
				num.gameObject.SetActive(false);
			}
			
			if(isValid_equip){
				bg.color = defaultColor;
			}else{
				bg.color = new Color(1,0.3f,0.3f);
			}
			
			if( _equipItem.IsEquiped() ){
				slot.GetChild(4).gameObject.SetActive(true);
			}else{
				slot.GetChild(4).gameObject.SetActive(false);
			}
			
			bool newMark = _equipItem.Data.newMark;
			slot.GetChild(5).gameObject.SetActive(newMark);
			
			drawCount++;
		}

		// Slots past the last item are blanked and given index 0, so clicks on them are ignored.
		if(drawCount < ltEquipItemObj.Count){

			for(int j=drawCount; j<ltEquipItemObj.Count; j++){

				Transform slot = ltEquipItemObj[j];
				slot.GetComponent<ButtonHelper_Long>().index = 0;
				
				UISprite bg_img = slot.GetChild(0).GetComponent<UISprite>();
				UISprite img = slot.GetChild(0).GetChild(0).GetComponent<UISprite>();
				UISprite bg = slot.GetChild(1).GetComponent<UISprite>();
				UISprite grade = slot.GetChild(2).GetComponent<UISprite>();
				
				UILabel num = slot.GetChild(3).GetComponent<UILabel>();

				img.color = Color.clear;
				
				slot.GetChild(4).gameObject.SetActive(false);
				slot.GetChild(5).gameObject.SetActive(false);
				num.gameObject.SetActive(false);
				
				bg_img.spriteName = string.Empty;
				bg.color = defaultColor;
				grade.spriteName = string.Empty;
			}
		}
		
		if(selectOn == false){
			GameManager.Instance.SelectMark_RoundBox(null);
		}
		
		int tutorialIndex = GameManager.Instance.GetTutorialIndex();
		switch((eTutorial)tutorialIndex){
		case eTutorial.equip:
			if(select_equipType ==(int)eItemSlotType.Pet){
				
				script_UI_House.Mark_Tutorial(true, ltEquipItemObj[0], Vector3.zero);
			} else{
				script_UI_House.Mark_Tutorial(true, script_knightInfo.set_costume.GetChild(2), Vector3.zero);
			}
			break;
		// In the forge tutorial, an empty Costume list completes the step, since there is nothing
		// to upgrade.
		case eTutorial.forge:
			if(select_equipType == (int)eItemSlotType.Costume){
				if(invenItem.size > 0)
					script_UI_House.Mark_Tutorial(true, ltEquipItemObj[0], Vector3.zero);
				else
					GameManager.Instance.CompleteTutorialIndex();
			}else{
				script_UI_House.Mark_Tutorial(true, script_knightInfo.set_costume.GetChild(0), Vector3.zero);
			}
			break;
		}
	}

	public void ShowItem(){

		DrawItemSlot(select_equipType);
	}
	
	/// <summary>
	/// Scans the whole list for same-grade items, other than the base, at +9 or higher. The first
	/// 16 per compose page of these are skipped before drawing.
	/// </summary>
	private void ShowItem_Compose(){
		
		BetterList<HiEquipItemData> invenItem = InvenManager.Instance.GetItemList(select_equipType);
		if(invenItem == null){
			return;
		}
		
		int drawCount = 0;
		int start = select_page_index_compose * 16;
		int scanedCount = 0;

		for(int i=0; i<invenItem.size; i++){
			
			if(drawCount >= ltEquipItemObj.Count){
				break;
			}
			
			HiEquipItemData _equipItem = invenItem[i];

			// pEquipItem must be set, which compose and transcend guarantee before calling this.
			if(_equipItem.GetGrade() != pEquipItem.GetGrade()) continue;
			if(select_equipitem_id == _equipItem.GetID()) continue;
			
			Transform slot = ltEquipItemObj[drawCount];

			int upgrade = _equipItem.Data.upgrade;

			if(upgrade >= 9){
				UILabel txt_upgrade = slot.GetChild(3).GetComponent<UILabel>();
				txt_upgrade.gameObject.SetActive(true);
				txt_upgrade.text = "+" + upgrade.ToString();
			}else{
				continue;
			}

			scanedCount++;
			// For example, compose page 1 has start 16, so qualifiers 1 to 16 are skipped and the
			// 17th is drawn first.
			if(scanedCount <= start) continue;

			bool isValid_equip = IsValidEquip(_equipItem);

			slot.GetComponent<ButtonHelper_Long>().index = _equipItem.GetID();
			
			UISprite bg_img = slot.GetChild(0).GetComponent<UISprite>();
			UISprite img = slot.GetChild(0).GetChild(0).GetComponent<UISprite>();
			UISprite bg = slot.GetChild(1).GetComponent<UISprite>();
			UISprite grade = slot.GetChild(2).GetComponent<UISprite>();
		

			string resName = _equipItem.GetSpriteName();

			bg_img.spriteName = resName;
			img.spriteName = resName + "_ol";
			img.color = GameManager.Instance.SetGradeColorEquip( _equipItem.GetRarity() );

			grade.spriteName = "star_circle_"+_equipItem.GetGrade().ToString();
			
			if(isValid_equip){
				bg.color = defaultColor;
			}else{
				bg.color = new Color(1,0.4f,0.4f);
			}
			
			if( _equipItem.IsEquiped() ){
				slot.GetChild(4).gameObject.SetActive(true);
			}else{
				slot.GetChild(4).gameObject.SetActive(false);
			}
			
			bool newMark = _equipItem.Data.newMark;
			slot.GetChild(5).gameObject.SetActive(newMark);
			
			drawCount++;
		}
		
		if(drawCount < ltEquipItemObj.Count){
			
			for(int j=drawCount; j<ltEquipItemObj.Count; j++){
				
				Transform slot = ltEquipItemObj[j];
				slot.GetComponent<ButtonHelper_Long>().index = 0;
				
				UISprite bg_img = slot.GetChild(0).GetComponent<UISprite>();
				UISprite img = slot.GetChild(0).GetChild(0).GetComponent<UISprite>();
				UISprite bg = slot.GetChild(1).GetComponent<UISprite>();
				UISprite grade = slot.GetChild(2).GetComponent<UISprite>();
				
				UILabel num = slot.GetChild(3).GetComponent<UILabel>();
				
				slot.GetChild(4).gameObject.SetActive(false);
				slot.GetChild(5).gameObject.SetActive(false);
				num.gameObject.SetActive(false);
				
				bg_img.spriteName = string.Empty;
				img.spriteName = string.Empty;
				bg.color = defaultColor;
				grade.spriteName = string.Empty;
			}
		}
		
		// scanedCount holds the qualifiers seen before 16 were drawn or the list ended, and it
		// sets the compose tab locks.
		DrawItemPageCompose( scanedCount );
	}

	/// <summary>
	/// Equips the item on the selected knight in the item's own slot type. On success it refreshes
	/// the popup, the knight panel and the grid.
	/// </summary>
	public void EquipItem(){
		
		if(pEquipItem == null){
			return;
		}
		
		KnightPlayer _cha = KnightManager.Instance.selectPlayer;
		if(_cha == null){
			return;
		}
		
		bool _setOk = InvenManager.Instance.SetKnightEquip((int)_cha.code, pEquipItem.GetEquipSlotType(), pEquipItem.GetID());
		if(_setOk){
			OpenPopupUI(); 
			script_knightInfo.DrawUI();
			script_knightInfo.ChangeSort();	
			ShowItem();
		}

		if(GameManager.Instance.GetTutorialIndex() == (int)eTutorial.dress && select_equipType==(int)eItemSlotType.Pet)
			GameManager.Instance.CompleteTutorialIndex();
	}
	
	/// <summary>
	/// Refused for unequipped items, for a knight code of 0, or for a knight in a raid.
	/// </summary>
	public void UnEquipItem(){
		
		if(pEquipItem == null){
			return;
		}
		
		if(!pEquipItem.IsEquiped()){
			return;
		}
		
		int _knightIndex = pEquipItem.Data.knightCode;
		if(_knightIndex == 0){
			return;
		}
		
		if(KnightManager.Instance.Find(_knightIndex).GetEnterRaid()){
			
			GameManager.Instance.SimpleError("errorMsg_031");
			return;
		}
		
		int _equipSlot = pEquipItem.GetEquipSlotType();
		bool _setOk = InvenManager.Instance.KnightEqiupCancel(_knightIndex, _equipSlot);
		if(_setOk){
			OpenPopupUI(); 
			script_knightInfo.DrawUI();
			script_knightInfo.ChangeSort();
			ShowItem();
		}
	}
	
	/// <summary>
	/// Shows the asset's _sellGold with the coin icon in the yes/no popup.
	/// </summary>
	public void SellItem(){
		
		ActionParam param = new ActionParam();

		param["int"] = (object)pEquipItem.assetEquip._sellGold;
		param["string"] = "icon_coin";

		GameManager.Instance.CommonPopup(
			GameManager.eCommonPopupType.YESNO,
			Localization.Get("confirm_sell"),
			SellItemConfirm,
			PopupCancel,
			param
		);
	}

	/// <summary>
	/// Needs guild level 7. The request removes the item and adds GetSellGold gold.
	/// </summary>
	public void SellItemConfirm(){
		
		if(GuildManager.Instance.GetLevel() < 7){
			
			string txt_result = string.Format( Localization.Get("errorMsg_021"), 7 );
			GameManager.Instance.SimpleError_Direct(txt_result); //Lv 7가 필요합니다.
			return;
		}
		
		int sellGold = pEquipItem.GetSellGold();
		
		RewardManager.Instance.SetCallbackAction(Sell_CB);
		
		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_SELL_EQUIP;
		package.isSave = true;
		package.showUI = true;
		package.paramStr = pEquipItem.GetID().ToString();
		
		package.AddReward((int)eRewardType.EQUIP, pEquipItem.GetID(), -1, 0, string.Empty);
		package.AddReward((int)eRewardType.GOLD, 0, sellGold, 0);
		
		RewardManager.Instance.Create(package, Sell_CB);
	}
	
	/// <summary>
	/// Closes the popup and redraws the grid without the sold item.
	/// </summary>
	void Sell_CB(){
		
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
		ShowItem();
	}
	
	/// <summary>
	/// Toggles bulk mode. Turning it on clears the ring and closes the popup; turning it off
	/// redraws the grid. Either way the picked IDs are dropped.
	/// </summary>
	public void MultiSelectModeOn(){

		if(! multiSelectMode){
			multiSelectMode = true;
			GameManager.Instance.SelectMark_RoundBox(null);
			DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
		}else{
			multiSelectMode = false;
			ShowItem();
		}
		
		ltTempEquipID.Clear();
		SetMultiSelectButton(multiSelectMode, 0);
	
	}
	
	/// <summary>
	/// The look panel is hidden while bulk mode is on, and the bulk action button needs at least
	/// one pick.
	/// </summary>
	void SetMultiSelectButton(bool _on, int _selectCount)
	{
		script_knightInfo.set_costume.gameObject.SetActive(!_on);

		script_knightInfo.ShowLookCostume(!_on);

		if(_on){
			bt_funtion_all.GetChild(0).Find("txt_start").GetComponent<UILabel>().text = Localization.Get("cancel");
			bt_funtion_all.GetChild(0).Find("bg_button").GetComponent<UISprite>().color = Color.green;
			script_knightInfo.set_costume.parent.Find("guide_multiSelect").gameObject.SetActive(true);
		}else{
			bt_funtion_all.GetChild(0).Find("txt_start").GetComponent<UILabel>().text = Localization.Get("multiSelect");
			bt_funtion_all.GetChild(0).Find("bg_button").GetComponent<UISprite>().color = new Color(0.66f, 0.27f, 0.2f, 1.0f);
			script_knightInfo.set_costume.parent.Find("guide_multiSelect").gameObject.SetActive(false);
		}
		
		if(_selectCount > 0){
			bt_funtion_all.GetChild(1).gameObject.SetActive(true);
		}else{
			bt_funtion_all.GetChild(1).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Needs guild level 7. Gold entries are added only when IsNetworkPlay is false; otherwise the
	/// packet lists only the removals.
	/// </summary>
	public void SellAllConfirm(){
		
		if(GuildManager.Instance.GetLevel() < 7){
			
			string txt_result = string.Format( Localization.Get("errorMsg_021"), 7 );
			GameManager.Instance.SimpleError_Direct(txt_result); //Lv 7가 필요합니다.
			return;
		}
		
		RewardManager.Instance.SetCallbackAction(SellAll_CB);
		
		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_SELL_ALL_EQUIP;
		package.isSave = true;
		package.showUI = true;
		
		for(int i=0; i<ltTempEquipID.Count; i++){
			
			HiEquipItemData _equipItem = InvenManager.Instance.FindItem(ltTempEquipID[i]);
			
			package.AddReward((int)eRewardType.EQUIP, _equipItem.GetID(), -1, 0, string.Empty);
			
			if(! PrinoNia.NetManager.Instance.IsNetworkPlay())
				package.AddReward((int)eRewardType.GOLD, 0, _equipItem.GetSellGold(), 0);
		}
		
		RewardManager.Instance.Create(package, SellAll_CB);
	}
	
	/// <summary>
	/// Bulk mode is on whenever this runs, so toggling switches it off and redraws the grid.
	/// </summary>
	void SellAll_CB(){
		
		MultiSelectModeOn();
	}
	
	/// <summary>
	/// One warning covers the whole batch. The first qualifying item (grade 4 or above, or
	/// upgraded) opens it and stops the scan.
	/// </summary>
	public void DissolveAll(){
		
		for(int i=0; i<ltTempEquipID.Count; i++){
			
			HiEquipItemData _equipItem = InvenManager.Instance.FindItem(ltTempEquipID[i]);
			
			if(_equipItem.GetGrade() >= 4 || _equipItem.GetUpgrade() > 0){
				
				GameManager.Instance.CommonPopup(
					GameManager.eCommonPopupType.YESNO,
					Localization.Get("notice Dissolve"),
					DissolveAllReady,
					PopupCancel
				);
				return;
			}
		}

		DissolveAllReady();
	}

	/// <summary>
	/// Sums each item's stone return for the confirmation. For example, returns of 2, 2 and 5 show
	/// 9.
	/// </summary>
	public void DissolveAllReady(){

		int dissolveAmount = 0;
		
		for(int i=0; i<ltTempEquipID.Count; i++){
			
			HiEquipItemData _equipItem2 = InvenManager.Instance.FindItem(ltTempEquipID[i]);
			dissolveAmount += _equipItem2.GetDissolveMagicStone();
		}

		ActionParam param = new ActionParam();

		param["int"] = dissolveAmount;
		param["string"] = "magicstone" + (select_equipType_slot+1).ToString();

		GameManager.Instance.CommonPopup(
			GameManager.eCommonPopupType.YESNO,
			Localization.Get("confirm_dissolve"),
			DissolveAllConfirm,
			PopupCancel,
			param
		);
	}

	/// <summary>
	/// Needs guild level 7. Stone entries are added per item only when IsNetworkPlay is false.
	/// </summary>
	public void DissolveAllConfirm(){

		if(GuildManager.Instance.GetLevel() < 7){
			
			string txt_result = string.Format( Localization.Get("errorMsg_021"), 7 );
			GameManager.Instance.SimpleError_Direct(txt_result); //Lv 7가 필요합니다.
			return;
		}
		
		int itemCode = GuildItemManager.Instance.GetMagicStoneItemCode(select_equipType_slot);
		
		RewardManager.Instance.SetCallbackAction(DissolveAll_CB);
		
		CUserRewardPacket package = new CUserRewardPacket();
		package.reqType = (int)ePacketType.REQ_DISSOLVE_ALL_EQUIP;
		package.showUI = true;
		package.isSave = true;
		
		for(int i=0; i<ltTempEquipID.Count; i++){
			
			HiEquipItemData _equipItem = InvenManager.Instance.FindItem(ltTempEquipID[i]);
			package.AddReward((int)eRewardType.EQUIP, _equipItem.GetID(), -1, 0, string.Empty);
			
			// 클라이언트 싱글모드 테스트시에만 적용
			if(! PrinoNia.NetManager.Instance.IsNetworkPlay())
				package.AddReward((int)eRewardType.GUILD_ITEM, itemCode, _equipItem.GetDissolveMagicStone(), 0);
		}
		
		RewardManager.Instance.Create(package, DissolveAll_CB);	
	}
	
	/// <summary>
	/// Leaves bulk mode and animates the stone count to its new total.
	/// </summary>
	void DissolveAll_CB(){
		
		MultiSelectModeOn();
		RefreshMagicStoneUI(true);
	}

	//취소 시 튜토 미션 다시 보이게 하기
	void PopupCancel()
	{
		// Restores the upgrade-button mark only in the forge tutorial on the Costume type.
		int tutorialIndex = GameManager.Instance.GetTutorialIndex();

		 if(tutorialIndex == (int)eTutorial.forge && select_equipType == (int)eItemSlotType.Costume)
			script_UI_House.Mark_Tutorial(true, script_pop.GetUpgradeBtn(), Vector3.zero);
	}

	public HiEquipItemData GetSelectEquipData(){
		
		return pEquipItem;
	}

	/// <summary>
	/// Drag state shared across Update calls. changePage 0 follows the finger, 1 slides the grid
	/// out, and 2 eases it back to 0.
	/// </summary>
	float dragPosX = 0;
	float startPosX = 0;
	bool keyDown = false;
	short changePage = 0;
	int dragDir = 1;
	bool dragOn = false;
	/// <summary>
	/// Swipe paging for the grid, which follows the finger and then slides out.
	/// </summary>
	void Update()
	{
		if(Input.anyKey)
		{
			if(!keyDown)
			{
				// A press that begins while a popup is open is ignored.
				if(GameManager.Instance.IsPopupOn()){
					return;
				}
				
				// Only presses in the bottom quarter of the screen drag, since mouse y counts up
				// from the bottom.
				if(Input.mousePosition.y < Screen.height*0.25f)
					dragOn = true;
				else
					dragOn = false;

				keyDown = true;
				changePage = 0;

				startPosX =	Input.mousePosition.x;
				dragPosX = 0;
			}
			else if(dragOn)
			{
				dragPosX = Input.mousePosition.x - startPosX;
			}
		}
		else if(keyDown)
		{
			keyDown = false;
			// Releasing before the slide threshold switches to settling, so the grid eases back to
			// center.
			if(changePage == 0){
				changePage = 2;
			}
		}

		if(changePage == 0)
		{
			// More than 40 units starts a slide. Dragging left gives direction 1 (next page), and
			// dragging right gives -1.
			if(Mathf.Abs(dragPosX) > 40)
			{
				dragDir = dragPosX < 0 ? 1 : -1;
				changePage = 1;
			}
			else if(Mathf.Abs(dragPosX) > 0)
				items.localPosition = Vector3.right * dragPosX;
		}
		else if(changePage == 1)
		{
			// Past 400 units the page changes. On success the grid jumps to 800 on the far side so
			// it can slide in; at the first or last page it just eases back.
			if(Mathf.Abs(items.localPosition.x) > 400)
			{
				if( NextPage(dragDir) ){
					items.localPosition = Vector3.right * (float)dragDir * 800f;
				}
				changePage = 2;
			}else
				items.localPosition -= ( Vector3.right * Time.deltaTime * (float)dragDir * 3000f );
		}else{
			// Each frame closes a deltaTime*20 share of the gap, about a third per frame at 60
			// frames per second.
			items.localPosition = Vector3.Lerp(items.localPosition, Vector3.zero, Time.deltaTime * 20f);
		}
	}

	public void Lock()
	{
		// Sends one request code when param1 is 1, the value the other handlers treat as locked,
		// and another code otherwise, with the item ID.
		if(pEquipItem.GetParam1() == 1)
		{
			NetEquipItem.Send_UpdateEquipItem(2, pEquipItem.GetID(),0, 0, string.Empty);
		}
		else
		{
			NetEquipItem.Send_UpdateEquipItem(1, pEquipItem.GetID(),0, 0, string.Empty);
		}
	}
	
}
