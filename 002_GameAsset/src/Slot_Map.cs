/*
 * A map slot widget that shows a map's sprite, name and localized level, and forwards info and
 * unequip requests by its slotIndex to the MapManager on the object tagged data_map.
 */
using UnityEngine;

public class Slot_Map : MonoBehaviour {
	public short slotIndex;

	public UISprite img;
	public UILabel title;
	public UILabel level; 

	void Awake () {
	}
	
	private void PlayAnimationShowOn() {
		img.GetComponent<TweenScale>().PlayForward();
	}
	
	private void PlayAnimationShowOff() {
		img.GetComponent<TweenScale>().PlayReverse();
	}

	public void ShowInfo() {
		GameObject.FindWithTag("data_map").GetComponent<MapManager>().ShowItemInfo(slotIndex);
	}

	public void UnEquipMap() {
		PlayAnimationShowOff();
		GameObject.FindWithTag("data_map").GetComponent<MapManager>().UnEquipMap(slotIndex);
	}

	/// <summary>
	/// _show chooses show or hide, and _objOff switches the GameObject directly instead of playing
	/// the scale tween forward or back; hiding leaves the labels as they were.
	/// </summary>
	public void SetItem(short _slotIndex, bool _show, bool _objOff, string _imgName, string _name, short _level) {
		slotIndex = _slotIndex;
		if(_show) {
			if(_objOff) {
				gameObject.SetActive(true);
			} else {
				PlayAnimationShowOn();
				
			}
			img.spriteName = _imgName;
			title.text = _name;
			level.text = Localization.Get("LEVEL") + " " + _level.ToString();
		} else {
			if(_objOff) {
				gameObject.SetActive(false);
			} else {
				PlayAnimationShowOff();
			}
		}
	}
}
