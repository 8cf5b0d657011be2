/*
 * Drives the knight detail screen in the house scene. It shows the selected knight's stats, five
 * equipment slots and four look-costume slots, and runs the level-up, rank-up (levelGrade),
 * weapon-upgrade, material-combine and rarity-polishing flows. Most actions check gold or item
 * counts locally first. They then send a CUserRewardPacket that lists the costs as negative reward
 * entries, register a _CB method with RewardManager, and in that callback update the KnightPlayer
 * and redraw through RefreshIcons, DrawCharStatus or DrawEquipItem. The selected knight comes from
 * KnightManager.Instance.selectPlayer and is cached in targetKnightPlayer; several draw methods
 * reload it before use. Sub-panels are fetched lazily from UI_Control and get their button
 * listeners on first use, and OffAllSet hides the main panels while one of them is open.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameAsset;
using TalvoLio;
using PrinoNia;
using DordeRex;
using PacketModel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvenKnightEquip : MonoBehaviour
{
	/// <summary>
	/// Signed change per ability type, used by SetTxtTotalAbility to preview an equipment swap;
	/// _type is matched against AssetAbilityData._type, and _value is negative for what the worn
	/// item loses and positive for what the new item adds.
	/// </summary>
	public struct tempAbility
	{
		public int _type;

		public float _value;
	}

	private const int MAXSUBMENU = 2;

	public Transform pop_char_status;

	public Transform set_costume;

	public Transform set_lookCostume;

	private Transform subMenu;

	private Transform set_weaponUpgrade;

	private Transform set_levelUp;

	private UI_House script_UI_House;

	private Cha_Control_House script_HouseControl;

	/// <summary>
	/// Slot type of the selected equipment button, taken from arrCostumeItemType; Awake starts it
	/// at 11, ShowInvenEquip updates it, and GetSelectEquipSlotType hands it out.
	/// </summary>
	private int select_equipType = -1;

	/// <summary>
	/// Index 0..4 of the equipment button last clicked, into both ltBtnCostumeItem and
	/// arrCostumeItemType; Polishing also passes it to BALANCE.GetRarityStoneCode to choose the
	/// stone.
	/// </summary>
	private int select_itemSlot;

	/// <summary>
	/// Slot types for the five equipment buttons, in button order; AutoEquip pairs 11 to 15 with
	/// the head, body, accessory, pet and wing lists, and UnEquipAll clears the same range.
	/// </summary>
	private int[] arrCostumeItemType = new int[5]
	{
		11,
		12,
		13,
		14,
		15
	};

	private KnightPlayer targetKnightPlayer;

	private InvenEquip myInven;

	/// <summary>
	/// Filled in Awake with one button per arrCostumeItemType entry, so a list index equals a slot
	/// index.
	/// </summary>
	private List<Transform> ltBtnCostumeItem;

	public GameObject bt_item_equip;

	/// <summary>
	/// Index 0..3 of the look-costume button clicked in OpenPopupUI, which picks one of
	/// equipCode1..equipCode4; SetCostumeVisible and its callback reuse this value, so the popup
	/// has to be opened first.
	/// </summary>
	private int select_custumeSlot;

	/// <summary>
	/// Set by NextCha, PrevCha and SetTargetCha before OnStartUI, so that switching knights keeps
	/// the panels as they are and only resets the new knight's pose; OnStartUI clears it.
	/// </summary>
	private bool reOpen;

	/// <summary>
	/// Raised by ChangeSort after a level, rank or equipment change, so that OnCloseUI refreshes
	/// the character slots and the unlock check.
	/// </summary>
	private bool changeSort;

	private Transform set_polishing;

	/// <summary>
	/// Rarity of the item before a polishing request; Polishing_CB compares it with the rarity
	/// afterwards to decide between success and failure.
	/// </summary>
	private int selectRarity;

	private Transform pop_combine;

	private Transform pop_material;

	/// <summary>
	/// Source grade for a material combine, taken from the clicked button index in OpenPopCombine;
	/// a value of 0 makes CombineMaterialConfirm send nothing.
	/// </summary>
	private short combineMaterialGrade;

	/// <summary>
	/// Material life type chosen in ShowMaterialUI; it is used in item lookups and icon names, and
	/// WorkNow sends it as the building action.
	/// </summary>
	private short selectMaterialType = 1;

	private Transform weaponParent;

	private void Awake()
	{
		subMenu = base.transform.GetChild(0).Find("subMenu");
		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		script_HouseControl = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();
		ltBtnCostumeItem = new List<Transform>();
		select_itemSlot = 0;
		select_equipType = 11;
		// The existing first child is detached while the buttons are added and then reattached,
		// which places it after them. The five new buttons therefore sit at child indices 0..4,
		// the indices ShowInvenEquip uses with set_costume.GetChild(slot).
		Transform firstChild = set_costume.GetChild(0);
		firstChild.parent = null;
		int slotCount = arrCostumeItemType.Length;
		for (int i = 0; i < slotCount; i++)
		{
			GameObject buttonObject = NGUITools.AddChild(set_costume.gameObject, bt_item_equip);
			Transform button = buttonObject.transform;
			button.localPosition = GameManager.Instance.SetIconArrayPosX(slotCount, i, 80f);
			EventDelegate.Add(buttonObject.GetComponent<UIButton>().onClick, OnButton_EquipSlotClick);
			button.GetComponent<ButtonHelper_Long>().index = i;
			UISprite slotSprite = button.GetChild(1).GetComponent<UISprite>();
			// Child 1 is the slot frame; this dim colour is the unselected state, which
			// ShowInvenEquip restores on every slot except the selected one, tinted orange.
			slotSprite.color = new Color(0f, 0f, 0f, 0.3f);
			slotSprite.SetDimensions(76, 76);
			// Removing the drag-scroll component keeps these fixed buttons from driving any scroll
			// view.
			UnityEngine.Object.Destroy(button.GetComponent<UIDragScrollView>());
			ltBtnCostumeItem.Add(button);
		}
		firstChild.parent = set_costume;
		weaponParent = script_UI_House.weaponParent;
	}

	public int GetSelectEquipSlotType()
	{
		return select_equipType;
	}

	public int GetSelectItemSlot()
	{
		return select_itemSlot;
	}

	public void OpenPopupUI()
	{
		// The button's ButtonHelper index picks one of four look-costume codes; an index outside
		// 0..3 leaves equipCode at 0 and takes the first branch.
		select_custumeSlot = UIButton.current.GetComponent<ButtonHelper>().index;
		int equipCode = 0;
		switch (select_custumeSlot)
		{
		case 0:
			equipCode = targetKnightPlayer.equipCode1;
			break;
		case 1:
			equipCode = targetKnightPlayer.equipCode2;
			break;
		case 2:
			equipCode = targetKnightPlayer.equipCode3;
			break;
		case 3:
			equipCode = targetKnightPlayer.equipCode4;
			break;
		}
		// A code of 0 means the slot is empty. Otherwise the sign marks the costume as shown
		// (positive) or hidden (negative), the same reading DrawEquipItem uses, so the asset is
		// looked up by absolute value.
		if (equipCode == 0)
		{
			GameManager.Instance.SimpleError("How To Change");
		}
		else
		{
			GameAsset.AssetEquipData assetEquip = AssetManager.Instance.EquipList.FindCode(Mathf.Abs(equipCode));
			if (assetEquip == null)
			{
				return;
			}
			script_UI_House.UIOn_PopDetail();
			UI_PopupDetail popup = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Popup_Detail).GetComponent<UI_PopupDetail>();
			popup.SetPos(new Vector3(130f, -80f, 0f));
			popup.SetSize(470, 376);
			string letters = Localization.Get("equipName_" + assetEquip._resName);
			letters = letters + "[sup] " + Localization.Get("item_Rarity" + assetEquip._rarity);
			letters += "[/sup]";
			popup.SetEquipItemCode(assetEquip._code);
			popup.SetShareBtn(true);
			popup.SetIconImg(true, InvenManager.Instance.GetSpriteName(assetEquip._code), assetEquip._grade, 0, assetEquip._rarity);
			int abilityLine = 0;
			List<GameAsset.AssetAbilityData> abilityList = new List<GameAsset.AssetAbilityData>();
			if (assetEquip._abilCode1 != 0)
			{
				abilityList.Add(AssetManager.Instance.AbilityList.FindCode(assetEquip._abilCode1));
			}
			if (assetEquip._abilCode2 != 0)
			{
				abilityList.Add(AssetManager.Instance.AbilityList.FindCode(assetEquip._abilCode2));
			}
			if (assetEquip._abilCode3 != 0)
			{
				abilityList.Add(AssetManager.Instance.AbilityList.FindCode(assetEquip._abilCode3));
			}
			if (assetEquip._abilCode4 != 0)
			{
				abilityList.Add(AssetManager.Instance.AbilityList.FindCode(assetEquip._abilCode4));
			}
			// Each nonzero ability code adds one line, scaled by the rarity factor and rounded to
			// one decimal: a value of 10 with RarityValue 1.5 prints 15.
			for (int i = 0; i < abilityList.Count; i++)
			{
				float pValue = abilityList[i]._value * BALANCE.RarityValue(assetEquip._rarity);
				string pText = abilityList[i]._name;
				pText = "[c][ddbbaa]" + string.Format(Localization.Get(pText), System.Math.Round(pValue, 1)) + "[-][/c]";
				popup.SetAbilityText(abilityLine, true, pText);
				abilityLine++;
			}
			// The extra ability takes the line after the regular ones and prints its raw value
			// without rarity scaling.
			if (assetEquip._abilExCode1 > 0)
			{
				GameAsset.AssetAbilityData assetAbilityData = AssetManager.Instance.AbilityList.FindCode(assetEquip._abilExCode1);
				string pText2 = string.Format(Localization.Get(assetAbilityData._name), "[c][0066ff]" + assetAbilityData._value + "[-][/c]") + "[-][/c]";
				popup.SetAbilityText(abilityLine, true, pText2);
			}
			int sexType = assetEquip._sexType;
			int jobType = assetEquip._jobType;
			string pText3 = string.Empty;
			// A job restriction wins over a sex restriction, and sexType -1 means no sex
			// restriction, so at most one requirement line is shown.
			if (jobType > 0)
			{
				pText3 = "(" + string.Format(Localization.Get("errorMsg_011"), Localization.Get("knight_name_" + jobType)) + ")";
			}
			else if (sexType != -1)
			{
				pText3 = "(" + string.Format(Localization.Get("errorMsg_011"), Localization.Get("Sex" + sexType)) + ")";
			}
			// The visibility button follows the sign of the code, the same state that
			// SetCostumeVisible toggles.
			popup.SetVisibleBtn(true, equipCode > 0);
			popup.SetTitle(true, letters);
			popup.SetInfo(true, pText3, new Vector3(0f, 94f, 0f));
			script_UI_House.MoveCam_chaInfo(-3.2f);
			pop_char_status.Find("arrows").gameObject.SetActive(false);
			ShowLookCostume(false);
		}
	}

	public void SetCostumeVisible()
	{
		// Reads whether the selected look costume is shown (code above 0) and sends the opposite
		// as 1 or 0, so each call toggles it. The screen is redrawn only when SetCostumeVisible_CB
		// runs.
		bool visible = false;
		switch (select_custumeSlot)
		{
		case 0:
			if (targetKnightPlayer.equipCode1 > 0)
			{
				visible = true;
			}
			break;
		case 1:
			if (targetKnightPlayer.equipCode2 > 0)
			{
				visible = true;
			}
			break;
		case 2:
			if (targetKnightPlayer.equipCode3 > 0)
			{
				visible = true;
			}
			break;
		case 3:
			if (targetKnightPlayer.equipCode4 > 0)
			{
				visible = true;
			}
			break;
		}
		visible = !visible;
		int equipVisible = (visible ? 1 : 0);
		NetKnight.Send_UpdateKnight(1, targetKnightPlayer.code, select_custumeSlot, equipVisible, string.Empty, SetCostumeVisible_CB);
	}

	public void ClosePopupUI()
	{
		script_UI_House.MoveCam_chaInfo(0f);
		pop_char_status.Find("arrows").gameObject.SetActive(true);
		ShowLookCostume(true);
	}

	public void SetCostumeVisible_CB()
	{
		// Reads the slot's code again and rebuilds the matching part of the model: slots 0 and 2
		// go through SetCharacter with part numbers 1 and 3, slot 1 changes the body, and slot 3
		// reloads the pet. The sign of the code chooses the message.
		int equipCode = 0;
		switch (select_custumeSlot)
		{
		case 0:
			equipCode = targetKnightPlayer.equipCode1;
			CharacterManager.Instance.SetCharacter(1, equipCode, targetKnightPlayer.id);
			break;
		case 1:
			equipCode = targetKnightPlayer.equipCode2;
			GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>().ChangeBodyFocusKnight(targetKnightPlayer, equipCode);
			break;
		case 2:
			equipCode = targetKnightPlayer.equipCode3;
			CharacterManager.Instance.SetCharacter(3, equipCode, targetKnightPlayer.id);
			break;
		case 3:
			equipCode = targetKnightPlayer.equipCode4;
			script_HouseControl.LoadPet(targetKnightPlayer);
			break;
		}
		if (equipCode > 0)
		{
			GameManager.Instance.SimpleError("Change Completed");
		}
		else
		{
			GameManager.Instance.SimpleError("Change Release");
		}
		// Keeps a detail popup that is still open in step with the new visibility state.
		if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.Popup_Detail))
		{
			DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Popup_Detail).GetComponent<UI_PopupDetail>().SetVisibleBtn(true, equipCode > 0);
		}
		DrawEquipItem();
		targetKnightPlayer.SetThumbnail(false);
	}

	public void StartUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.KnightInfo);
	}

	public void CloseUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.KnightInfo);
	}

	public void DrawUI()
	{
		DrawCharStatus();
		DrawEquipItem();
	}

	private void OnStartUI()
	{
		// The house controller is told first, then the selected knight is read and its status
		// recomputed, before any label is drawn from it.
		script_HouseControl.ChaInfoOn(true, reOpen);
		targetKnightPlayer = KnightManager.Instance.selectPlayer;
		targetKnightPlayer.UpdateStatus();
		// A fresh open turns the status, costume and sub-menu groups on. A knight switch leaves
		// them as they are and only resets the new body's rotation and lifts it to y = 50.
		if (!reOpen)
		{
			OffAllSet(true);
		}
		else
		{
			targetKnightPlayer.body.rotation = Quaternion.identity;
			targetKnightPlayer.body.position = Vector3.up * 50f;
		}
		DrawUI();
		RefreshIcons();
		// An inventory panel that is already open is restarted so it shows the new knight's items.
		if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.InvenEquip))
		{
			myInven.OnStartUI();
		}
		reOpen = false;
		ShowLookCostume(true);
	}

	public void ShowLookCostume(bool _on)
	{
		// Below guild level 7 the look-costume row stays hidden whatever the caller passes.
		if (GuildManager.Instance.GetLevel() < 7)
		{
			_on = false;
		}
		set_lookCostume.gameObject.SetActive(_on);
	}

	private void OnCloseUI()
	{
		script_HouseControl.ChaInfoOn(false, reOpen);
		// Focus returns to the main knight unless battle setup is open; the weapon-upgrade and
		// detail popups opened from this screen are then closed.
		if (!script_UI_House.IsBattleReady())
		{
			script_HouseControl.SelectMainKnight(KnightManager.Instance.GetMainKnight(), _working: false);
		}
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.UpgradeWeapon);
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
		if (changeSort)
		{
			script_UI_House.RefreshCharacterSlotAll();
			script_UI_House.KnightUnlockCheck();
		}
	}

	public void ChangeSort()
	{
		changeSort = true;
	}

	private void RefreshIcons()
	{
		// Fills the level, rank and weapon buttons with costs, max markers and alarm dots, then
		// places the tutorial marker for the current step.
		int levelUpCost = BALANCE.CostLevelUp((short)targetKnightPlayer.level);
		int gold = GuildManager.Instance.GetGold();
		int weaponEquipGrade = script_UI_House.GetWeaponEquipGrade(targetKnightPlayer, 0);
		int weaponLevelIndex = GetWeaponLevelIndex(targetKnightPlayer, 0);
		string weaponSprName = script_UI_House.GetWeaponSprName(targetKnightPlayer, 0);
		Transform levelNumber = subMenu.Find("info_level/num_level");
		int knightLevel = (short)targetKnightPlayer.level;
		int rank = targetKnightPlayer.levelGrade;
		int maxLevel = targetKnightPlayer.GetMaxLevel();
		// The max text replaces the level number only when the knight is at the cap returned by
		// GetMaxLevel.
		if (knightLevel == maxLevel)
		{
			levelNumber.gameObject.SetActive(false);
			subMenu.Find("info_level/txt_max").gameObject.SetActive(true);
		}
		else
		{
			levelNumber.gameObject.SetActive(true);
			subMenu.Find("info_level/txt_max").gameObject.SetActive(false);
		}
		levelNumber.GetComponent<UILabel>().text = knightLevel.ToString();
		subMenu.Find("info_level/num_maxLevel").GetComponent<UILabel>().text = maxLevel.ToString();
		Transform levelButton = subMenu.Find("bt_level");
		levelButton.Find("num_level").GetComponent<UILabel>().text = knightLevel.ToString();
		Transform levelCost = levelButton.Find("num_cost");
		Transform levelMax = levelButton.Find("txt_max");
		// 140 is the hard level limit; at or above it the cost gives way to the max text. Below it
		// the alarm shows only when the knight can level right now, below its cap and with gold at
		// least equal to the cost; otherwise the cost turns red.
		if (knightLevel < 140)
		{
			levelCost.gameObject.SetActive(true);
			levelMax.gameObject.SetActive(false);
			UILabel levelCostLabel = levelCost.GetComponent<UILabel>();
			if (knightLevel < maxLevel && gold >= levelUpCost)
			{
				levelCostLabel.color = Color.white;
				levelButton.Find("bg_title/icon_alarm").gameObject.SetActive(true);
			}
			else
			{
				levelCostLabel.color = new Color(1f, 0.3f, 0.2f);
				levelButton.Find("bg_title/icon_alarm").gameObject.SetActive(false);
			}
			levelCostLabel.text = levelUpCost.ToString();
		}
		else
		{
			levelButton.Find("bg_title/icon_alarm").gameObject.SetActive(false);
			levelCost.gameObject.SetActive(false);
			levelMax.gameObject.SetActive(true);
		}
		Transform rankButton = subMenu.Find("bt_levelGrade");
		Transform rankCost = rankButton.Find("num_cost");
		Transform rankMax = rankButton.Find("txt_max");
		int needItemCodeLevelGrade = KnightManager.Instance.GetNeedItemCodeLevelGrade(targetKnightPlayer.assetData._attribute);
		int medicineCount = GuildItemManager.Instance.GetItemCodeCount(needItemCodeLevelGrade);
		// The medicine one code step down (code - 100) is counted at five per needed unit, the
		// same five the combine popup shows. With a cost of 3, 2 held and 6 lower held, 2*5 + 6 =
		// 16 is at least 15, so the alarm shows although the label reads 2/3.
		int pGrade = needItemCodeLevelGrade - 100;
		int medicineCount_grade = GuildItemManager.Instance.GetItemCodeCount(pGrade);
		int medicineCount_total = medicineCount * 5 + medicineCount_grade;
		int medicineCost = BALANCE.CostMedicine(rank);
		rankButton.Find("icon").GetComponent<UISprite>().spriteName = AssetManager.Instance.ItemList.FindCode(needItemCodeLevelGrade)._sprName;
		// Rank 14 is the top, the same limit OpenLevelGgradeUp refuses at.
		if (rank < 14)
		{
			rankCost.gameObject.SetActive(true);
			rankMax.gameObject.SetActive(false);
			rankCost.GetComponent<UILabel>().text = medicineCount + "/" + medicineCost;
			if (medicineCount_total >= medicineCost * 5)
			{
				rankCost.GetComponent<UILabel>().color = Color.white;
				rankButton.Find("bg_title/icon_alarm").gameObject.SetActive(true);
			}
			else
			{
				rankCost.GetComponent<UILabel>().color = new Color(1f, 0.3f, 0.2f);
				rankButton.Find("bg_title/icon_alarm").gameObject.SetActive(false);
			}
		}
		else
		{
			rankCost.gameObject.SetActive(false);
			rankMax.gameObject.SetActive(true);
			rankButton.Find("bg_title/icon_alarm").gameObject.SetActive(false);
		}
		Transform craftButton = subMenu.Find("bt_craft");
		craftButton.Find("img_item").GetComponent<UISprite>().spriteName = weaponSprName;
		craftButton.Find("spr_star").GetComponent<UISprite>().spriteName = "star_circle_" + weaponEquipGrade;
		if (weaponLevelIndex > 0)
		{
			craftButton.Find("num_upgrade").GetComponent<UILabel>().text = "+" + weaponLevelIndex;
		}
		else
		{
			craftButton.Find("num_upgrade").GetComponent<UILabel>().text = string.Empty;
		}
		// Weapon level 59 is the top, the same limit RefreshWeaponUI uses; below it
		// IsExistWeaponUpgradeItem decides the alarm.
		if (targetKnightPlayer.GetWeaponLevel() < 59)
		{
			if (targetKnightPlayer.IsExistWeaponUpgradeItem())
			{
				craftButton.Find("bg_title/icon_alarm").gameObject.SetActive(true);
			}
			else
			{
				craftButton.Find("bg_title/icon_alarm").gameObject.SetActive(false);
			}
		}
		else
		{
			craftButton.Find("bg_title/icon_alarm").gameObject.SetActive(false);
		}
		// Points the tutorial marker at the control for the current step. In the drink step a
		// knight of job index 1 is sent to the rank button, and any other knight to the
		// next-knight arrow.
		switch ((eTutorial)GameManager.Instance.GetTutorialIndex())
		{
		case eTutorial.knightLevelup:
			script_UI_House.Mark_Tutorial(isVisible: true, subMenu.Find("bt_level"), Vector3.zero);
			break;
		case eTutorial.equip:
			script_UI_House.Mark_Tutorial(isVisible: true, set_costume.GetChild(2), Vector3.zero);
			break;
		case eTutorial.weaponUpgrade:
			script_UI_House.Mark_Tutorial(isVisible: true, subMenu.Find("bt_craft"), Vector3.zero);
			break;
		case eTutorial.forge:
			script_UI_House.Mark_Tutorial(isVisible: true, set_costume.GetChild(0), Vector3.zero);
			break;
		case eTutorial.drink:
			if (targetKnightPlayer.GetJobIndex() == 1)
			{
				script_UI_House.Mark_Tutorial(isVisible: true, subMenu.Find("bt_levelGrade"), Vector3.zero);
			}
			else
			{
				script_UI_House.Mark_Tutorial(isVisible: true, pop_char_status.Find("arrows/bt_arrow_r"), Vector3.zero);
			}
			break;
		}
	}

	public void ShowSubMenu(bool _on)
	{
		subMenu.gameObject.SetActive(_on);
	}

	public void NextCha()
	{
		// reOpen is set before ChaInfoOn and OnStartUI so that both treat this as a knight switch
		// rather than a fresh open.
		reOpen = true;
		script_HouseControl.ChaInfoOn(false, reOpen);
		KnightPlayer kp = KnightManager.Instance.selectPlayer;
		int count = KnightManager.Instance.GetCount();
		int index = -1;
		// Find the current knight's index. If it is absent, index stays -1 and the loop below starts
		// from index 0.
		for (int i = 0; i < count; i++)
		{
			if (kp == KnightManager.Instance.ltKnightPlayer[i])
			{
				index = i;
				break;
			}
		}
		// Steps forward cyclically, skipping knights whose body is null, for at most count steps:
		// with 4 knights and the current one at index 3, the first candidate is index 0. If no
		// other knight has a body, the walk ends back on the start.
		for (int j = 0; j < count; j++)
		{
			index = (index + 1) % count;
			if (!(KnightManager.Instance.ltKnightPlayer[index].body == null))
			{
				break;
			}
		}
		KnightManager.Instance.selectPlayer = KnightManager.Instance.ltKnightPlayer[index];
		OnStartUI();
	}

	public void PrevCha()
	{
		reOpen = true;
		script_HouseControl.ChaInfoOn(false, reOpen);
		KnightPlayer kp = KnightManager.Instance.selectPlayer;
		int count = KnightManager.Instance.GetCount();
		int index = -1;
		for (int i = 0; i < count; i++)
		{
			if (kp == KnightManager.Instance.ltKnightPlayer[i])
			{
				index = i;
				break;
			}
		}
		// The same walk backwards; the index wraps from below 0 to count - 1, so a start at index
		// 0 first tries the last knight.
		for (int j = 0; j < count; j++)
		{
			index--;
			if (index < 0)
			{
				index = count - 1;
			}
			if (!(KnightManager.Instance.ltKnightPlayer[index].body == null))
			{
				break;
			}
		}
		KnightManager.Instance.selectPlayer = KnightManager.Instance.ltKnightPlayer[index];
		OnStartUI();
	}

	public void SetTargetCha(KnightPlayer _knightPlayer)
	{
		reOpen = true;
		script_HouseControl.ChaInfoOn(false, reOpen);
		// A knight without a body is ignored and the current selection stays, although reOpen and
		// ChaInfoOn have already been applied.
		if (!(_knightPlayer.body == null))
		{
			KnightManager.Instance.selectPlayer = _knightPlayer;
			OnStartUI();
		}
	}

	private void OnButton_EquipSlotClick()
	{
		// The long-press helper's index is the slot; null makes ShowInvenEquip use the item the
		// knight wears there.
		select_itemSlot = (int)UIButton.current.GetComponent<ButtonHelper_Long>().index;
		ShowInvenEquip(null);
	}

	private void ShowInvenEquip(HiEquipItemData _pEquipItem)
	{
		// Walks every slot button: the selected one is tinted orange and opens the inventory for
		// its slot type, and the others go back to the dim colour.
		for (short slot = 0; slot < ltBtnCostumeItem.Count; slot = (short)(slot + 1))
		{
			if (select_itemSlot == slot)
			{
				set_costume.GetChild(slot).GetChild(1).GetComponent<UISprite>()
					.color = new Color(1f, 0.6f, 0f, 1f);
				if (_pEquipItem == null)
				{
					// With no item given, the worn item is used, or an empty HiEquipItemData when
					// the slot is empty so that IsExist below is false.
					_pEquipItem = targetKnightPlayer.myEquip.GetItemSlot(arrCostumeItemType[slot]) ?? new HiEquipItemData();
				}
				select_equipType = arrCostumeItemType[select_itemSlot];
				// The first call creates the inventory panel through UI_House and caches its
				// InvenEquip; later calls only restart the panel if it was closed.
				if (myInven == null)
				{
					script_UI_House.UIOn_Equip();
					myInven = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.InvenEquip).GetComponent<InvenEquip>();
				}
				else if (!DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.InvenEquip))
				{
					DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.InvenEquip);
				}
				// A worn item is preselected and its detail popup opened; an empty slot closes any
				// detail popup left over from another slot.
				if (_pEquipItem.IsExist())
				{
					myInven.SetSelectItemId(_pEquipItem.GetID());
					myInven.OnStartUI();
					myInven.OpenPopupUI();
				}
				else
				{
					myInven.OnStartUI();
					DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Popup_Detail);
				}
				// Places the inventory 0.2 world units below the costume row.
				myInven.transform.position = set_costume.position - Vector3.up * 0.2f;
			}
			else
			{
				set_costume.GetChild(slot).GetChild(1).GetComponent<UISprite>()
					.color = new Color(0f, 0f, 0f, 0.3f);
			}
		}
	}

	private void OnStartPolishingUI()
	{
		GameManager.Instance.SetExtraCam(flag: false);
		// Hides the main panels while polishing is shown; OnClosePolishingUI turns them back on.
		OffAllSet(_on: false);
		HiEquipItemData selectEquipData = myInven.GetSelectEquipData();
		// The panel is fetched and its button wired only once, so later opens and the redraw after
		// each result do not add the Polishing listener again.
		if (set_polishing == null)
		{
			set_polishing = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Polishing);
			EventDelegate.Add(set_polishing.Find("bt_combine").GetComponent<UIButton>().onClick, Polishing);
		}
		Transform iconSet = set_polishing.Find("set_icon");
		string spriteName = selectEquipData.GetSpriteName();
		int grade = selectEquipData.GetGrade();
		int rarity = selectEquipData.GetRarity();
		int upgrade = selectEquipData.GetUpgrade();
		// Rarity 5 is the top, so the panel closes itself. This also happens after a polish that
		// reaches 5, because PolishingResultUI calls back into this method.
		if (rarity >= 5)
		{
			DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Polishing);
			return;
		}
		// The server factor defaults to "1.0" and is parsed with the invariant culture, so a value
		// such as 1.5 reads the same under any device locale.
		string pValue = ServerAsset.Instance.Get("RarityUpgradeFactor", "1.0");
		float rateFactor = (float)Convert.ToDouble(pValue, System.Globalization.CultureInfo.InvariantCulture);
		// Draws two icons, child 0 with the current rarity and child 1 with the next, because
		// rarity is incremented at the end of the first pass; grade and upgrade are the same on
		// both.
		for (int i = 0; i < 2; i++)
		{
			UISprite icon = iconSet.GetChild(i).GetChild(0).GetComponent<UISprite>();
			UISprite iconOutline = icon.transform.GetChild(0).GetComponent<UISprite>();
			UISprite gradeStar = iconSet.GetChild(i).GetChild(1).GetComponent<UISprite>();
			UILabel upgradeLabel = iconSet.GetChild(i).GetChild(2).GetComponent<UILabel>();
			UILabel rarityLabel = iconSet.GetChild(i).GetChild(3).GetComponent<UILabel>();
			Color color = GameManager.Instance.SetGradeColorEquip(rarity);
			icon.spriteName = spriteName;
			iconOutline.color = color;
			iconOutline.spriteName = spriteName + "_ol";
			string rarityColor = string.Empty;
			// Rarity 1 gets white text; higher rarities turn the grade colour's channels into a
			// hex code for the NGUI colour tag.
			if (rarity == 1)
			{
				rarityColor = "ffffff";
			}
			else
			{
				rarityColor += GameManager.Instance.ToHexString((int)(color.r * 256f));
				rarityColor += GameManager.Instance.ToHexString((int)(color.g * 256f));
				rarityColor += GameManager.Instance.ToHexString((int)(color.b * 256f));
			}
			rarityLabel.text = "[c][" + rarityColor + "]" + Localization.Get("item_Rarity" + rarity) + "[-][/c]";
			gradeStar.spriteName = "star_circle_" + grade;
			rarity++;
			if (upgrade > 0)
			{
				upgradeLabel.gameObject.SetActive(true);
				upgradeLabel.text = "+" + upgrade;
			}
			else
			{
				upgradeLabel.gameObject.SetActive(false);
			}
		}
		int stoneCode = BALANCE.GetRarityStoneCode(select_itemSlot);
		int needRarityItemCount = BALANCE.GetNeedRarityItemCount(grade);
		long itemCount = GuildItemManager.Instance.GetItemCount(stoneCode);
		int pCost = BALANCE.GetRarityUpgradeGold(grade);
		// The rate uses the item's stored rarity, not the incremented local copy: a probability of
		// 0.35 with factor 1.0 shows 35 %.
		float successRate = BALANCE.GetProertyRarityUpgrade(grade, selectEquipData.GetRarity()) * 100f;
		set_polishing.Find("num_rate").GetComponent<UILabel>().text = System.Math.Round(successRate * rateFactor, 2) + " %";
		set_polishing.Find("num_require").GetComponent<UILabel>().text = needRarityItemCount.ToString();
		set_polishing.Find("num_stock").GetComponent<UILabel>().text = itemCount.ToString();
		set_polishing.Find("img_item").GetComponent<UISprite>().spriteName = AssetManager.Instance.ItemList.FindCode(stoneCode)._sprName;
		set_polishing.Find("img_item").GetChild(0).GetComponent<UILabel>()
			.text = Localization.Get("item_name_" + stoneCode % 100000);
		set_polishing.Find("bt_combine/num_upgrade").GetComponent<UILabel>().text = pCost.ToString();
		// The result banner stays hidden until PolishingResultUI shows it.
		set_polishing.Find("set_result").gameObject.SetActive(false);
	}

	private void OnClosePolishingUI()
	{
		OffAllSet(_on: true);
		GameManager.Instance.SetExtraCam(flag: true);
		ShowInvenEquip(myInven.GetSelectEquipData());
	}

	public void Polishing()
	{
		HiEquipItemData selectEquipData = myInven.GetSelectEquipData();
		if (selectEquipData == null)
		{
			return;
		}
		// Saved before the request so that Polishing_CB can tell whether the rarity changed.
		selectRarity = selectEquipData.GetRarity();
		if (selectRarity >= 5)
		{
			GameManager.Instance.SimpleError("errorMsg_019");
			return;
		}
		int grade = selectEquipData.GetGrade();
		int pItemCode = BALANCE.GetRarityStoneCode(select_itemSlot);
		int needCount = BALANCE.GetNeedRarityItemCount(grade);
		long itemCount = GuildItemManager.Instance.GetItemCount(pItemCode);
		int rarityUpgradeGold = BALANCE.GetRarityUpgradeGold(grade);
		// Stones are checked before gold, and either shortage stops the request with its own
		// message.
		if (itemCount < needCount)
		{
			GameManager.Instance.SimpleError("errorMsg_052");
		}
		else if (GuildManager.Instance.GetGold() < rarityUpgradeGold)
		{
			GameManager.Instance.ShortGold();
		}
		else
		{
			// The stone count and the gold cost go out as negative reward entries, with the item
			// id in paramStr; Polishing_CB runs once the reward has been handled.
			RewardManager.Instance.SetCallbackAction(Polishing_CB);
			CUserRewardPacket cUserRewardPacket = new CUserRewardPacket();
			cUserRewardPacket.reqType = 53;
			cUserRewardPacket.isSave = true;
			cUserRewardPacket.showUI = true;
			cUserRewardPacket.AddReward(20, pItemCode, -needCount);
			cUserRewardPacket.AddReward(1, pItemCode, -rarityUpgradeGold);
			cUserRewardPacket.paramStr = selectEquipData.GetID().ToString();
			RewardManager.Instance.Create(cUserRewardPacket, Polishing_CB);
		}
	}

	public void Polishing_CB()
	{
		HiEquipItemData selectEquipData = myInven.GetSelectEquipData();
		ItemPopupData data = new ItemPopupData();
		data.SetAutoDestroy(bAuto: true);
		data.SetPosY(0);
		string pValue = string.Empty;
		if (selectEquipData.GetUpgrade() > 0)
		{
			pValue = "+" + selectEquipData.GetUpgrade();
		}
		data.AddItem(12, selectEquipData.GetCode(), pValue);
		bool success = false;
		// Success is read from the item itself: a rarity different from selectRarity means the
		// polish worked.
		if (selectRarity != selectEquipData.GetRarity())
		{
			data.SetEvent(1);
			success = true;
		}
		else
		{
			data.SetEvent(-1);
			success = false;
		}
		ItemPopupManager.Instance.NewItemPopup(data);
		StartCoroutine(PolishingResultUI(success));
	}

	private IEnumerator PolishingResultUI(bool _success)
	{
		Transform set_result = set_polishing.Find("set_result");
		set_result.gameObject.SetActive(true);
		set_result.Find("txt_success").gameObject.SetActive(false);
		set_result.Find("txt_fail").gameObject.SetActive(false);
		// Half a second with both texts hidden, then one second with the result, then the panel is
		// redrawn from the item's new state.
		yield return new WaitForSeconds(0.5f);
		if (_success)
		{
			set_result.Find("txt_success").gameObject.SetActive(true);
			set_result.Find("txt_fail").gameObject.SetActive(false);
		}
		else
		{
			set_result.Find("txt_success").gameObject.SetActive(false);
			set_result.Find("txt_fail").gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(1f);
		set_result.gameObject.SetActive(false);
		OnStartPolishingUI();
	}

	public void OffAllSet(bool _on)
	{
		// Shows or hides the status panel, the costume group's parent and the sub-menu together.
		SetActiveStatus(_on);
		SetActiveCostume(_on);
		ShowSubMenu(_on);
	}

	public void SetActiveCostume(bool _on)
	{
		set_costume.parent.gameObject.SetActive(_on);
	}

	public void SetActiveStatus(bool _on)
	{
		pop_char_status.gameObject.SetActive(_on);
	}

	/// <summary>
	/// Writes three line-aligned labels: the totals, a coloured difference column and an underline
	/// column. Every row adds a newline to all three so they stay in step. A non-null item previews
	/// what equipping it would change; null shows the totals only.
	/// </summary>
	public void SetTxtTotalAbility(HiEquipItemData _newEquipItem)
	{
		UILabel maxHpLabel = pop_char_status.Find("set_stat/stat_maxhp/txt_maxhp").GetComponent<UILabel>();
		maxHpLabel.text = targetKnightPlayer.maxHp.ToString();
		UILabel attackLabel = pop_char_status.Find("set_stat/stat_attack/txt_atk").GetComponent<UILabel>();
		attackLabel.text = targetKnightPlayer.attackUI.ToString();
		UILabel defenceLabel = pop_char_status.Find("set_stat/stat_defence/txt_def").GetComponent<UILabel>();
		defenceLabel.text = targetKnightPlayer.defence.ToString();
		// Holds one entry per ability type: the worn item's contribution negated, then the new
		// item's contribution added.
		List<tempAbility> deltas = new List<tempAbility>();
		if (_newEquipItem != null)
		{
			HiEquipItemData itemSlot = targetKnightPlayer.myEquip.GetItemSlot(_newEquipItem.assetEquip._type);
			List<GameAsset.AssetAbilityData> wornAbilities = null;
			List<GameAsset.AssetAbilityData> newAbilities = _newEquipItem.abilityList;
			if (itemSlot != null)
			{
				wornAbilities = itemSlot.abilityList;
				for (int i = 0; i < wornAbilities.Count; i++)
				{
					tempAbility wornDelta = default(tempAbility);
					// An item contributes value times the rarity factor plus upgrade times
					// _lvupValue. A worn 10 at factor 1.2 with +2 and _lvupValue 1 gives -(12 + 2)
					// = -14.
					wornDelta._value = (wornAbilities[i]._value * BALANCE.RarityValue(itemSlot.assetEquip._rarity) + (float)(itemSlot.GetUpgrade() * wornAbilities[i]._lvupValue)) * -1f;
					wornDelta._type = wornAbilities[i]._type;
					deltas.Add(wornDelta);
				}
			}
			for (int j = 0; j < newAbilities.Count; j++)
			{
				bool merged = false;
				float newValue = newAbilities[j]._value * BALANCE.RarityValue(_newEquipItem.assetEquip._rarity) + (float)(_newEquipItem.GetUpgrade() * newAbilities[j]._lvupValue);
				for (int k = 0; k < deltas.Count; k++)
				{
					// A new ability of a type already in the list merges into that entry: 15 at
					// factor 1.2 with +0 gives 18, so the -14 above becomes +4.
					if (deltas[k]._type == newAbilities[j]._type)
					{
						tempAbility value = default(tempAbility);
						value._value = deltas[k]._value + newValue;
						value._type = newAbilities[j]._type;
						deltas[k] = value;
						merged = true;
					}
				}
				if (!merged)
				{
					tempAbility newDelta = default(tempAbility);
					newDelta._value = newValue;
					newDelta._type = newAbilities[j]._type;
					deltas.Add(newDelta);
				}
			}
		}
		// Rows come from the knight's ability assets plus the extra ability of each look costume
		// that has one.
		List<GameAsset.AssetAbilityData> abilityAssetList = targetKnightPlayer.GetAbilityAssetList();
		if (targetKnightPlayer.assetCostume1 != null)
		{
			GameAsset.AssetAbilityData costumeAbility1 = AssetManager.Instance.AbilityList.FindCode(targetKnightPlayer.assetCostume1._abilExCode1);
			if (costumeAbility1 != null)
			{
				abilityAssetList.Add(costumeAbility1);
			}
		}
		if (targetKnightPlayer.assetCostume2 != null)
		{
			GameAsset.AssetAbilityData costumeAbility2 = AssetManager.Instance.AbilityList.FindCode(targetKnightPlayer.assetCostume2._abilExCode1);
			if (costumeAbility2 != null)
			{
				abilityAssetList.Add(costumeAbility2);
			}
		}
		if (targetKnightPlayer.assetCostume3 != null)
		{
			GameAsset.AssetAbilityData costumeAbility3 = AssetManager.Instance.AbilityList.FindCode(targetKnightPlayer.assetCostume3._abilExCode1);
			if (costumeAbility3 != null)
			{
				abilityAssetList.Add(costumeAbility3);
			}
		}
		if (targetKnightPlayer.assetCostume4 != null)
		{
			GameAsset.AssetAbilityData costumeAbility4 = AssetManager.Instance.AbilityList.FindCode(targetKnightPlayer.assetCostume4._abilExCode1);
			if (costumeAbility4 != null)
			{
				abilityAssetList.Add(costumeAbility4);
			}
		}
		string totalText = string.Empty;
		List<string> listedNames = new List<string>();
		string diffText = string.Empty;
		string underlineText = string.Empty;
		for (int l = 0; l < abilityAssetList.Count; l++)
		{
			float characterAbilityValue = targetKnightPlayer.GetAbilityValue((eAbilityType)abilityAssetList[l]._type);
			string name = abilityAssetList[l]._name;
			// Abilities that share a name are printed once, on the row of the first occurrence.
			if (listedNames.Contains(name))
			{
				continue;
			}
			if (l != 0)
			{
				totalText = totalText + "\n";
				diffText += "\n";
				underlineText += "\n";
			}
			float delta = 0f;
			// A matching delta prints green with a plus above 0.1, red below -0.1 and nothing in
			// between, and is then removed so it does not appear again among the new rows below.
			for (int m = 0; m < deltas.Count; m++)
			{
				if (deltas[m]._type == abilityAssetList[l]._type)
				{
					tempAbility tempAbility = deltas[m];
					delta = tempAbility._value;
					if (delta > 0.1f)
					{
						diffText = diffText + "[c][00ff00]+" + System.Math.Round(delta, 1) + "[-][/c]";
					}
					else if (delta < -0.1f)
					{
						diffText = diffText + "[c][ff0000]" + System.Math.Round(delta, 1) + "[-][/c]";
					}
					else
					{
						diffText += string.Empty;
					}
					deltas.Remove(deltas[m]);
				}
			}
			listedNames.Add(name);
			// A value still positive after the delta prints highlighted. When _max is above 0 and
			// already reached, the capped value is shown with a Max tag. A result of 0 or below
			// prints the whole line in red.
			if (characterAbilityValue + delta > 0f)
			{
				string characterAbilityMax = string.Empty;
				if (abilityAssetList[l]._max <= characterAbilityValue && 0f < abilityAssetList[l]._max)
				{
					characterAbilityValue = abilityAssetList[l]._max;
					characterAbilityMax = " [c][ff00ff][" + Localization.Get("Max") + "][-][/c]";
				}
				totalText = totalText + string.Format(Localization.Get(name), "[c][00ffff]" + System.Math.Round(characterAbilityValue, 1) + "[-][/c]") + characterAbilityMax;
			}
			else
			{
				totalText += string.Format("[c][ff0000]" + Localization.Get(name) + "[-][/c]", System.Math.Round(characterAbilityValue, 1));
			}
			underlineText += "[u]                                                                                           [/u]";
		}
		// Deltas left over are ability types the knight does not have yet, and each gets its own
		// green row.
		for (int n = 0; n < deltas.Count; n++)
		{
			totalText += "\n";
			string abilityKey = ((eAbilityType)deltas[n]._type).ToString();
			totalText += string.Format("[c][00ff00]" + Localization.Get(abilityKey) + "[-][/c]", System.Math.Round(deltas[n]._value, 1));
			diffText = diffText + "\n[c][00ff00]+" + System.Math.Round(deltas[n]._value, 1) + "[-][/c]";
			underlineText += "\n[u]                                                                                           [/u]";
		}
		int bodySet = 0;
		int headSet = 0;
		if (targetKnightPlayer.myEquip.head.IsExist())
		{
			headSet = targetKnightPlayer.myEquip.head.assetEquip._index;
		}
		if (targetKnightPlayer.myEquip.body.IsExist())
		{
			bodySet = targetKnightPlayer.myEquip.body.assetEquip._index;
		}
		// A set bonus needs head and body both worn with the same nonzero _index and a nonzero
		// _setType, which is looked up as an ability code; otherwise the set icon is hidden.
		if (bodySet != 0 && headSet != 0 && bodySet == headSet)
		{
			GameAsset.AssetEquipData assetEquip = targetKnightPlayer.myEquip.head.assetEquip;
			if (assetEquip._setType != 0)
			{
				set_costume.Find("icon_setEquip").gameObject.SetActive(true);
				totalText += "\n";
				int setType = assetEquip._setType;
				GameAsset.AssetAbilityData setAbility = AssetManager.Instance.AbilityList.FindCode(setType);
				string setAbilityKey = ((eAbilityType)setAbility._type).ToString();
				totalText = totalText + "[c][ff00ff](" + Localization.Get("setAbility") + ") " + string.Format(Localization.Get(setAbilityKey) + "[-][/c]", System.Math.Round((float)setAbility._value, 1));
				underlineText += "\n[u]                                                                                           [/u]";
				diffText += "\n";
			}
			else
			{
				set_costume.Find("icon_setEquip").gameObject.SetActive(false);
			}
		}
		else
		{
			set_costume.Find("icon_setEquip").gameObject.SetActive(false);
		}
		Transform totalAbility = pop_char_status.Find("txt_totalAbility");
		totalAbility.GetComponent<UILabel>().text = totalText;
		// The difference label and its animation run only when some difference text was written.
		if (diffText != string.Empty)
		{
			totalAbility.GetChild(0).gameObject.SetActive(true);
			totalAbility.GetChild(0).animation.Play();
			totalAbility.GetChild(0).GetComponent<UILabel>().text = diffText;
		}
		else
		{
			totalAbility.GetChild(0).gameObject.SetActive(false);
		}
		totalAbility.GetChild(1).GetComponent<UILabel>().text = underlineText;
	}

	public void DrawCharStatus()
	{
		// Reloads the selected knight; with no selection every label keeps its old text.
		targetKnightPlayer = KnightManager.Instance.selectPlayer;
		if (!(targetKnightPlayer == null))
		{
			SetTxtTotalAbility(null);
			subMenu.Find("bg_name/icon_job").GetComponent<UISprite>().spriteName = "attribute" + targetKnightPlayer.assetData._attribute;
			string pValue = targetKnightPlayer.levelGrade.ToString();
			// The title key comes from levelGrade and is filled with the job name.
			string text = string.Format(Localization.Get("title" + pValue), Localization.Get("job" + targetKnightPlayer.GetJobIndex()));
			subMenu.Find("bg_name/txt_title").GetComponent<UILabel>().text = text;
			subMenu.Find("bg_name/txt_name").GetComponent<UILabel>().text = targetKnightPlayer.GetCharName();
		}
	}

	public void DrawEquipItem()
	{
		targetKnightPlayer = KnightManager.Instance.selectPlayer;
		if (!(targetKnightPlayer == null))
		{
			UISprite lookIcon1 = set_lookCostume.GetChild(0).GetChild(0).GetComponent<UISprite>();
			UISprite lookIcon2 = set_lookCostume.GetChild(1).GetChild(0).GetComponent<UISprite>();
			UISprite lookIcon3 = set_lookCostume.GetChild(2).GetChild(0).GetComponent<UISprite>();
			UISprite lookIcon4 = set_lookCostume.GetChild(3).GetChild(0).GetComponent<UISprite>();
			// Applies the same code rule as OpenPopupUI to each look slot: 0 shows a dim plus
			// icon, a positive code a full-colour icon and a negative code a darkened one, looked
			// up by absolute value.
			if (targetKnightPlayer.equipCode1 != 0)
			{
				set_lookCostume.GetChild(0).gameObject.SetActive(true);
				lookIcon1.spriteName = AssetManager.Instance.EquipList.FindCode(Mathf.Abs(targetKnightPlayer.equipCode1))._resName;
				if (targetKnightPlayer.equipCode1 > 0)
				{
					lookIcon1.color = Color.white;
				}
				else
				{
					lookIcon1.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
				}
			}
			else
			{
				lookIcon1.color = new Color(0f, 0f, 0f, 0.4f);
				lookIcon1.spriteName = "icon_plus";
			}
			if (targetKnightPlayer.equipCode2 != 0)
			{
				set_lookCostume.GetChild(1).gameObject.SetActive(true);
				lookIcon2.spriteName = AssetManager.Instance.EquipList.FindCode(Mathf.Abs(targetKnightPlayer.equipCode2))._resName;
				if (targetKnightPlayer.equipCode2 > 0)
				{
					lookIcon2.color = Color.white;
				}
				else
				{
					lookIcon2.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
				}
			}
			else
			{
				lookIcon2.color = new Color(0f, 0f, 0f, 0.4f);
				lookIcon2.spriteName = "icon_plus";
			}
			if (targetKnightPlayer.equipCode3 != 0)
			{
				set_lookCostume.GetChild(2).gameObject.SetActive(true);
				lookIcon3.spriteName = AssetManager.Instance.EquipList.FindCode(Mathf.Abs(targetKnightPlayer.equipCode3))._resName;
				if (targetKnightPlayer.equipCode3 > 0)
				{
					lookIcon3.color = Color.white;
				}
				else
				{
					lookIcon3.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
				}
			}
			else
			{
				lookIcon3.color = new Color(0f, 0f, 0f, 0.4f);
				lookIcon3.spriteName = "icon_plus";
			}
			if (targetKnightPlayer.equipCode4 != 0)
			{
				set_lookCostume.GetChild(3).gameObject.SetActive(true);
				lookIcon4.spriteName = AssetManager.Instance.EquipList.FindCode(Mathf.Abs(targetKnightPlayer.equipCode4))._resName;
				if (targetKnightPlayer.equipCode4 > 0)
				{
					lookIcon4.color = Color.white;
				}
				else
				{
					lookIcon4.color = new Color(0.2f, 0.2f, 0.2f, 0.8f);
				}
			}
			else
			{
				lookIcon4.color = new Color(0f, 0f, 0f, 0.4f);
				lookIcon4.spriteName = "icon_plus";
			}
			// Every equipment button is made visible; a filled slot gets its icon, an outline
			// coloured by rarity, a grade star and an upgrade label that appears only above +0.
			for (short slot = 0; slot < ltBtnCostumeItem.Count; slot = (short)(slot + 1))
			{
				ltBtnCostumeItem[slot].gameObject.SetActive(true);
				int slotCode = arrCostumeItemType[slot];
				HiEquipItemData itemSlot = targetKnightPlayer.myEquip.GetItemSlot(slotCode);
				if (itemSlot != null)
				{
					UISprite itemIcon = ltBtnCostumeItem[slot].GetChild(0).GetComponent<UISprite>();
					UISprite itemOutline = ltBtnCostumeItem[slot].GetChild(0).GetChild(0).GetComponent<UISprite>();
					UISprite gradeStar = ltBtnCostumeItem[slot].GetChild(2).GetComponent<UISprite>();
					UILabel upgradeLabel = ltBtnCostumeItem[slot].GetChild(3).GetComponent<UILabel>();
					int upgrade = itemSlot.GetUpgrade();
					if (upgrade > 0)
					{
						upgradeLabel.gameObject.SetActive(true);
						upgradeLabel.text = "+" + upgrade;
					}
					else
					{
						upgradeLabel.gameObject.SetActive(false);
					}
					itemIcon.spriteName = targetKnightPlayer.myEquip.GetSpriteName(slotCode);
					itemOutline.spriteName = itemIcon.spriteName + "_ol";
					itemOutline.color = GameManager.Instance.SetGradeColorEquip(itemSlot.GetRarity());
					gradeStar.spriteName = "star_circle_" + itemSlot.GetGrade();
				}
			}
		}
	}

	private void OnOpenLevelGradeUpUI()
	{
		ShowSubMenu(_on: false);
		SetActiveCostume(_on: false);
		SetActiveStatus(_on: false);
		// The confirm and item buttons are wired on the first open only.
		if (set_levelUp == null)
		{
			set_levelUp = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.LevelGradeUp);
			EventDelegate.Add(set_levelUp.Find("bt_confirm").GetComponent<UIButton>().onClick, LevelGradeUp);
			EventDelegate.Add(set_levelUp.Find("set_cost/bt_item").GetComponent<UIButton>().onClick, OpenPopCombine);
		}
		targetKnightPlayer = KnightManager.Instance.selectPlayer;
		int needItemCodeLevelGrade = KnightManager.Instance.GetNeedItemCodeLevelGrade(targetKnightPlayer.assetData._attribute);
		GameAsset.AssetItemData assetItemData = AssetManager.Instance.ItemList.FindCode(needItemCodeLevelGrade);
		string sprName = assetItemData._sprName;
		int itemCodeCount = GuildItemManager.Instance.GetItemCodeCount(needItemCodeLevelGrade);
		int levelGrade = targetKnightPlayer.levelGrade;
		int medicineCost = BALANCE.CostMedicine(levelGrade);
		// Each rank spans ten levels: rank 3 shows levels 30 to 40 and the titles for rank 3 and
		// rank 4.
		int fromLevel = levelGrade * 10;
		set_levelUp.Find("set_icon/img_item").GetComponent<UISprite>().spriteName = sprName;
		string titleFrom = string.Format(Localization.Get("title" + levelGrade), Localization.Get("job" + targetKnightPlayer.GetJobIndex()));
		string titleTo = string.Format(Localization.Get("title" + (levelGrade + 1)), Localization.Get("job" + targetKnightPlayer.GetJobIndex()));
		set_levelUp.Find("title_from").GetComponent<UILabel>().text = titleFrom;
		set_levelUp.Find("title_to").GetComponent<UILabel>().text = titleTo;
		set_levelUp.Find("num_fromLV").GetComponent<UILabel>().text = fromLevel.ToString();
		set_levelUp.Find("num_toLV").GetComponent<UILabel>().text = (fromLevel + 10).ToString();
		set_levelUp.Find("set_cost/txt_count").GetComponent<UILabel>().text = medicineCost.ToString();
		UILabel countLabel = set_levelUp.Find("set_cost/txt_count").GetComponent<UILabel>();
		// The cost turns red while held medicine is below it, and cyan otherwise.
		if (medicineCost > itemCodeCount)
		{
			countLabel.color = Color.red;
		}
		else
		{
			countLabel.color = Color.cyan;
		}
		countLabel.text = medicineCost.ToString();
		set_levelUp.Find("set_cost/bt_item/img_item").GetComponent<UISprite>().spriteName = sprName;
		set_levelUp.Find("set_cost/bt_item/num_amount").GetComponent<UILabel>().text = itemCodeCount.ToString();
		set_levelUp.Find("set_cost/txt_count/txt_itemTitle").GetComponent<UILabel>().text = GuildItemManager.Instance.GetItemName(assetItemData._code);
		// In the drink tutorial, a knight already above rank 1 completes the step. For a rank-1
		// knight of job index 1, the marker points to the item button when no medicine is held,
		// and to confirm otherwise.
		if (GameManager.Instance.GetTutorialIndex() == (int)eTutorial.drink)
		{
			if (levelGrade > 1)
			{
				GameManager.Instance.CompleteTutorialIndex();
			}
			else if (targetKnightPlayer.GetJobIndex() == 1)
			{
				if (itemCodeCount == 0)
				{
					script_UI_House.Mark_Tutorial(isVisible: true, set_levelUp.Find("set_cost/bt_item"), Vector3.zero);
				}
				else
				{
					script_UI_House.Mark_Tutorial(isVisible: true, set_levelUp.Find("bt_confirm"), Vector3.zero);
				}
			}
		}
	}

	private void OnCloseLevelGradeUpUI()
	{
		ShowSubMenu(_on: true);
		SetActiveCostume(_on: true);
		SetActiveStatus(_on: true);
		// Back on the main screen in the drink tutorial, the marker returns to the rank button for
		// a knight of job index 1.
		if (GameManager.Instance.GetTutorialIndex() == (int)eTutorial.drink && targetKnightPlayer.GetJobIndex() == 1)
		{
			script_UI_House.Mark_Tutorial(isVisible: true, subMenu.Find("bt_levelGrade"), Vector3.zero);
		}
	}

	public void LevelUp()
	{
		targetKnightPlayer = KnightManager.Instance.selectPlayer;
		int tutorialIndex = GameManager.Instance.GetTutorialIndex();
		// A running tutorial (index 0 or more) allows a level-up only on its own step, which is
		// completed here; any other step blocks it with a toast.
		if (tutorialIndex >= 0)
		{
			if (tutorialIndex == (int)eTutorial.knightLevelup)
			{
				GameManager.Instance.CompleteTutorialIndex();
			}
			else
			{
				string letters = Localization.Get("errorMsg_601");
				GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, letters);
				return;
			}
		}
		// Refuses at the level cap, for a cost of 0 or less, and when gold is below the cost; only
		// then is the gold sent as a negative reward together with the knight code.
		if (targetKnightPlayer.level >= targetKnightPlayer.GetMaxLevel())
		{
			string letters2 = Localization.Get("errorMsg_013");
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, letters2);
			return;
		}
		int levelUpCost = BALANCE.CostLevelUp((short)targetKnightPlayer.level);
		if (levelUpCost <= 0)
		{
			return;
		}
		if (GuildManager.Instance.GetGold() < levelUpCost)
		{
			GameManager.Instance.ShortGold();
			return;
		}
		RewardManager.Instance.SetCallbackAction(LevelUp_CB);
		CUserRewardPacket cUserRewardPacket = new CUserRewardPacket();
		cUserRewardPacket.reqType = 24;
		cUserRewardPacket.paramStr = targetKnightPlayer.code.ToString();
		cUserRewardPacket.AddReward(1, 0L, -levelUpCost);
		RewardManager.Instance.Create(cUserRewardPacket, LevelUp_CB);
	}

	private void LevelUp_CB()
	{
		targetKnightPlayer.SetLevelUp();
		targetKnightPlayer.face.GetComponent<Emotion>().EmotionOn(eEmotionKind.smile);
		targetKnightPlayer.body.GetComponent<Animator>().Play("levelUp");
		string pMsg = string.Empty;
		// The before-values are worked back from the new ones: attack rises by _attackPow *
		// _attackRate * 0.1 and HP by a fixed 10. Power 20 and rate 1.5 with attackUI 50 print 47
		// to 50.
		float attackGain = targetKnightPlayer.assetData._attackPow * targetKnightPlayer.assetData._attackRate * 0.1f;
		pMsg = pMsg + string.Format(Localization.Get("alarm_baseAttack"), (int)((int)targetKnightPlayer.attackUI - attackGain), targetKnightPlayer.attackUI) + "\n";
		pMsg += string.Format(Localization.Get("alarm_maxHp"), targetKnightPlayer.maxHp - 10, targetKnightPlayer.maxHp);
		ShowHud(pMsg, new Vector3(0f, 0f, 0f));
		Transform body = targetKnightPlayer.body;
		script_HouseControl.EfOn_Upgrade(body.localPosition + Vector3.up * 3f);
		script_UI_House.RefreshNameCard(targetKnightPlayer);
		RefreshIcons();
		DrawCharStatus();
		// Marks the knight order as changed, so that closing the screen refreshes the slots.
		ChangeSort();
		script_HouseControl.SoundAnyUpgrade();
	}

	public void OpenLevelGgradeUp()
	{
		// At rank 14 or more a toast takes the panel's place, and in the drink tutorial the step
		// is completed as well.
		if (targetKnightPlayer.levelGrade >= 14)
		{
			string letters = Localization.Get("errorMsg_015");
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, letters);
			if (GameManager.Instance.GetTutorialIndex() == (int)eTutorial.drink)
			{
				GameManager.Instance.CompleteTutorialIndex();
			}
		}
		else
		{
			script_UI_House.UIOn_LevelGrade();
		}
	}

	public void CloseLevelGgradeUp()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.LevelGradeUp);
	}

	public void LevelGradeUp()
	{
		int levelGrade = targetKnightPlayer.levelGrade;
		int medicineCost = BALANCE.CostMedicine(levelGrade);
		int needItemCodeLevelGrade = KnightManager.Instance.GetNeedItemCodeLevelGrade(targetKnightPlayer.assetData._attribute);
		int itemCodeCount = GuildItemManager.Instance.GetItemCodeCount(needItemCodeLevelGrade);
		// Only the exact medicine counts here, not the lower grade that RefreshIcons includes; a
		// shortfall shows a toast and sends nothing.
		if (itemCodeCount < medicineCost)
		{
			string letters = Localization.Get("errorMsg_010");
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, letters);
			return;
		}
		RewardManager.Instance.SetCallbackAction(LevelGradeUp_CB);
		CUserRewardPacket cUserRewardPacket = new CUserRewardPacket();
		cUserRewardPacket.reqType = 25;
		cUserRewardPacket.paramStr = targetKnightPlayer.code.ToString();
		cUserRewardPacket.AddReward(20, needItemCodeLevelGrade, -medicineCost);
		RewardManager.Instance.Create(cUserRewardPacket, LevelGradeUp_CB);
	}

	private void LevelGradeUp_CB()
	{
		int pLevelGrade = targetKnightPlayer.levelGrade;
		// The rank is raised locally before the animation, so the message in LevelGradeUpFinish
		// reads the new value.
		targetKnightPlayer.SetLevelGrade(pLevelGrade + 1);
		Transform body = targetKnightPlayer.body;
		Cha_AI_House houseAI = body.GetComponent<Cha_AI_House>();
		// Look weight drops to 0 at once for the drink animation and is set back to 1 in
		// LevelGradeUpFinish.
		houseAI.SetLookWeight(0);
		houseAI.SetLookWeightDirect();
		body.GetComponent<Animator>().Play("drink");
		targetKnightPlayer.face.GetComponent<Emotion>().EmotionOn(eEmotionKind.tired, 5f);
		GameObject.FindWithTag("Player").GetComponent<KnightWorkControl>().PickLevelUpTool();
		CloseLevelGgradeUp();
		StartCoroutine(LevelGradeUpFinish(body, houseAI));
		RefreshIcons();
		ChangeSort();
		if (GameManager.Instance.GetTutorialIndex() == (int)eTutorial.drink)
		{
			GameManager.Instance.CompleteTutorialIndex();
		}
	}

	private IEnumerator LevelGradeUpFinish(Transform _body, Cha_AI_House _script_ai)
	{
		// Input, house control, the close button, the sub-menu and both costume rows are off for
		// 1.8 seconds and then come back in one group.
		GameManager.Instance.DisableInput(pDisable: true);
		script_HouseControl.SetStopControl(_on: true);
		script_UI_House.ShowCloseButton(_bool: false);
		ShowSubMenu(_on: false);
		set_costume.gameObject.SetActive(value: false);
		set_lookCostume.gameObject.SetActive(value: false);
		yield return new WaitForSeconds(1.8f);
		script_HouseControl.SoundAnyUpgrade();
		script_HouseControl.EfOn_Upgrade(_body.position + Vector3.up * 3f);
		_script_ai.SetLookWeight(1);
		script_HouseControl.SetStopControl(_on: false);
		GameManager.Instance.DisableInput(pDisable: false);
		script_UI_House.ShowCloseButton(_bool: true);
		_script_ai.EmotionAction(eEmotionKind.surprise, 5f);
		int pLv = targetKnightPlayer.levelGrade;
		// levelGrade is already raised, so with new rank 4 the message reads 30 to 40 and the
		// evade cooldown compares rank 3 with rank 4.
		int levelCap = pLv * 10;
		string text = string.Format(Localization.Get("alarm_levelGradeUp"), levelCap - 10, levelCap);
		text = text + "\n" + string.Format(Localization.Get("alarm_evade"), BALANCE.CooltimeEvade(pLv - 1), BALANCE.CooltimeEvade(pLv));
		ShowHud(text, Vector3.zero);
		ShowSubMenu(_on: true);
		set_costume.gameObject.SetActive(value: true);
		set_lookCostume.gameObject.SetActive(value: true);
	}

	private void OnStartMaterial()
	{
		set_weaponUpgrade.Find("set_upgrade").gameObject.SetActive(value: false);
	}

	private void OnCloseMaterial()
	{
		// Counts may have changed through combining, so the requirements are drawn again before
		// the upgrade group returns.
		RefreshWeaponUI();
		set_weaponUpgrade.Find("set_upgrade").gameObject.SetActive(value: true);
	}

	private void ShowMaterialUI()
	{
		// The clicked material button's index becomes the life type for every lookup in the popup.
		selectMaterialType = (short)UIButton.current.transform.GetComponent<ButtonHelper>().index;
		script_UI_House.UIOn_PopMaterial();
		// The popup and its go-button listener are set up on the first call only.
		if (pop_material == null)
		{
			pop_material = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Popup_Material);
			EventDelegate.Add(pop_material.Find("bt_go").GetComponent<UIButton>().onClick, WorkNow);
		}
		RefreshMaterialUI();
	}

	private void RefreshMaterialUI()
	{
		pop_material.Find("bt_go/icon").GetComponent<UISprite>().spriteName = "houseicon" + selectMaterialType;
		Transform transform = pop_material.GetChild(0);
		// Row i shows sprite item_<type><i+1> and the count of code 10001100 + 100*i + type; for
		// type 2, row 3 reads code 10001402. Rows 1 to 5 open the combine popup, and row 0 gets no
		// combine listener.
		for (int i = 0; i < 6; i++)
		{
			Transform child = transform.GetChild(i);
			if (i != 0)
			{
				EventDelegate.Add(child.GetComponent<UIButton>().onClick, OpenPopCombine);
			}
			child.GetChild(0).GetComponent<UISprite>().spriteName = "item_" + selectMaterialType + (i + 1);
			int itemCodeCount = GuildItemManager.Instance.GetItemCodeCount(10001100 + i * 100 + selectMaterialType);
			child.GetChild(1).GetComponent<UILabel>().text = itemCodeCount.ToString();
		}
	}

	private void SetCostUI()
	{
	}

	private void OpenPopCombine()
	{
		script_UI_House.UIOn_PopCombine();
		// The combine popup's three buttons are wired on the first open only.
		if (pop_combine == null)
		{
			pop_combine = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.Popup_Combine);
			EventDelegate.Add(pop_combine.Find("bt_combine").GetComponent<UIButton>().onClick, CombineConfirm);
			EventDelegate.Add(pop_combine.Find("bt_combine2").GetComponent<UIButton>().onClick, CombineConfirm10);
			EventDelegate.Add(pop_combine.Find("bt_go").GetComponent<UIButton>().onClick, WorkNow);
		}
		// The open panel decides the mode: rank-up combines medicine, and weapon upgrade combines
		// the material whose grade is the clicked button index.
		if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.LevelGradeUp))
		{
			OpenPopCombine_Medicine();
		}
		else if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.UpgradeWeapon))
		{
			combineMaterialGrade = (short)UIButton.current.transform.GetComponent<ButtonHelper>().index;
			OpenPopCombine_Material();
		}
	}

	public void OpenPopCombine_Material()
	{
		// The source is the selected grade and the result the next grade of the same life type.
		GameAsset.AssetItemData toItemData = AssetManager.Instance.ItemList.FindGradeAndLifeType((short)(combineMaterialGrade + 1), selectMaterialType);
		GameAsset.AssetItemData fromItemData = AssetManager.Instance.ItemList.FindGradeAndLifeType(combineMaterialGrade, selectMaterialType);
		int fromItemCount = GuildItemManager.Instance.GetItemCodeCount(fromItemData._code);
		int toItemCount = GuildItemManager.Instance.GetItemCodeCount(toItemData._code);
		string toSprite = toItemData._sprName;
		string fromSprite = fromItemData._sprName;
		Transform fromItems = pop_combine.Find("img_item_from");
		Transform toItem = pop_combine.Find("img_item_to");
		// Five source icons light up, one per held item; the count reads held / 5 and turns red
		// below 5.
		for (int i = 0; i < 5; i++)
		{
			UISprite fromIcon = fromItems.GetChild(i).GetComponent<UISprite>();
			fromIcon.spriteName = fromSprite;
			if (i < fromItemCount)
			{
				fromIcon.color = Color.white;
			}
			else
			{
				fromIcon.color = new Color(0f, 0f, 0f, 0.4f);
			}
		}
		Transform fromCountLabel = fromItems.Find("txt_count");
		if (fromItemCount < 5)
		{
			fromCountLabel.GetComponent<UILabel>().text = "[c][ff0000]" + fromItemCount + "[-][/c] / " + 5;
		}
		else
		{
			fromCountLabel.GetComponent<UILabel>().text = fromItemCount + " / " + 5;
		}
		fromCountLabel.GetChild(0).GetComponent<UILabel>().text = GuildItemManager.Instance.GetItemName(fromItemData._code);
		string pText = GuildItemManager.Instance.GetItemName(toItemData._code);
		toItem.GetComponent<UISprite>().spriteName = toSprite;
		toItem.GetChild(0).GetComponent<UILabel>().text = toItemCount.ToString();
		toItem.GetChild(1).GetComponent<UISprite>().spriteName = "star_circle_" + toItemData._grade;
		pop_combine.Find("txt_title").GetComponent<UILabel>().text = pText + " " + Localization.Get("Combine");
		pop_combine.Find("bt_go/icon").GetComponent<UISprite>().spriteName = "houseicon" + selectMaterialType;
		// The gold cost depends on the source grade.
		pop_combine.Find("num_upgrade").GetComponent<UILabel>().text = BALANCE.CostCombine(fromItemData._grade).ToString();
	}

	public void OpenPopCombine_Medicine()
	{
		int needItemCodeLevelGrade = KnightManager.Instance.GetNeedItemCodeLevelGrade(targetKnightPlayer.assetData._attribute);
		// The source is the medicine 100 codes below the needed one. The result gets no grade
		// star, and the go button uses houseicon5, the action number WorkNow sends from the
		// rank-up panel.
		int code = needItemCodeLevelGrade - 100;
		int fromItemCount = GuildItemManager.Instance.GetItemCodeCount(code);
		int toItemCount = GuildItemManager.Instance.GetItemCodeCount(needItemCodeLevelGrade);
		GameAsset.AssetItemData toItemData = AssetManager.Instance.ItemList.FindCode(needItemCodeLevelGrade);
		GameAsset.AssetItemData fromItemData = AssetManager.Instance.ItemList.FindCode(code);
		string toSprite = toItemData._sprName;
		string fromSprite = fromItemData._sprName;
		Transform fromItems = pop_combine.Find("img_item_from");
		Transform toItem = pop_combine.Find("img_item_to");
		for (int i = 0; i < 5; i++)
		{
			UISprite fromIcon = fromItems.GetChild(i).GetComponent<UISprite>();
			fromIcon.spriteName = fromSprite;
			if (i < fromItemCount)
			{
				fromIcon.color = Color.white;
			}
			else
			{
				fromIcon.color = new Color(0f, 0f, 0f, 0.4f);
			}
		}
		Transform fromCountLabel = fromItems.Find("txt_count");
		if (fromItemCount < 5)
		{
			fromCountLabel.GetComponent<UILabel>().text = "[c][ff0000]" + fromItemCount + "[-][/c] / " + 5;
		}
		else
		{
			fromCountLabel.GetComponent<UILabel>().text = fromItemCount + " / " + 5;
		}
		fromCountLabel.GetChild(0).GetComponent<UILabel>().text = GuildItemManager.Instance.GetItemName(fromItemData._code);
		string pText = GuildItemManager.Instance.GetItemName(toItemData._code);
		toItem.GetComponent<UISprite>().spriteName = toSprite;
		toItem.GetChild(0).GetComponent<UILabel>().text = toItemCount.ToString();
		toItem.GetChild(1).GetComponent<UISprite>().spriteName = string.Empty;
		pop_combine.Find("txt_title").GetComponent<UILabel>().text = pText + " " + Localization.Get("Combine");
		pop_combine.Find("bt_go/icon").GetComponent<UISprite>().spriteName = "houseicon5";
		pop_combine.Find("num_upgrade").GetComponent<UILabel>().text = BALANCE.CostCombine(fromItemData._grade).ToString();
		if (GameManager.Instance.GetTutorialIndex() == (int)eTutorial.drink)
		{
			// In the drink tutorial, a knight of job index 1 with no needed medicine is pointed at
			// the combine button, and otherwise the marker is hidden.
			if (GuildItemManager.Instance.GetItemCodeCount(needItemCodeLevelGrade) == 0 && targetKnightPlayer.GetJobIndex() == 1)
			{
				script_UI_House.Mark_Tutorial(isVisible: true, pop_combine.Find("bt_combine"), Vector3.zero);
			}
			else
			{
				script_UI_House.Mark_Tutorial(isVisible: false, null, Vector3.zero);
			}
		}
	}

	private void OnClosePopCombine()
	{
		// Back in the drink tutorial, the marker returns to the item button while medicine is
		// still short, and to confirm once it is enough.
		if (GameManager.Instance.GetTutorialIndex() == (int)eTutorial.drink && targetKnightPlayer.GetJobIndex() == 1)
		{
			int needItemCodeLevelGrade = KnightManager.Instance.GetNeedItemCodeLevelGrade(targetKnightPlayer.assetData._attribute);
			int itemCodeCount = GuildItemManager.Instance.GetItemCodeCount(needItemCodeLevelGrade);
			if (itemCodeCount < BALANCE.CostMedicine(targetKnightPlayer.levelGrade))
			{
				script_UI_House.Mark_Tutorial(isVisible: true, set_levelUp.Find("set_cost/bt_item"), Vector3.zero);
			}
			else
			{
				script_UI_House.Mark_Tutorial(isVisible: true, set_levelUp.Find("bt_confirm"), Vector3.zero);
			}
		}
	}

	public void CombineConfirm10()
	{
		// The same dispatch as CombineConfirm, with an amount of 10.
		if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.LevelGradeUp))
		{
			CombineMedicineConfirm(10);
		}
		else if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.UpgradeWeapon))
		{
			CombineMaterialConfirm(10);
		}
	}

	public void CombineConfirm()
	{
		if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.LevelGradeUp))
		{
			CombineMedicineConfirm();
		}
		else if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.UpgradeWeapon))
		{
			CombineMaterialConfirm();
		}
	}

	private void CombineMaterialConfirm(int _amount = 1)
	{
		// Grade 0 or a missing asset sends nothing.
		if (combineMaterialGrade != 0)
		{
			GameAsset.AssetItemData assetItemData = AssetManager.Instance.ItemList.FindGradeAndLifeType(combineMaterialGrade, selectMaterialType);
			if (assetItemData != null)
			{
				HiGuildItem pItem = GuildItemManager.Instance.GetItemCode(assetItemData._code);
				RewardManager.Instance.SetCallbackAction(CombineMaterial_CB);
				GuildItemManager.Instance.CombineItem(pItem, _amount, CombineMaterial_CB);
			}
		}
	}

	private void CombineMaterial_CB()
	{
		// Refreshes both the material list and the combine popup so that the new counts show.
		RefreshMaterialUI();
		OpenPopCombine_Material();
	}

	private void CombineMedicineConfirm(int _amount = 1)
	{
		int needItemCodeLevelGrade = KnightManager.Instance.GetNeedItemCodeLevelGrade(targetKnightPlayer.assetData._attribute);
		// Combines from the lower medicine, 100 codes below the needed one.
		needItemCodeLevelGrade -= 100;
		RewardManager.Instance.SetCallbackAction(CombineMedicine_CB);
		GuildItemManager.Instance.CombineItem(GuildItemManager.Instance.GetItemCode(needItemCodeLevelGrade), _amount, CombineMedicine_CB);
	}

	private void CombineMedicine_CB()
	{
		// Redraws the combine popup, the rank-up panel and the sub-menu icons with the new counts;
		// OnOpenLevelGradeUpUI also runs its tutorial marking again.
		OpenPopCombine_Medicine();
		OnOpenLevelGradeUpUI();
		RefreshIcons();
	}

	public void OpenWeaponUpgrade()
	{
		script_UI_House.UIOn_WeaponUpgrade();
	}

	public void CloseWeaponUpgrade()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.UpgradeWeapon);
	}

	private void OnOpenWeaponUI()
	{
		// The first open wires the four material buttons to ShowMaterialUI and the upgrade button
		// to WeaponUpgrade.
		if (set_weaponUpgrade == null)
		{
			set_weaponUpgrade = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.UpgradeWeapon);
			for (int i = 0; i < 4; i++)
			{
				Transform transform = set_weaponUpgrade.Find("set_upgrade/set_materials");
				EventDelegate.Add(transform.GetChild(i).GetComponent<UIButton>().onClick, ShowMaterialUI);
			}
			EventDelegate.Add(set_weaponUpgrade.Find("set_upgrade/bt_upgrade").GetComponent<UIButton>().onClick, WeaponUpgrade);
		}
		// Hides the main panels, moves the camera, shows the weapon alone on weaponParent and
		// turns the knight to look at it.
		OffAllSet(_on: false);
		script_UI_House.MoveCam_chaInfo(-2.8f);
		weaponParent.gameObject.SetActive(true);
		CharacterManager.Instance.ShowWeaponOnly(targetKnightPlayer, weaponParent.GetChild(0), _bool: true);
		targetKnightPlayer.body.GetComponent<Cha_AI_House>().SetLookObj(weaponParent);
		RefreshWeaponUI();
	}

	private void OnCloseWeaponUI()
	{
		// Reverses OnOpenWeaponUI: the panels come back, the camera returns to 0, the weapon is
		// hidden and the knight looks at the extra camera again.
		OffAllSet(_on: true);
		script_UI_House.MoveCam_chaInfo(0f);
		weaponParent.gameObject.SetActive(false);
		CharacterManager.Instance.ShowWeaponOnly(targetKnightPlayer, weaponParent.GetChild(0), _bool: false, _itemCheck: false);
		targetKnightPlayer.body.GetComponent<Cha_AI_House>().SetLookObj(script_UI_House.cam_extra);
		if (GameManager.Instance.GetTutorialIndex() == (int)eTutorial.weaponUpgrade)
		{
			script_UI_House.Mark_Tutorial(isVisible: true, subMenu.Find("bt_craft"), Vector3.zero);
		}
	}

	private int GetWeaponLevelIndex(KnightPlayer _knightPlayer, int _plusLevel)
	{
		// Returns the +N shown on the weapon at weaponLevel + _plusLevel, or 0 when no asset
		// exists for that level.
		int level = _knightPlayer.weaponLevel + _plusLevel;
		GameAsset.AssetKnightWeapon assetKnightWeapon = AssetManager.Instance.KnightWeapon.Find(level);
		if (assetKnightWeapon == null)
		{
			return 0;
		}
		return assetKnightWeapon._levelIndex;
	}

	private void RefreshWeaponUI()
	{
		targetKnightPlayer = KnightManager.Instance.selectPlayer;
		string jobName = targetKnightPlayer.GetJobName();
		int weaponLevel = targetKnightPlayer.GetWeaponLevel();
		GameAsset.AssetKnightWeapon data = AssetManager.Instance.KnightWeapon.Find(weaponLevel);
		// With no asset for the current level, the panel is left unchanged.
		if (data == null)
		{
			return;
		}
		int equipGrade = data._equipGrade;
		string letters = Localization.Get("equipName_weapon_" + jobName + equipGrade);
		if (data._levelIndex > 0)
		{
			letters = letters + " +" + data._levelIndex;
		}
		set_weaponUpgrade.Find("txt_weaponName").GetComponent<UILabel>().text = letters;
		set_weaponUpgrade.Find("icon_grade/spr_star").GetComponent<UISprite>().spriteName = "star_line_" + equipGrade;
		set_weaponUpgrade.Find("icon_grade/num_upgrade").GetComponent<UILabel>().text = "+ " + data._levelIndex;
		Transform materials = set_weaponUpgrade.Find("set_upgrade/set_materials");
		// At 59 or more the upgrade group gives way to the max group. Below it each of the four
		// materials is drawn with a flag saying whether lower grades could cover it.
		if (weaponLevel >= 59)
		{
			set_weaponUpgrade.Find("set_upgrade").gameObject.SetActive(value: false);
			set_weaponUpgrade.Find("set_maxLevel").gameObject.SetActive(value: true);
		}
		else
		{
			set_weaponUpgrade.Find("set_upgrade").gameObject.SetActive(value: true);
			set_weaponUpgrade.Find("set_maxLevel").gameObject.SetActive(value: false);
			bool pCombinePossible = IsExistWeaponUpgradeItem_Detail(data._needItemCode1, data._needItemCount1);
			bool pCombinePossible2 = IsExistWeaponUpgradeItem_Detail(data._needItemCode2, data._needItemCount2);
			bool pCombinePossible3 = IsExistWeaponUpgradeItem_Detail(data._needItemCode3, data._needItemCount3);
			bool pCombinePossible4 = IsExistWeaponUpgradeItem_Detail(data._needItemCode4, data._needItemCount4);
			DrawUpgradeMaterial(materials.GetChild(0), data._needItemCode1, data._needItemCount1, pCombinePossible);
			DrawUpgradeMaterial(materials.GetChild(1), data._needItemCode2, data._needItemCount2, pCombinePossible2);
			DrawUpgradeMaterial(materials.GetChild(2), data._needItemCode3, data._needItemCount3, pCombinePossible3);
			DrawUpgradeMaterial(materials.GetChild(3), data._needItemCode4, data._needItemCount4, pCombinePossible4);
		}
		Transform skills = set_weaponUpgrade.Find("set_char_skill");
		// Three skill rows: row 0 is the basic attack, showing weapon level + 1 and a sprite
		// chosen by skill level; row 1 is the ultimate; row 2 is the extra skill, showing its
		// level. A skill level of 0 shows the lock icon.
		for (int i = 0; i < 3; i++)
		{
			Transform child = skills.GetChild(i).GetChild(0);
			Transform child2 = skills.GetChild(i).GetChild(1);
			Transform child3 = skills.GetChild(i).GetChild(2);
			int skillLevel = targetKnightPlayer.GetSkillLevel(i);
			if (skillLevel > 0)
			{
				if (i == 0)
				{
					child.GetChild(0).GetComponent<UILabel>().text = (weaponLevel + 1).ToString();
					child.GetComponent<UISprite>().spriteName = "attack_" + jobName + skillLevel;
				}
				else
				{
					if (i == 2)
					{
						child.GetChild(0).GetComponent<UILabel>().text = skillLevel.ToString();
					}
					child.GetComponent<UISprite>().spriteName = "skill_" + jobName + (i + 1);
				}
				child.GetChild(0).gameObject.SetActive(true);
			}
			else
			{
				child.GetComponent<UISprite>().spriteName = "icon_lock";
				child.GetChild(0).gameObject.SetActive(false);
			}
			child2.GetComponent<UILabel>().text = Localization.Get("skillName_" + jobName + i + string.Empty);
			float skillValue = 1f;
			switch (i)
			{
			case 0:
				skillValue = data._attackPoint;
				break;
			case 1:
				skillValue = targetKnightPlayer.assetData._ultimateSkillPow * 100f;
				break;
			// The extra skill's level is floored at 1 for its value: _exSkillPow 0.5 and
			// _exSkillUpgrade 0.1 at level 3 give (0.5 + 0.2) * 100 = 70, and a locked skill shows
			// the level-1 value, 50.
			case 2:
			{
				int shownSkillLevel = skillLevel;
				shownSkillLevel = Mathf.Max(shownSkillLevel, 1);
				skillValue = (targetKnightPlayer.assetData._exSkillPow + targetKnightPlayer.assetData._exSkillUpgrade * (shownSkillLevel - 1)) * 100f;
				break;
			}
			}
			string text = Localization.Get("skillInfo_" + jobName + i + string.Empty);
			// The value is cut to an int before it is put into the text.
			text = string.Format(text, "[c][00ffff]" + (int)skillValue + "[-][/c]");
			child3.GetComponent<UILabel>().text = text;
			if (GameManager.Instance.GetTutorialIndex() == (int)eTutorial.weaponUpgrade)
			{
				script_UI_House.Mark_Tutorial(isVisible: true, set_weaponUpgrade.Find("set_upgrade/bt_upgrade"), Vector3.zero);
			}
		}
	}

	private bool IsExistWeaponUpgradeItem_Detail(int needItemCode, int needItemCount)
	{
		// Checks whether items of the same life type, at the needed grade and below, add up to the
		// requirement, counting a grade g item as 5^(g-1) points. Two needed at grade 3 are 50
		// points; holding 10 grade 1, 4 grade 2 and 1 grade 3 gives 10 + 20 + 25 = 55, so true.
		// Code 0 gives false, count 0 gives true and an unknown code gives false.
		if (needItemCode == 0)
		{
			return false;
		}
		if (needItemCount == 0)
		{
			return true;
		}
		GameAsset.AssetItemData assetItemData = AssetManager.Instance.ItemList.FindCode(needItemCode);
		if (assetItemData == null)
		{
			return false;
		}
		int grade = assetItemData._grade;
		int lifeType = assetItemData._lifeType;
		int needPoint = needItemCount * (int)Mathf.Pow(5f, grade - 1);
		int myPoint = 0;
		for (int i = 0; i < grade; i++)
		{
			GameAsset.AssetItemData assetItemData2 = AssetManager.Instance.ItemList.FindGradeAndLifeType((short)(i + 1), (short)lifeType);
			int itemCount = GuildItemManager.Instance.GetItemCount(assetItemData2._code);
			myPoint += itemCount * (int)Mathf.Pow(5f, i);
		}
		Debug.Log("needPoint : " + needPoint + "   myPoint : " + myPoint);
		if (myPoint >= needPoint)
		{
			return true;
		}
		return false;
	}

	public void WeaponUpgrade()
	{
		int tutorialIndex = GameManager.Instance.GetTutorialIndex();
		// Follows the same tutorial rule as LevelUp, with the weapon-upgrade step as the only one
		// allowed.
		if (tutorialIndex >= 0)
		{
			if (tutorialIndex == (int)eTutorial.weaponUpgrade)
			{
				GameManager.Instance.CompleteTutorialIndex();
			}
			else
			{
				string letters = Localization.Get("errorMsg_601");
				GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, letters);
				return;
			}
		}
		// IsExistWeaponUpgradeItem decides whether the upgrade can go ahead; the four required
		// items for the current level are then sent as negative entries.
		if (!targetKnightPlayer.IsExistWeaponUpgradeItem())
		{
			string letters2 = Localization.Get("errorMsg_017");
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, letters2);
			return;
		}
		int weaponLevel = targetKnightPlayer.weaponLevel;
		GameAsset.AssetKnightWeapon assetKnightWeapon = AssetManager.Instance.KnightWeapon.Find(weaponLevel);
		if (assetKnightWeapon != null)
		{
			RewardManager.Instance.SetCallbackAction(WeaponUpgrade_CB);
			CUserRewardPacket cUserRewardPacket = new CUserRewardPacket();
			cUserRewardPacket.reqType = 43;
			cUserRewardPacket.isSave = true;
			cUserRewardPacket.showUI = true;
			cUserRewardPacket.paramStr = targetKnightPlayer.code.ToString();
			cUserRewardPacket.AddReward(20, assetKnightWeapon._needItemCode1, -assetKnightWeapon._needItemCount1);
			cUserRewardPacket.AddReward(20, assetKnightWeapon._needItemCode2, -assetKnightWeapon._needItemCount2);
			cUserRewardPacket.AddReward(20, assetKnightWeapon._needItemCode3, -assetKnightWeapon._needItemCount3);
			cUserRewardPacket.AddReward(20, assetKnightWeapon._needItemCode4, -assetKnightWeapon._needItemCount4);
			RewardManager.Instance.Create(cUserRewardPacket, WeaponUpgrade_CB);
		}
	}

	private void WeaponUpgrade_CB()
	{
		// A false result shows the max toast and skips the redraw; otherwise the weapon model,
		// both panels and the effect are refreshed.
		bool leveledUp = targetKnightPlayer.AddWeaponLevel();
		if (!leveledUp)
		{
			string letters = Localization.Get("errorMsg_015");
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, letters);
			return;
		}
		CharacterManager.Instance.SetWeapon(targetKnightPlayer, weaponParent.GetChild(0));
		RefreshWeaponUI();
		RefreshIcons();
		DrawCharStatus();
		StartCoroutine(Ef_WeaponUpgrade());
	}

	private void ShowHud(string _txt, Vector3 _pos)
	{
		// Shows the text as a short toast.
		GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST_SHORT, _txt);
	}

	private IEnumerator Ef_WeaponUpgrade()
	{
		GameManager.Instance.DisableInput(pDisable: true);
		script_HouseControl.SetStopControl(_on: true);
		set_weaponUpgrade.Find("set_upgrade/bt_upgrade").gameObject.SetActive(value: false);
		Transform set_materials = set_weaponUpgrade.Find("set_upgrade/set_materials");
		set_materials.gameObject.SetActive(value: false);
		// The four material icons are handed to the emitter while the materials group is hidden.
		Transform[] spr = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			spr[i] = set_materials.GetChild(i).GetChild(0);
		}
		set_weaponUpgrade.Find("ef_upgrade").GetComponent<Emitter_spr>().SetSpr(spr);
		yield return new WaitForSeconds(0.6f);
		script_HouseControl.SoundAnyUpgrade();
		Transform body = targetKnightPlayer.body;
		script_HouseControl.EfOn_Upgrade(body.localPosition + Vector3.up * 6f);
		targetKnightPlayer.face.GetComponent<Emotion>().EmotionOn(eEmotionKind.smile);
		// weaponLevel has already been raised, so the asset at level - 1 gives the old attack and
		// the asset at level the new one.
		GameAsset.AssetKnightWeapon pWeaponAsset_old = AssetManager.Instance.KnightWeapon.Find(targetKnightPlayer.weaponLevel - 1);
		int oldWeaponAtk = pWeaponAsset_old._attackPoint;
		GameAsset.AssetKnightWeapon pWeaponAsset_new = AssetManager.Instance.KnightWeapon.Find(targetKnightPlayer.weaponLevel);
		int newWeaponAtk = pWeaponAsset_new._attackPoint;
		string txt = string.Format(Localization.Get("alarm_weaponAttack"), oldWeaponAtk, newWeaponAtk);
		ShowHud(txt, new Vector3(-300f, 0f, 0f));
		set_weaponUpgrade.Find("set_upgrade/bt_upgrade").gameObject.SetActive(value: true);
		set_materials.gameObject.SetActive(value: true);
		GameManager.Instance.DisableInput(pDisable: false);
		script_HouseControl.SetStopControl(_on: false);
	}

	private void DrawUpgradeMaterial(Transform pBtItem, int itemCode, int itemCount, bool _combinePossible)
	{
		// A missing child or an unknown item code leaves the button as it was.
		if (!(pBtItem == null))
		{
			GameAsset.AssetItemData assetItemData = AssetManager.Instance.ItemList.FindCode(itemCode);
			if (assetItemData != null)
			{
				pBtItem.Find("img_item").GetComponent<UISprite>().spriteName = assetItemData._sprName;
				pBtItem.Find("num_amount").GetComponent<UILabel>().text = itemCount.ToString();
				pBtItem.Find("icon_grade").GetComponent<UISprite>().spriteName = "star_circle_" + assetItemData._grade;
				// The count is white when enough of the exact item is held and red otherwise. The
				// combine icon shows only when the exact item is short but the flag from
				// IsExistWeaponUpgradeItem_Detail says lower grades could cover it.
				if (GuildItemManager.Instance.GetItemCodeCount(itemCode) >= itemCount)
				{
					pBtItem.Find("num_amount").GetComponent<UILabel>().color = Color.white;
					_combinePossible = false;
				}
				else
				{
					pBtItem.Find("num_amount").GetComponent<UILabel>().color = Color.red;
				}
				pBtItem.Find("icon_combine").gameObject.SetActive(_combinePossible);
			}
		}
	}

	public void WorkNow()
	{
		// The open panel picks the house action: 5 for rank-up, the selected material type for
		// weapon upgrade, and 0 otherwise. The weapon preview is hidden first, then all UI is
		// closed and the character action starts.
		int buildingAction = 0;
		if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.LevelGradeUp))
		{
			buildingAction = 5;
		}
		else if (DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.UpgradeWeapon))
		{
			CharacterManager.Instance.ShowWeaponOnly(targetKnightPlayer, weaponParent.GetChild(0), _bool: false, _itemCheck: false);
			buildingAction = selectMaterialType;
		}
		DordeRex.Singleton<UI_Control>.Instance.CloseAllUI();
		GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>().ButtonCharacterAction(buildingAction, false);
	}

	public void AutoEquip()
	{
		int job = targetKnightPlayer.assetData._job;
		int sex = targetKnightPlayer.assetData._sex;
		// For each of the five slot types, picks the candidate whose first ability scores highest
		// (value times rarity factor plus upgrade times _lvupValue) and equips it.
		for (int i = 0; i < 5; i++)
		{
			BetterList<HiEquipItemData> betterList = new BetterList<HiEquipItemData>();
			int slotType = 0;
			switch (i)
			{
			case 0:
				betterList = InvenManager.Instance.headList;
				slotType = 11;
				break;
			case 1:
				betterList = InvenManager.Instance.bodyList;
				slotType = 12;
				break;
			case 2:
				betterList = InvenManager.Instance.accessoryList;
				slotType = 13;
				break;
			case 3:
				betterList = InvenManager.Instance.petList;
				slotType = 14;
				break;
			case 4:
				betterList = InvenManager.Instance.wingList;
				slotType = 15;
				break;
			}
			float bestValue = 0f;
			HiEquipItemData best = null;
			int size = betterList.size;
			for (int j = 0; j < size; j++)
			{
				HiEquipItemData candidate = betterList[j];
				int jobType = candidate.GetJobType();
				int sexType = candidate.GetSexType();
				// jobType 0 allows any job but then needs sexType -1 or the knight's sex; a
				// nonzero jobType must equal the knight's job and skips the sex test.
				if (jobType == 0)
				{
					if (sexType != -1 && sexType != sex)
					{
						continue;
					}
				}
				else if (jobType != job)
				{
					continue;
				}
				// Items tied to another knight are skipped; knightCode 0 or this knight's code is
				// allowed.
				if (candidate.Data.knightCode != 0 && candidate.Data.knightCode != targetKnightPlayer.code)
				{
					continue;
				}
				float value = candidate.abilityList[0]._value * BALANCE.RarityValue(candidate.assetEquip._rarity) + (float)(candidate.GetUpgrade() * candidate.abilityList[0]._lvupValue);
				// The strict comparison starts from 0, so a slot where no candidate scores above 0
				// is left as it is, and the first of equal scores wins.
				if (value > bestValue)
				{
					bestValue = value;
					best = candidate;
				}
			}
			if (best != null)
			{
				InvenManager.Instance.SetKnightEquip(targetKnightPlayer.code, slotType, best.GetID(), bAutoLack: true);
			}
		}
		DrawEquipItem();
		SetTxtTotalAbility(null);
	}

	public void UnEquipAll()
	{
		// Nothing is unequipped while the knight is in a raid.
		if (targetKnightPlayer.enterRaid)
		{
			string letters = Localization.Get("errorMsg_031");
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, letters);
			return;
		}
		// Covers slot types 11 through 15, the same set as arrCostumeItemType.
		for (int i = 11; i < 16; i++)
		{
			InvenManager.Instance.KnightEqiupCancel(targetKnightPlayer.code, i, bRefresh: true, bAutoLack: true);
		}
		DrawUI();
		ChangeSort();
	}
}
