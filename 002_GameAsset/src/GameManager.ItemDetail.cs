using GameAsset;
using UnityEngine;

/// <summary>
/// GameManager: the item detail popup (needs UI_Control and UI_PopupDetail).
/// </summary>
public partial class GameManager
{
	/// <summary> Opens the house's item detail popup for an equipment code (from the book): its name and icon. </summary>
	public void ShowItemDetail(int code)
	{
		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_PopDetail();
		UI_PopupDetail popup = UI_Control.Instance.GetScriptObj(eGUISetID.Popup_Detail).GetComponent<UI_PopupDetail>();
		AssetEquipData item = AssetManager.Instance.EquipList.FindCode(code);
		popup.SetEquipItemCode(code);
		popup.SetTitle(true, Localization.Get(AssetManager.Instance.EquipList.FindName(code)) + "[sup] " + Localization.Get("item_Rarity" + item._rarity) + "[/sup]");
		popup.SetIconImg(true, item._resName, item._grade, 0, item._rarity);
	}
}
