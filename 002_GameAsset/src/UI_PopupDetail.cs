/*
 * Drives the item detail popup. Awake caches child objects by fixed path names, and OnOpenPopupUI
 * hides every part through DefaultPopupUI. Callers then turn on the title, texts, icon, portrait,
 * ability lines and buttons with the Set methods, which also store the callback each action button
 * runs. The button handler methods invoke those stored delegates, skipping null ones. Lock,
 * visible, shop, book and share act directly on other windows. OnClosePopupUI tells the open
 * equipment or knight window that the popup closed, and ChattingShare posts a markup link for the
 * current equip code to chat and opens the chat UI.
 */
using UnityEngine;
using DordeRex;
using TalvoLio;

public class UI_PopupDetail : MonoBehaviour
{
	
	/// <summary>
	/// Equip code that ChattingShare links to; it is set only through SetEquipItemCode and stays 0
	/// until then.
	/// </summary>
	int equipCode;

	
	UILabel 	pTitleStr;
	UILabel 	pInfoStr;
	UILabel 	pErrorStr;
	UISprite 	pItemIcon;
	UISprite 	pItemIconOl;
	UISprite 	pItemGrade;
	UILabel		pItemUpgrade;
	
	Transform 	pBtnEquip;
	Transform 	pBtnSell;
	Transform 	pBtnDissolve;
	Transform 	pBtnUnEquip;
	Transform 	pBtnCombine;
	Transform 	pBtnCompose;
	
	Transform 	pBtnUpgrade;
	
	Transform	pBtnShop;
	Transform	pBtnBook;
	
	Transform	pBtnPolishing;
	Transform	pBtnExtraction;
	
	Transform	pBtnShare;
	Transform	pBtnLock;
	Transform 	pBtnVisible;
	
	Transform 	pBtnExit;
	
	Transform	portrait;
	UISprite 	bg;
	
	
	/// <summary>
	/// One label per eAbility value below NONE, taken in order from the children of txt_ability.
	/// </summary>
	UILabel[]   pAbilStr;
	
	/// <summary>
	/// Stored by the matching Set method and invoked by the handler methods; null means the button
	/// does nothing.
	/// </summary>
	OnButtonDelegate fpEquipBtn;
	OnButtonDelegate fpSellBtn;
	OnButtonDelegate fpDissolveBtn;
	OnButtonDelegate fpUnEquipBtn;
	OnButtonDelegate fpCombineBtn;
	OnButtonDelegate fpCombineBtn10;
	OnButtonDelegate fpComposeBtn;
	
	OnButtonDelegate fpUpgradeBtn;
	
	OnButtonDelegate fpPolishingBtn;
	OnButtonDelegate fpExtractionBtn;
	OnButtonDelegate fpLockBtn;
	OnButtonDelegate fpVisibleBtn;
	
	Transform myTransform;
	
	/// <summary>
	/// Number of SetAbilityText calls since the last reset. It drives the vertical layout of the
	/// ability labels.
	/// </summary>
	int count_ability;
	
	void Awake()
	{
		// Array size comes from the enum, so txt_ability needs at least (int)eAbility.NONE
		// children or GetChild fails in the loop below.
		pAbilStr = new UILabel[(int)eAbility.NONE];
		
		myTransform = transform;
		
		pTitleStr			= myTransform.Find("txt_title").GetComponent<UILabel>();
		pInfoStr			= myTransform.Find("txt_info").GetComponent<UILabel>();
		pErrorStr 			= myTransform.Find("txt_error").GetComponent<UILabel>();
		pItemIcon 			= myTransform.Find("img_item").GetComponent<UISprite>();
		pItemIconOl 		= myTransform.Find("img_item/ol").GetComponent<UISprite>();
		pItemGrade 			= myTransform.Find("icon_star").GetComponent<UISprite>();
		// The upgrade label is a child of the item icon, so it is hidden whenever the icon is.
		pItemUpgrade		= pItemIcon.transform.Find("num_upgrade").GetComponent<UILabel>();
		
		pBtnEquip			= myTransform.Find("bt_equip");
		pBtnSell			= myTransform.Find("bt_sell");
		pBtnDissolve		= myTransform.Find("bt_dissolve");
		pBtnUnEquip			= myTransform.Find("bt_equip_cancel");
		pBtnCombine			= myTransform.Find("set_combine");
		pBtnCompose			= myTransform.Find("bt_compose");
		
		pBtnUpgrade 		= myTransform.Find("bt_upgrade");
		
		pBtnShop			= myTransform.Find("bt_shop");
		pBtnBook			= myTransform.Find("bt_book");
		
		pBtnPolishing 		= myTransform.Find("bt_polishing");
		pBtnExtraction 		= myTransform.Find("bt_extraction");
		
		pBtnShare			= myTransform.Find("bt_share");
		pBtnLock			= myTransform.Find("bt_lock");
		pBtnVisible			= myTransform.Find("bt_visible");
	
		pBtnExit 			= myTransform.Find("bt_back");
		
		bg			 		= myTransform.Find("bg").GetComponent<UISprite>();
		
		portrait	= myTransform.Find("portrait");
		
		Transform ability	= myTransform.Find("txt_ability");
		
		for(int i = 0; i < (int)eAbility.NONE; i++)
		{
			pAbilStr[i] = ability.GetChild(i).GetComponent<UILabel>();
		}
	}
	
	void OnOpenPopupUI()
	{
		// Starts every opening from a blank layout; callers enable the parts they need afterwards.
		DefaultPopupUI();
	}

	void OnClosePopupUI()
	{
		// Only one window is notified, and the equipment inventory takes precedence over knight
		// info.
		if(UI_Control.Instance.IsOpenUI(eGUISetID.InvenEquip))
		{
			InvenEquip invenEquip = UI_Control.Instance.GetUIObj(eGUISetID.InvenEquip).GetComponent<InvenEquip>();
			invenEquip.ResetSetTxtTotalAbility();
			invenEquip.ClosePopupUI();
		}
		else if(UI_Control.Instance.IsOpenUI(eGUISetID.KnightInfo))
		{
			UI_Control.Instance.GetUIObj(eGUISetID.KnightInfo).GetComponent<InvenKnightEquip>().ClosePopupUI();
		}
	}

	void DefaultPopupUI()
	{
		pTitleStr.gameObject.SetActive(false);
		pInfoStr.gameObject.SetActive(false);
		pErrorStr.gameObject.SetActive(false);
		
		pItemIcon.gameObject.SetActive(false);
		
		// Buttons are hidden, but the stored delegates and equipCode are kept until their setters
		// run again.
		pBtnEquip.gameObject.SetActive(false);
		pBtnSell.gameObject.SetActive(false);
		pBtnDissolve.gameObject.SetActive(false);
		pBtnUnEquip.gameObject.SetActive(false);
		pBtnCombine.gameObject.SetActive(false);
		pBtnCompose.gameObject.SetActive(false);
		
		pBtnUpgrade.gameObject.SetActive(false);
		
		pBtnShop.gameObject.SetActive(false);
		pBtnBook.gameObject.SetActive(false);
		
		pBtnPolishing.gameObject.SetActive(false);
		pBtnExtraction.gameObject.SetActive(false);
		
		portrait.gameObject.SetActive(false);
		
		pBtnShare.gameObject.SetActive(false);
		pBtnLock.gameObject.SetActive(false);
		pBtnVisible.gameObject.SetActive(false);
		
		pBtnExit.gameObject.SetActive(false);
		
		for(int i = 0; i < (int)eAbility.NONE; i++)
		{
			pAbilStr[i].gameObject.SetActive(false);
		}

		// Resets the counter so the next run of SetAbilityText lays out the ability lines from the
		// top again.
		count_ability = 0;		
	}
	
	public void SetPos(Vector3 _pos)
	{
		myTransform.localPosition = _pos;
	}
	
	public void SetSize(int _x, int _y)
	{
		// Resizes only the background sprite; child positions are not changed.
		bg.SetDimensions(_x, _y);
	}
	
	void PopOff()
	{
		UI_Control.Instance.CloseUI(eGUISetID.Popup_Detail);
	}

	
	public void SetTitle(bool bActive, string txt_title)
	{
		pTitleStr.gameObject.SetActive(bActive);
		pTitleStr.text = txt_title;
	}
	
	public void SetInfo(bool bActive, string txt_info, Vector3 _pos)
	{
		pInfoStr.gameObject.SetActive(bActive);
		pInfoStr.transform.localPosition = _pos;
		pInfoStr.text  = txt_info;
	}
	
	public void SetError(bool bActive, Vector3 _pos, string txt_error)
	{
		pErrorStr.gameObject.SetActive(bActive);
		pErrorStr.transform.localPosition = _pos;
		pErrorStr.text = txt_error;
	}
	
	public void SearchTargetKnight()
	{
		Transform invenEquip = UI_Control.Instance.GetUIObj(eGUISetID.InvenEquip);
		
		if(invenEquip != null)
			invenEquip.SendMessage("SelectEquipKnight", SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetEquipItemCode(int _code)
	{
		equipCode = _code;
	}
	
	public void ChattingShare()
	{
		// equipCode must name an entry in EquipList, because the result is read without a check.
		GameAsset.AssetEquipData aci = GameAsset.AssetManager.Instance.EquipList.FindCode(equipCode);
		int _rarity = aci._rarity;
		
		string name_start 	= "[c][ffcc00]";
		string _name 		= RewardManager.Instance.GetName((int)eAssetParameter.Equip, equipCode);
		
		string _info		= Localization.Get("item_Rarity" + _rarity);
		
		string _url_color 	= string.Empty;
		// The colour tag depends on grade: 5 gives magenta, 4 gives cyan, and any other grade
		// white.
		switch(aci._grade)
		{
		case 5 :	_url_color = "[c][ff00ff]";		break;
		case 4 :	_url_color = "[c][00ffff]";		break;
			
		default :	_url_color = "[c][ffffff]";		break;
		}
		
		string _grade		= _url_color + Localization.Get("gradeIcon") + aci._grade + "[-][/c]";
		// Above grade 5 the text becomes the localized transcending label in the default colour;
		// grade 7, for example, shows white transcending text instead of a grade number.
		if(aci._grade > 5)
		{
			_grade			= _url_color + Localization.Get("transcending") + "[-][/c]";
		}
		
		// The message is the grade text, the rarity text in subscript, then the underlined item
		// name wrapped in a url tag that carries the equip code.
		string name_end 	= _grade + "[sub]" + _info + "[/sub]" + "[url=" + aci._code + "][u]" + _name + "[/u][/url]";
		
		PrinoNia.TNetPacket<PrinoNia.NetChat>.Instance.SendInfoMessage(name_end);
		
		GameObject ui = GameObject.FindWithTag("ui");
		ui.GetComponent<UI_House>().UIOn_Chatting();
	}
		
	public void SetIconImg(bool bActive, string _iconName, int _grade, int _upgrade, int _rarity)
	{
		pItemIcon.gameObject.SetActive(bActive);
		pItemIcon.spriteName = _iconName;
		
		// The outline sprite uses the icon name plus "_ol" and is tinted by rarity.
		pItemIconOl.color = GameManager.Instance.SetGradeColorEquip(_rarity);
		pItemIconOl.spriteName = _iconName + "_ol";
		
		pItemGrade.spriteName = ("star_line_" + _grade);
		// A "+N" label appears only for positive upgrade levels; for example, 3 shows "+3" and 0
		// hides the label.
		if(_upgrade > 0)
		{
			pItemUpgrade.gameObject.SetActive(true);
			pItemUpgrade.text = "+" + _upgrade;
		}
		else
			pItemUpgrade.gameObject.SetActive(false);
	}
	
	public void SetPortrait(KnightPlayer _knightPlayer)
	{
		portrait.gameObject.SetActive(true);
		
		GameManager.Instance.SetPortrait(_knightPlayer, portrait.GetChild(0) ,portrait.GetChild(1).GetChild(0), portrait.GetChild(2), null);
		
	}
	
	public bool SetAbilityText(int _index, bool bActive, string _text)
	{
		// An index past the last label returns false without counting or laying anything out.
		if(_index >= (int)eAbility.NONE) return false;
		
		// The count rises even when bActive is false, so inactive lines still take part in the
		// spacing.
		count_ability ++;
		
		for(int i = 0; i < (int)eAbility.NONE; i++)
		{
			// Every call repositions all labels with y = (count - 1) * 14 - 28 * i. For example,
			// after three calls labels 0, 1 and 2 sit at 28, 0 and -28, which keeps the used lines
			// centred.
			pAbilStr[i].transform.localPosition = Vector3.up * ((count_ability-1)*14 - 28*i);
		}
		
		pAbilStr[_index].gameObject.SetActive(bActive);
		pAbilStr[_index].text = _text;
		
		return true;
	}
	
	public Transform GetEquipBtn()
	{
		return pBtnEquip;
	}
	
	public Transform GetUpgradeBtn()
	{
		return pBtnUpgrade;
	}
	
	public void SetEquipBtn(bool bActive, bool _colliderEnable, OnButtonDelegate fpButton)
	{
		pBtnEquip.gameObject.SetActive(bActive);
		// With the collider off the button can't be clicked; child 0 shows the enabled look and
		// child 1 the disabled look.
		pBtnEquip.collider.enabled = _colliderEnable;
		
		if(_colliderEnable)
		{
			pBtnEquip.GetChild(0).gameObject.SetActive(true);
			pBtnEquip.GetChild(1).gameObject.SetActive(false);	
		}
		else
		{
			pBtnEquip.GetChild(0).gameObject.SetActive(false);
			pBtnEquip.GetChild(1).gameObject.SetActive(true);
		}
		
		fpEquipBtn = fpButton;
	}
	
	public void SetUnEquipBtn(bool bActive, OnButtonDelegate fpButton)
	{
		pBtnUnEquip.gameObject.SetActive(bActive);
		fpUnEquipBtn = fpButton;
	}
	
	public void SetShopBtn(bool bActive)
	{
		pBtnShop.gameObject.SetActive(bActive);
	}
	
	public void SetBookBtn(bool bActive)
	{
		pBtnBook.gameObject.SetActive(bActive);
	}

	public void SetSellBtn(bool bActive, OnButtonDelegate fpButton)
	{
		pBtnSell.gameObject.SetActive(bActive);
		fpSellBtn = fpButton;
	}
	
	public void SetDissolveBtn(bool bActive, string _iconName, OnButtonDelegate fpButton)
	{
		pBtnDissolve.gameObject.SetActive(bActive);
		pBtnDissolve.Find("spr_bg_enable/icon").GetComponent<UISprite>().spriteName = _iconName;
		fpDissolveBtn = fpButton;
	}

	public void SetCombineBtn(bool bActive, OnButtonDelegate fpButton, OnButtonDelegate fpButton2, int _cost)
	{
		pBtnCombine.gameObject.SetActive(bActive);
		// Shows the cost on the combine set, which holds two actions: the single combine and the
		// tenfold combine.
		pBtnCombine.Find("num_upgrade").GetComponent<UILabel>().text = _cost.ToString();
		fpCombineBtn 	= fpButton;
		fpCombineBtn10 	= fpButton2;
	}
	
	public void SetComposeBtn(bool bActive, bool _transcend, OnButtonDelegate fpButton)
	{
		pBtnCompose.gameObject.SetActive(bActive);
		
		if(bActive)
		{
			// The caption changes only while the button is shown, but the delegate below is stored
			// either way.
			if(_transcend)
				pBtnCompose.GetChild(0).GetChild(0).GetComponent<UILabel>().text = Localization.Get("transcending");
			else
				pBtnCompose.GetChild(0).GetChild(0).GetComponent<UILabel>().text = Localization.Get("Compose");
		}
		
		fpComposeBtn = fpButton;
	}
	
	public void SetPolishingBtn(bool bActive, OnButtonDelegate fpButton)
	{
		pBtnPolishing.gameObject.SetActive(bActive);
		
		fpPolishingBtn	= fpButton;
	}
	
	public void SetExtractionBtn(bool bActive, OnButtonDelegate fpButton)
	{
		pBtnExtraction.gameObject.SetActive(bActive);
		
		fpExtractionBtn	= fpButton;
	}
	
	public void SetShareBtn(bool bActive)
	{
		pBtnShare.gameObject.SetActive(bActive);
	}
	
	public void SetLockBtn(bool bActive, bool _on)
	{
		pBtnLock.gameObject.SetActive(bActive);
		
		if(bActive)
		{
			// Child 0 shows the locked state, and it is updated only when the button is active.
			pBtnLock.GetChild(0).gameObject.SetActive(_on);
		}
	}
	
	public void SetExitBtn(bool bActive)
	{
		pBtnExit.gameObject.SetActive(bActive);
	}
	
	public void SetVisibleBtn(bool bActive, bool _on)
	{
		pBtnVisible.gameObject.SetActive(bActive);
		
		if(bActive)
		{
			if(_on)
				pBtnVisible.GetChild(0).GetComponent<UISprite>().spriteName = "icon_eye_open";
			else
				pBtnVisible.GetChild(0).GetComponent<UISprite>().spriteName = "icon_eye_close";
		}
	}
	
	public void SetUpgradeBtn(bool bActive, OnButtonDelegate fpButton, string _num, Color _numColor, string _iconName)
	{
		pBtnUpgrade.gameObject.SetActive(bActive);
		
		// The amount label is child 0 of the button, and its own child 0 is the currency icon.
		Transform num = pBtnUpgrade.GetChild(0);
		num.GetComponent<UILabel>().text = _num;
		num.GetComponent<UILabel>().color = _numColor;
		num.GetChild(0).GetComponent<UISprite>().spriteName = _iconName;
		
		fpUpgradeBtn = fpButton;
	}
	
	public void EquipItem()
	{
		// The handlers below each run their stored delegate if one is set; Upgrade and
		// OnUpgradeBtn both run the upgrade callback.
		if(fpEquipBtn != null)
			fpEquipBtn();
	}
	
	public void UnEquipItem()
	{
		if(fpUnEquipBtn != null)
			fpUnEquipBtn();
	}
	
	public void Upgrade()
	{
		if(fpUpgradeBtn != null)
			fpUpgradeBtn();
	}
	
	public void SellItem()
	{
		if(fpSellBtn != null)
			fpSellBtn();
	}
	
	public void Dissolve()
	{
		if(fpDissolveBtn != null)
			fpDissolveBtn();
	}
	
	public void CombineItem()
	{
		if(fpCombineBtn != null)
			fpCombineBtn();
	}
	public void CombineItem10()
	{
		if(fpCombineBtn10 != null)
			fpCombineBtn10();
	}
	
	public void ComposeEquip()
	{
		if(fpComposeBtn != null)
			fpComposeBtn();
	}
	
	public void LockToggle()
	{
		// Lock and visibility use no stored delegate and only act while the matching window is
		// open.
		if(UI_Control.Instance.IsOpenUI(eGUISetID.InvenEquip))
			UI_Control.Instance.GetScriptObj(eGUISetID.InvenEquip).GetComponent<InvenEquip>().Lock();
	}
	
	public void VisibleToggle()
	{
		if(UI_Control.Instance.IsOpenUI(eGUISetID.KnightInfo))
			UI_Control.Instance.GetScriptObj(eGUISetID.KnightInfo).GetComponent<InvenKnightEquip>().SetCostumeVisible();
	}
	
	public void OnUpgradeBtn()
	{
		if(fpUpgradeBtn != null)
			fpUpgradeBtn();
	}
	
	public void OnPolishingBtn()
	{
		if(fpPolishingBtn != null)
			fpPolishingBtn();
	}
	
	public void OnExtractionBtn()
	{
		if(fpExtractionBtn != null)
			fpExtractionBtn();		
	}
	
	public void ToShop()
	{
		// Shop and book are opened through UI_House on the object tagged "ui".
		GameObject ui = GameObject.FindWithTag("ui");
		ui.GetComponent<UI_House>().UIOn_Shop_Gacha();
	}
	public void ToBook()
	{
		GameObject ui = GameObject.FindWithTag("ui");
		ui.GetComponent<UI_House>().UIOn_Book();
	}
	
	public void Exit()
	{
		// Closes the popup the same way as PopOff.
		UI_Control.Instance.CloseUI(eGUISetID.Popup_Detail);
	}
}
