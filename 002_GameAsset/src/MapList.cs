/*
 * Drives the map screen, which has three equipped-order buttons and a vertical list of 25
 * inventory buttons. It registers itself with the MapManager found by tag, and sends equip,
 * upgrade and detail requests to it. equipMode is a toggle: the first inventory click selects an
 * item and arms it, and a following order-slot click moves that item into the slot through
 * MapManager.EquipMap. The scroll panel is revealed by widening its clip rect each frame in
 * Update.
 */
using UnityEngine;

public class MapList : MonoBehaviour {
	public	GameObject	scrollViewVertical , bt_item , bt_smallItem;
	public	UIPanel		scrollViewScroll;
	public	Transform	pop_detail;
	public	GameObject	select_arrow;
	public	TweenWidth	tween_scroll;
	
	/// <summary>
	/// Only the first three entries are filled, in Awake.
	/// </summary>
	private	Transform[]	c_item = new Transform[90];
	private	Transform[]	c_item_small = new Transform[25];
		
	MapManager	script_mapData;
	private	bool	is_open_ui;
	
	private bool	equipMode;
	
	private bool	isEquip;
	private short	selectSlot;
	private int		selectItem;
	
	private float 	clipingX = -300;
	void 	Awake () {
		// Registering here lets MapManager call ShowMapItem and ShowMapOrder back on this
		// component.
		script_mapData = GameObject.FindWithTag("data_map").GetComponent<MapManager>();
		script_mapData.SetUI(transform);
		for (int i=0; i<3; i++) {
			GameObject	NewItemObj = NGUITools.AddChild (scrollViewScroll.gameObject, bt_item);
			c_item[i] = NewItemObj.transform;
			// Puts the three order buttons at x = -200, 0 and 200.
			c_item[i].localPosition = new Vector3(((i * 200) - 200) , 0 , 0);
			EventDelegate.Add( c_item[i].GetComponent<UIButton>().onClick , SendMessageClick_order);
		}
		for (int i=0;i<25;i++) {
			GameObject	NewItemObj = NGUITools.AddChild (scrollViewVertical, bt_smallItem);
			c_item_small[i] = NewItemObj.transform;
			// Stacks the inventory buttons 84 units apart from y = 164 down, so button 24 sits at
			// y = -1852.
			c_item_small[i].localPosition = new Vector3(0 ,((-i * 84) + 164) , 0);
			EventDelegate.Add( c_item_small[i].GetComponent<UIButton>().onClick , SendMessageClick_item);
		}
		is_open_ui = false;
	}

	public void StartUI(){
		DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.MyMap);
	}
	public void CloseUI(){
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.MyMap);
	}
	void	OnStartMapUI () {
		OpenMapUI ();
	}
	void	OnCloseMapUI () {
		is_open_ui = false;
	}
	void	OpenMapUI () {
		// The guard keeps a repeated open signal from restarting the reveal animation until
		// OnCloseMapUI clears the flag.
		if (is_open_ui) {
			return;
		}
		// The reveal starts with the clip at width 1. Update grows clipingX by 2500 per second, so
		// the rect only starts widening after about 0.2 s, once clipingX passes 1, and it stops at
		// 760.
		clipingX = -500;
		scrollViewScroll.SetRect(0 , 0 , 1 , 260f);
		// EquipModeOn toggles, so this call switches a leftover equip mode off when the screen
		// opens.
		if (equipMode) {
			EquipModeOn ();
		}
		ShowMapOrder ();
		ShowMapItem ();
		transform.GetChild(0).GetComponent<GUISetTweenRotation>().TweenStart (true , 0f);
		tween_scroll.ResetToBeginning();
		tween_scroll.PlayForward();
		is_open_ui = true;
	}

	void SendMessageClick_order () {
		Transform temp = UIButton.current.transform;
		short slot = 0;
		// Finds which of the three order buttons sent the click. In equip mode, the click equips
		// the armed inventory item into that slot and then toggles equip mode off.
		while (slot<3) {
			if (temp == c_item[slot]) {
				isEquip = true;
				selectSlot = slot;
				if (equipMode) {
					script_mapData.EquipMap (selectItem, slot);
					ShowMapOrder ();
					EquipModeOn ();
				} else{
					ShowItemInfo (true, selectSlot);
				}
			break;}
			slot++;
		}
	}

	void SendMessageClick_item () {
		Transform temp = UIButton.current.transform;
		short slot = 0;
		// The loop does not stop at the match, so every other button has its x reset to 0. Outside
		// equip mode, the clicked item is remembered in selectItem and nudged to x = -0.1 as a
		// highlight. The EquipModeOn toggle then arms it, or disarms it if equip mode was already
		// on.
		while (slot<25) {
			if (temp == c_item_small[slot]) {
				if (!equipMode) {
					selectItem = slot;
					Vector3 tempposs = c_item_small [slot].position;
					tempposs.x = -0.1f;
					c_item_small[slot].position = tempposs;
				}
				EquipModeOn ();
			}
			else {
				Vector3 tempposs = c_item_small[slot].position;
				tempposs.x = 0;
				c_item_small[slot].position = tempposs;
			}
			slot++;
		}
	}
	public void	ShowItemInfo (bool _isEquip, short _slot) {
		isEquip = _isEquip;
		selectSlot = _slot;
		// An empty equipped slot makes SetEquipItem return false, so no detail popup opens. The
		// inventory branch opens the popup whatever SetInvenItem returns.
		if (isEquip) {
			bool isExist = script_mapData.SetEquipItem (selectSlot);
			if(isExist == false)
				return;
			script_mapData.SetEquipItem (selectSlot);
		}
		else {
			script_mapData.SetInvenItem (selectSlot);
		}
		PopDetailOn ();
		transform.GetChild(0).GetComponent<GUISetTweenRotation>().TweenStart (false , 0);
	}
	string	IconSprName (int _index) {
		return ("mapicon" + script_mapData.itemIndex.ToString ());
	}
	void	PopDetailOn () {
		if (equipMode) {
			EquipModeOn ();
		}
		pop_detail.GetComponent<GUISetTweenRotation>().TweenStart (true , 0);
		UISprite	this_sprite = pop_detail.Find ("img_item").GetComponent<UISprite> ();
		pop_detail.Find ("txt_title").GetComponent<UILabel> ().text = script_mapData.itemName;
		this_sprite.spriteName = IconSprName (script_mapData.itemIndex);
	}
	
	void	PopDetailOff () {
		transform.GetChild(0).GetComponent<GUISetTweenRotation>().TweenStart (true , 0);
		pop_detail.GetComponent<GUISetTweenRotation>().TweenStart (false , 0);
	}
	public	void	Upgrade () {
		script_mapData.Upgrade (isEquip , selectSlot);
		if (isEquip) {
			script_mapData.SetEquipItem (selectSlot);
		}
		else {
			script_mapData.SetInvenItem (selectSlot);
		}
	}
	/// <summary>
	/// Turning equip mode off also clears every inventory highlight back to x = 0.
	/// </summary>
	public	void EquipModeOn () {
		if (!equipMode) {
			equipMode = true;
			select_arrow.SetActive (true);
		}
		else {
			for (int i=0;i<25; i++) {
				Vector3 tempposs = c_item_small[i].position;
				tempposs.x = 0;
				c_item_small[i].position = tempposs;
			}
			equipMode = false;
			select_arrow.SetActive (false);
		}
	}

	
	public void ShowMapOrder () {
		for (short _slot=0; _slot<3; _slot++) {
		}
	}
	
	public void ShowMapItem () {
		for (short _slot=0; _slot<25; _slot++) {
		}
	}
	void	Update () {
		// The clip rect is only set once clipingX is past 1, so it never gets a width of zero or
		// less.
		if (clipingX < 760) {
			clipingX += Time.deltaTime * 2500;
			if (clipingX > 1) {
				scrollViewScroll.SetRect(0 , 0 , clipingX , 260f);
			}
		}
	}
}
