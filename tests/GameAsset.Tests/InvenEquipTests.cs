using TalvoLio;
using UnityEngine;
using Xunit;

public class InvenEquipTests
{
	// The inventory's item button that holds the item id.
	static Transform FindItemButton(Transform t, long id)
	{
		ButtonHelper_Long helper = t.GetComponent<ButtonHelper_Long>();
		if (helper != null && helper.index == id)
			return t;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform found = FindItemButton(t.GetChild(i), id);
			if (found != null)
				return found;
		}
		return null;
	}

	// A one-knight player on a new device, with saved data of its own and that many new cloths: the
	// house loads them, its knight equipment screen (UI_House.set_character_info) opens for the knight,
	// and its body slot opens the inventory.
	static InvenEquip OpenInventoryWithCloths(int cloths)
	{
		TestWorld.NewDevice("screens2");
		UI_Control.Instance.ClearData();
		TestWorld.NewKnights(1);
		InvenManager.Instance.ClearData();
		for (int i = 0; i < cloths; i++)
			InvenManager.Instance.NewInvenItem(0, 20120101, 0, false);
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);

		InvenKnightEquip knightInfo = UI_Control.Instance.GetScriptObj(eGUISetID.KnightInfo).GetComponent<InvenKnightEquip>();
		GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>().OpenChaDetail(KnightManager.Instance.ltKnightPlayer[0]);
		knightInfo.set_costume.GetChild(1).SendMessage("OnClick");
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.InvenEquip));
		return UI_Control.Instance.GetUIObj(eGUISetID.InvenEquip).GetComponent<InvenEquip>();
	}

	[Fact]
	public void TheInventoryPutsTheChosenClothOnTheKnight()
	{
		InvenEquip inven = OpenInventoryWithCloths(1);
		KnightPlayer knight = KnightManager.Instance.ltKnightPlayer[0];
		HiEquipItemData cloth = InvenManager.Instance.bodyList[0];

		FindItemButton(inven.transform, cloth.GetID()).SendMessage("OnClick");
		inven.EquipItem();

		Assert.Same(cloth, knight.myEquip.GetItemSlot((int)eSLOT_TYPE.BODY));
		Assert.True(cloth.IsEquiped());
	}

	[Fact]
	public void ClosingTheComposePopupShowsTheNewItemWithItsNewMarkCleared()
	{
		// Two new cloths; the first is clicked and composing starts.
		InvenEquip inven = OpenInventoryWithCloths(2);
		HiEquipItemData cloth = InvenManager.Instance.bodyList[0];
		HiEquipItemData made = InvenManager.Instance.bodyList[1];
		FindItemButton(inven.transform, cloth.GetID()).SendMessage("OnClick");
		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_PopCompose();

		// As the compose reply does: the newest item (still marked new) is selected and the popup
		// closes, outside any click.
		inven.SetSelectItemId(made.GetID());
		UI_Control.Instance.CloseUI(eGUISetID.Popup_Compose);

		// The page is redrawn with the new item's slot, its new mark off.
		Assert.False(made.Data.newMark);
		Transform slot = FindItemButton(inven.transform, made.GetID());
		Assert.NotNull(slot);
		Assert.False(slot.GetChild(5).gameObject.activeSelf);
	}
}
