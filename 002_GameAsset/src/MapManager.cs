/*
 * Holds the player's map data in two int arrays: three equipped slots (maporder) and 25 inventory
 * slots (mapItem). Both are loaded from and saved to PlayerPrefsX under "map" and "mapItem".
 * MapList calls it to equip, upgrade and look up items, and it calls MapList back to redraw after
 * changes. Lookups decode an id into the public itemIndex, itemGrade and itemName fields, which
 * MapList then reads for the detail popup.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
	
	int[] maporder = new int[3];
	int[] mapItem = new int[25];
	
	MapList script_mapUI;

	public string	itemName = string.Empty;
	public short	itemIndex , itemGrade;
	void 	Start () {
		maporder = PlayerPrefsX.GetIntArray ("map");
		mapItem = PlayerPrefsX.GetIntArray ("mapItem");
		ArrayMapOrder ();
	}
	public	void	SetUI (Transform _obj) {
		script_mapUI = _obj.GetComponent<MapList>();
	}
	
	/// <summary>
	/// Sorts descending, so positive ids come first and empty (zero) slots go to the end.
	/// </summary>
	public void ArrayMapOrder () {
		System.Array.Sort (mapItem);
		System.Array.Reverse (mapItem);
	}
	
	/// <summary>
	/// Swaps an inventory item into an order slot. The item that was equipped there goes back into
	/// the same inventory slot, and a non-positive old value is stored as 0.
	/// </summary>
	public	void	EquipMap(int _fromSlot , int _toSlot) {
		int OldMap = maporder [_toSlot];
		maporder [_toSlot] = mapItem[_fromSlot];
		if (OldMap > 0) {
			mapItem[_fromSlot] = OldMap;
		}
		else {
			mapItem[_fromSlot] = 0;
		}
		// SaveStat writes the arrays before re-sorting them. Saved inventory order can therefore
		// differ from memory, and Start sorts it again on load.
		SaveStat ();
		script_mapUI.ShowMapItem ();
	}
	
	public	int FindEmptySlot () {
		for (int i = 0; i < 25; i++) {
			if (mapItem[i] == 0) {
				return i;
			}
		}
		return -1;
	}
	
	public	void	UnEquipMap(int _slot) {
		int EmptySlot = FindEmptySlot ();
		// When the inventory has no zero slot, nothing moves and nothing is saved, but the list is
		// still redrawn.
		if (EmptySlot != -1) {
			mapItem[EmptySlot] = maporder [_slot];
			maporder [_slot] = 0;
			SaveStat();
		}
		script_mapUI.ShowMapItem();
	}

	private	void	SaveStat () {
		Debug.Log ("save");
		PlayerPrefsX.SetIntArray ("map" , maporder);
		PlayerPrefsX.SetIntArray ("mapItem" , mapItem);
		ArrayMapOrder ();
	}

	public void Upgrade (bool _isEquip , short _selectSlot) {
		if (_isEquip) {			
			// Adding 10000 leaves itemIndex and itemGrade unchanged, since SetItem reads only the
			// lower four digits.
			maporder [_selectSlot] += 10000;
			script_mapUI.ShowMapOrder();
		}
		else {
			mapItem[_selectSlot] += 10000;
			script_mapUI.ShowMapItem();
		}
		// Saves without re-sorting, so slot positions stay as they are.
		PlayerPrefsX.SetIntArray ("map" , maporder);
		PlayerPrefsX.SetIntArray ("mapItem" , mapItem);
	}

	void	SetItem (int _value) {
		// Example: id 12345 gives itemIndex 345 and itemGrade 2.
		itemIndex = (short)(_value % 1000);
		itemGrade = (short)((_value/1000) % 10);
	}
	
	public void	ShowItemInfo (short _slot) {
		script_mapUI.ShowItemInfo (false , _slot);
	}
	
	/// <summary>
	/// _itemSlot must be 0 to 2. Returns false for an empty slot and leaves the item fields as they
	/// were.
	/// </summary>
	public	bool SetEquipItem (int _itemSlot) {
		bool isExist = false;
		int EquipItemID = maporder [_itemSlot];
		if (EquipItemID > 0) {
			SetItem (EquipItemID);
			itemName = Localization.Get ("map_name" + itemIndex.ToString ());
			isExist = true;
		}
		return isExist;
	}
	
	public	bool SetInvenItem (int _itemSlot) {
		bool isExist = false;
		int EquipItemID = 0;
		// Out-of-range slots are treated as empty, so this returns false instead of throwing.
		if (_itemSlot >= 0 && _itemSlot < mapItem.Length)
			EquipItemID = mapItem [_itemSlot];
		if (EquipItemID > 0) {
			SetItem (EquipItemID);
			itemName = Localization.Get ("map_name" + itemIndex.ToString ());
			isExist = true;
		}
		return isExist;
	}
}
