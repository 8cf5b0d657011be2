using UnityEngine;

/// <summary>
/// GameManager: the item detail popup (needs UI_Control and UI_PopupDetail).
/// </summary>
public partial class GameManager
{
	/// <summary> Opens the item detail popup for an equipment code (from the book). </summary>
	public void ShowItemDetail(int code)
	{
		Transform script = UI_Control.Instance.StartUI(eGUISetID.Popup_Detail);
		if (script != null)
		{
			script.GetComponent<UI_PopupDetail>().SetEquipItemCode(code);
		}
	}
}
