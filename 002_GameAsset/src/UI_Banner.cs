/*
 * Banner screen that turns background pattern 2 on and off as the UI opens and closes; Skip stores
 * the popupEventShop flag in PlayerPrefs and closes the banner.
 */
using UnityEngine;

public class UI_Banner : MonoBehaviour {

	void OnStartUI() {
		GameObject.FindWithTag("ui").GetComponent<UI_House>().SetBg_pattern(true, 2);
	}

	void OnCloseUI() {
		GameObject.FindWithTag("ui").GetComponent<UI_House>().SetBg_pattern(false, 2);
	}

	public void Skip() {
		PlayerPrefs.SetInt ("popupEventShop", 1);
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Banner);
	}
}
