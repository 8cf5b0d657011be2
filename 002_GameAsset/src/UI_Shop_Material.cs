/*
 * Runs a shop window with three tabs (material goods, fixed etc goods from the shop table, and red
 * cube goods) that share six prebuilt item slots, plus a sell panel that replaces the buy panel
 * whenever the inventory holds event or quest items. Opening the window builds the sell list
 * first; a sale's callback switches back to the buy panel and redraws the current tab. A slot
 * click records the slot index in selectItemIndex, may show a yes/no popup, and the confirm
 * handler reads that index again, so the index must not change between click and confirm.
 * Purchases, refreshes, sales and nickname changes are sent as reward packets through
 * RewardManager, and their callbacks redraw the slots.
 */
using PacketModel;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Shop_Material : MonoBehaviour
{
    /// <summary>
    /// House UI found by the "ui" tag in Awake; it shows the shop NPC and handles the nickname
    /// popup and the follow-up checks.
    /// </summary>
    private UI_House script_UI_House;
    /// <summary>
    /// Six slot roots under the first child, created once in Awake and reused by every tab, so each
    /// tab's draw must set or hide every slot it uses.
    /// </summary>
    private Transform[] itemList = new Transform[6];
    public GameObject bt_item;
    public GameObject bt_item_small;
    private GameObject set_refresh;
    private GameObject set_cube;
    /// <summary>
    /// Slot index of the last clicked buy button; the popup confirm handlers and ChangeNick use it
    /// to look the good up again.
    /// </summary>
    private int selectItemIndex;   
    /// <summary>
    /// Chooses both the click handler in ButtonClickObject and the draw method in ShowBuyItem; it
    /// is set only by SetTab.
    /// </summary>
    private int curTab;     // 0 : 재료, 1 : 기타

    //닉네임 변경
    Transform set_changeNick;

    //판매관련
    List<TalvoLio.HiGuildItem> etcItems = new List<TalvoLio.HiGuildItem>();

    void Awake()
    {
        // Requires an object tagged "ui" that carries UI_House when this component wakes.
        script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();

        // Child 0 is the buy panel and child 1 the sell panel; ChangeUI toggles the two by these
        // indices.
        GameObject bg = transform.GetChild(0).gameObject;

        set_refresh = transform.GetChild(0).Find("set_refresh").gameObject;
        set_cube = transform.GetChild(0).Find("set_cube").gameObject;

        // Lays the six slots out in a column 100 units apart: slot 0 at y = 200, slot 5 at y = 200
        // - 500 = -300. Slots start hidden until a tab draws them.
        for (int i = 0; i < 6; i++)
        {
            itemList[i] = NGUITools.AddChild(bg, bt_item).transform;
            itemList[i].localPosition = Vector3.up * (i * -100 + 200);
            itemList[i].gameObject.SetActive(false);

            // Every slot's buy button routes to ButtonClickObject, which picks the handler by the
            // current tab.
            EventDelegate.Add(itemList[i].Find("set_cost/bt_buy").GetComponent<UIButton>().onClick, ButtonClickObject);
        }

        //길드 레벨 체크 해서 25 아래면 공헌도 상점은 켜지지 않도록
        if(DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() < 25)
        {
            // Hidden while the guild level is below 25; the level is read only here in Awake, so
            // it is not checked again while this object lives.
            transform.Find("tabs/tab3").gameObject.SetActive(false);
        }
    }

    void OnOpenShopUI()
    {
        // Shows NPC 12 on open; OnCloseShopUI hides the same id.
        script_UI_House.ShowNPC(true, 12);

		// The sell list is built before the panel is chosen, so the sell panel appears whenever at
		// least one event or quest item is held.
		bool existSell = ShowSellItem();
		ChangeUI(existSell);

        // Opening the shop completes tutorial step 19 only while that step is the current one.
        if(GameManager.Instance.GetTutorialIndex() == 19)
            GameManager.Instance.CompleteTutorialIndex();

        PrinoNia.NetUser.Send_LoadUserGameData(4);
    }

    void OnCloseShopUI()
    {
        script_UI_House.ShowNPC(false, 12);
    }

	void ChangeUI( bool _existSell )
	{
		// Exactly one of the two panels is active: the sell panel when there is something to sell,
		// otherwise the buy panel.
		if( _existSell )
		{
			transform.GetChild( 0 ).gameObject.SetActive( false );
			transform.GetChild( 1 ).gameObject.SetActive( true );
		}
		else
		{
			transform.GetChild( 0 ).gameObject.SetActive( true );
			transform.GetChild( 1 ).gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Rebuilds etcItems from the guild item inventory, draws one small icon per item in the sell
	/// panel's grid, and shows the total sell price. Returns false without touching the grid when
	/// nothing qualifies.
	/// </summary>
	bool ShowSellItem()
	{
        etcItems.Clear();

        for(int loop = 0; loop < DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.itemInventory.GetCount(); loop++)
        {
            TalvoLio.HiGuildItem item = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.itemInventory.itemList[loop];
            if(item.assetData._type == (int)GameAsset.eItemType.EVENT || item.assetData._type == (int)GameAsset.eItemType.QUEST)
            {
                etcItems.Add(item);
            }
        }

		// With no items the grid keeps whatever rows it already had; the caller then hides the
		// whole sell panel.
		int count = etcItems.Count;
		if ( count == 0 )
        {
            return false;
        }

		int sum = 0;

		Transform root = transform.GetChild( 1 ).GetChild(0);

        // Grid rows are pooled: rows beyond the current item count are hidden rather than
        // destroyed, and missing rows are created on demand below.
        if(root.childCount > count)
        {
            for( int loop = count; loop < root.childCount; ++loop )
            {
                root.GetChild( loop ).gameObject.SetActive( false );
            }
        }

        for ( int loop = 0; loop < count; ++loop )
        {
            Transform trans = null;

            if ((root as Transform).childCount <= loop )
            {
                trans = NGUITools.AddChild( root.gameObject, bt_item_small ).transform;
            }
            else
            {
                trans = root.GetChild( loop );
            }

            trans.gameObject.SetActive( true );

            trans.GetChild( 0 ).GetComponent<UISprite>().spriteName = etcItems[loop].assetData._sprName;
			trans.GetChild( 1 ).GetComponent<UILabel>().text = etcItems[loop].Data.count.ToString();
            trans.GetChild( 2 ).GetComponent<UISprite>().spriteName = "star_circle_" + etcItems[loop].assetData._grade;
			// Grid position comes from GameManager.SetIconArrayPosXY with 4 per row and an 82-unit
			// cell.
			trans.localPosition = GameManager.Instance.SetIconArrayPosXY( count, 4, loop, 82.0f, 82.0f );

			// Total is each item's unit sell gold times its held count, e.g. 50 x 3 plus 20 x 2 =
			// 190.
			sum += etcItems[loop].assetData._sellGold * etcItems[loop].Data.count;
        }   

		transform.GetChild(1).Find( "num_value" ).GetComponent<UILabel>().text = sum.ToString();

		return true;
	}

    /// <summary>
    /// Sells every item in etcItems in one reward packet: each item adds a row removing its whole
    /// held count. Outside network play the gold for each item (unit sell gold x count) is added as
    /// a separate row in the same packet.
    /// </summary>
    public void SellEtcItem()
    {
        CUserRewardPacket p = new CUserRewardPacket();
        p.reqType = 39;
        p.isSave = true;
        p.showUI = true;
        
        for ( int loop = etcItems.Count, i = 0; i < loop; ++i )
        {
            p.AddReward(20, etcItems[i].assetData._code, -etcItems[i].Data.count, 0, string.Empty);
            if(!DordeRex.Singleton<PrinoNia.NetManager>.Instance.IsNetworkPlay())
            {
                int sum = etcItems[i].assetData._sellGold * etcItems[i].Data.count;
                p.AddReward(1, 0, sum, 0, string.Empty);
            }
        }

        // The callback is both registered as the reward manager's callback action and passed to
        // Create.
        DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction(SellEtcItem_CB);
        DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create(p, SellEtcItem_CB, null);
    }

    void SellEtcItem_CB()
    {
        // After a sale the list is emptied and the buy panel shown, then the current tab is
        // redrawn on it.
        etcItems.Clear();
        ChangeUI(false);
        ShowBuyItem();
    }

    /// <summary>
    /// A curTab value other than 0, 1 or 2 makes the buy button do nothing.
    /// </summary>
    void ButtonClickObject()
    {
        switch(curTab)
        {
            case 0:
                ButtonClickObject_Material();
                break;
            case 1:
                ButtonClickObject_Etc();
                break;
            case 2:
                ButtonClickObject_RedCube();
                break;
        }

    }
    void ButtonClickObject_Material()
    {
        // The buy button sits under set_cost inside the slot, so two parents up is the slot root
        // that is compared with itemList.
        Transform clickobj = UIButton.current.transform.parent.parent;

        for (int i = 0; i < itemList.Length; i++)
        {
            if (clickobj == itemList[i])
            {
                selectItemIndex = i;
                // The slot index doubles as the index into the material shop's goods list,
                // matching the order ShowBuyItem_Material draws them in.
                TalvoLio.HiMaterialGoodsData data = DordeRex.Singleton<TalvoLio.MaterialShopMng>.Instance.m_ltGoodsData[selectItemIndex];

                // 유료면 구매확인 창이 뜨도록함
                if (data.m_Assset._buyType == (int)TalvoLio.eMoneyType.CASH)
                {
                    ActionParam actionParam = new ActionParam();
                    // The popup receives the price under "int" and the currency icon name under
                    // "string".
                    actionParam["int"] = (object)data.m_Assset._buyCost;
                    actionParam["string"] = TalvoLio.defMoneyType.GetModeyIcon(data.m_Assset._buyType);

                    // A yes answer runs BuyGoods_Material, which reads selectItemIndex again
                    // instead of the data fetched here.
                    GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO
                        , Localization.Get("confirm_buy"), BuyGoods_Material, null, actionParam);
                }
                else
                {
                    BuyGoods_Material();
                }

                break;
            }
        }
    }

    /// <summary>
    /// Finds the etc shop row for the clicked slot and asks for confirmation with its price and
    /// amount. A row whose gem and gold costs are both zero or below gets no popup.
    /// </summary>
    void ButtonClickObject_Etc()
    {
        Transform clickobj = UIButton.current.transform.parent.parent;

        for (int i = 0; i < itemList.Length; i++)
        {
            if (clickobj == itemList[i])
            {
                selectItemIndex = i;
                break;
            }
        }

        int leng = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem.GetCount();
        GameAsset.AssetShopData shopData = new GameAsset.AssetShopData();
        for (int i = 0; i < leng; i++)
        {
            GameAsset.AssetShopData item = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem[i];
            // The slot index is matched against _goodsIndex, so a row's _goodsIndex must equal its
            // position among the _shopType 2 rows for the click to reach the row drawn in that
            // slot by ShowBuyItem_Etc.
            if (item._shopType == 2 && item._goodsIndex == selectItemIndex)
            {
                shopData = item;
                break;
            }
        }

        int cost_gem = shopData._buyGem;
        int cost_gold = shopData._buyGold;
        int buyCost = 0;
        
        // 코인 or 젬 중 구입하는 것은 하나만 존재함
        ActionParam actionParam = new ActionParam();
        // Gem cost is checked first, so a row with both costs set is priced in gems here and in
        // ShowBuyItem_Etc.
        if (cost_gem > 0)
        {
            buyCost = cost_gem;
            actionParam["int"] = (object)cost_gem;
            actionParam["string"] = "icon_soul";
        }
        else if(cost_gold > 0)
        {
            buyCost = cost_gold;
            actionParam["int"] = (object)cost_gold;
            actionParam["string"] = "icon_coin";
        }
        else
        {
            return;
        }

        // The popup text key is built from the goods type, e.g. type 3 uses "confirm_buy_etc3",
        // and is formatted with {0} as the cost and {1} as the amount.
        string text = string.Format(Localization.Get("confirm_buy_etc" + shopData._goodsType), buyCost, shopData._goodsAmount);
        GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, text, SelectGoods_Etc_Confirm, null, actionParam);
    }

    /// <summary>
    /// Runs after the etc confirmation: finds the shop row again by selectItemIndex, checks the
    /// balance, builds a reward packet with the request type for the goods type, the cost rows and
    /// the good's reward rows, and sends it.
    /// </summary>
    public void SelectGoods_Etc_Confirm()
    {
        int leng = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem.GetCount();
        GameAsset.AssetShopData shopData = new GameAsset.AssetShopData();
        for (int i = 0; i < leng; i++)
        {
            GameAsset.AssetShopData item = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem[i];
            if (item._shopType == 2 && item._goodsIndex == selectItemIndex)
            {
                shopData = item;
                break;
            }
        }
        int cost_gem = shopData._buyGem;
        int cost_gold = shopData._buyGold;

        // 보유량이 적을 경우 팝업창을 띄움
        if (cost_gem > 0)
        {
            if (DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetCash() < cost_gem)
            {
                GameManager.Instance.ShortCash();
                return;
            }
        }
        else if (cost_gold > 0)
        {
            if (DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetGold() < cost_gold)
            {
                GameManager.Instance.ShortGold();
                return;
            }
        }
        else
        {
            return;
        }
        CUserRewardPacket p = new CUserRewardPacket();
        p.isSave = true;
        p.showUI = true;
        // The shop row's code goes to the packet as paramStr.
        p.paramStr = shopData._code.ToString();

        switch(shopData._goodsType)
        {
            case (int)TalvoLio.eShopType.ENERGY:
                p.reqType = 37;
                break;
            case (int)TalvoLio.eShopType.DAILY:
                p.reqType = 58;
                break;
            // Nickname goods send nothing here; they open the nickname window, and ChangeNick
            // charges the gem cost when the new name is submitted.
            case (int)TalvoLio.eShopType.CHANGENICK:
                script_UI_House.UIOn_ChangeNick();
                return;
        }

        // Each positive cost adds its own negative row, so a row with both costs set adds both.
        if (cost_gem > 0)
        {
            p.AddReward(2, 0, -cost_gem, 0, string.Empty);  
        }

        if(cost_gold > 0)
        {
            p.AddReward(1, 0, -cost_gold, 0, string.Empty);
        }

        // The good itself: the shop reward rows of its code, as the gacha shop adds them.
        for (int i = 0; i < DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopReward.GetCount(); i++)
        {
            GameAsset.AssetShopReward reward = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopReward[i];
            if (reward._shopCode == shopData._code)
                p.AddReward(reward._rewardType, reward._rewardCode, reward._rewardcount, 0, string.Empty);
        }

        // No callback is given, so the slots are not redrawn after an etc purchase.
        DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create(p, null, null);
    }

    /// <summary>
    /// Same slot lookup as the material tab, but against the red cube shop's goods list; only goods
    /// bought with CAFE money get the confirmation popup.
    /// </summary>
    void ButtonClickObject_RedCube()
    {
        Transform clickobj = UIButton.current.transform.parent.parent;

        for (int i = 0; i < itemList.Length; i++)
        {
            if (clickobj == itemList[i])
            {
                selectItemIndex = i;
                TalvoLio.HiRedCubeGoodsData data = DordeRex.Singleton<TalvoLio.RedCubeShopMng>.Instance.m_ltGoodsData[selectItemIndex];

                // 유료면 구매확인 창이 뜨도록함
                if (data.m_Assset._buyType == (int)TalvoLio.eMoneyType.CAFE)
                {
                    ActionParam actionParam = new ActionParam();
                    actionParam["int"] = (object)data.m_Assset._buyCost;
                    actionParam["string"] = TalvoLio.defMoneyType.GetModeyIcon(data.m_Assset._buyType);

                    GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO
                        , Localization.Get("confirm_buy"), BuyGoods_RedCube, null, actionParam);
                }
                else
                {
                    BuyGoods_RedCube();
                }

                break;
            }
        }
    }
    
    /// <summary>
    /// Reads the good at selectItemIndex at the moment of purchase, so the index must still point
    /// at the clicked slot when a popup is confirmed.
    /// </summary>
    void BuyGoods_Material()
    {
        TalvoLio.HiMaterialGoodsData data = DordeRex.Singleton<TalvoLio.MaterialShopMng>.Instance.m_ltGoodsData[selectItemIndex];
        DordeRex.Singleton<TalvoLio.MaterialShopMng>.Instance.BuyGoods(data, BuyItem_Material_CB, null);
    }

    void BuyGoods_RedCube()
    {
        TalvoLio.HiRedCubeGoodsData data = DordeRex.Singleton<TalvoLio.RedCubeShopMng>.Instance.m_ltGoodsData[selectItemIndex];
        DordeRex.Singleton<TalvoLio.RedCubeShopMng>.Instance.BuyGoods(data, BuyItem_RedCube_CB, null);
    }
    
    // 구입 후 초기화
    void BuyItem_Material_CB()
    {
        TalvoLio.HiMaterialGoodsData data = DordeRex.Singleton<TalvoLio.MaterialShopMng>.Instance.m_ltGoodsData[selectItemIndex];

        // 갱신된 data를 저장함
        data.m_Data.m_Buying = true;
        DordeRex.Singleton<TalvoLio.MaterialShopMng>.Instance.SaveShopData(true);

        // 아이템 구입 표시 갱신
        ShowBuyItem_Material();

        // 상점 새로고침 db check
        script_UI_House.CheckMaterialShopItem();
    }

    // 구입 후 초기화
    void BuyItem_RedCube_CB()
    {
        TalvoLio.HiRedCubeGoodsData data = DordeRex.Singleton<TalvoLio.RedCubeShopMng>.Instance.m_ltGoodsData[selectItemIndex];

        // 갱신된 data를 저장함
        data.m_Data.m_Buying = true;
        DordeRex.Singleton<TalvoLio.RedCubeShopMng>.Instance.SaveShopData(true);

        // 아이템 구입 표시 갱신
        ShowBuyItem_RecCube();
    }

    /// <summary>
    /// Asks to refresh the material goods for 10 shown with the "icon_soul" icon;
    /// RefreshItemConfirm charges a literal 10 as well, so the two numbers must be changed
    /// together.
    /// </summary>
    public void RefreshItem()
    {
        ActionParam actionParam = new ActionParam();
        actionParam["int"] = (object)10;
        actionParam["string"] = "icon_soul";

        GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, Localization.Get("confirm_refresh_goods"),RefreshItemConfirm, null, actionParam);
    }

    public void RefreshItemConfirm()
    {
        // Nothing is sent when the CASH balance check for -10 fails.
        if (!DordeRex.Singleton<TalvoLio.GuildManager>.Instance.IsCheckMoney((int)TalvoLio.eMoneyType.CASH, -10))
        {
            return;
        }

        DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction(RefreshItem_CB);
        // The CASH charge of -10 is sent through RewardManager, with RefreshItem_CB registered as
        // its callback action and also passed to Create.
        DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create((int)TalvoLio.eMoneyType.CASH, 0, -10, 38, true, true, RefreshItem_CB, null);
    }

    void RefreshItem_CB()
    {
        // New goods are generated only after the charge comes back, then the current tab is
        // redrawn.
        DordeRex.Singleton<TalvoLio.MaterialShopMng>.Instance.RenewalShop(true);
        // ui 갱신
        ShowBuyItem();
    }
    
    /// <summary>
    /// The tab index comes from the ButtonHelper on the pressed tab button.
    /// </summary>
    public void SetTab_Button()
    {
        int index = 0;
        index = UIButton.current.GetComponent<ButtonHelper>().index;

        SetTab(index);
    }

    /// <summary>
    /// The first three children of "tabs" must be in the order of the tab index; the selected one
    /// gets the taller "bg_tab2" background (height 60 at y -25) and the others "bg_tab3" (height
    /// 50 at y -22).
    /// </summary>
    public void SetTab(int _index)
    {
        curTab = _index;

        Transform tabs = transform.Find("tabs");
        for (int i = 0; i < 3; i++)
        {
            Transform tab = tabs.GetChild(i);
            Transform bg = tab.GetChild(0);

            // 선택한 것만 앞으로 보이도록하고, 색상도 변경함
            if (curTab == i)
            {
                bg.GetComponent<UISprite>().spriteName = "bg_tab2";
                bg.GetComponent<UISprite>().height = 60;
                bg.localPosition = Vector3.up * -25;
            }
            else
            {
                bg.GetComponent<UISprite>().spriteName = "bg_tab3";
                bg.GetComponent<UISprite>().height = 50;
                bg.localPosition = Vector3.up * -22;
            }
        }
        
        ShowBuyItem();
    }


    

    /// <summary>
    /// curTab is cast to eMaterialShopType to pick the draw method; a value matching no case
    /// changes nothing. The refresh button is shown only on the material tab and the red cube
    /// counter only on the red cube tab.
    /// </summary>
    public void ShowBuyItem()
    {
        switch((TalvoLio.eMaterialShopType)curTab)
        {
            case TalvoLio.eMaterialShopType.MATERIAL:
                ShowBuyItem_Material();
                set_refresh.SetActive(true);
                set_cube.SetActive(false);
                break;
            case TalvoLio.eMaterialShopType.INVENTORY:
                ShowBuyItem_Etc();
                set_refresh.SetActive(false);
                set_cube.SetActive(false);
                break;
            case TalvoLio.eMaterialShopType.REDCUBE:
                ShowBuyItem_RecCube();
                set_refresh.SetActive(false);
                set_cube.SetActive(true);
                break;
        }


    }

    // 재료상점
    void ShowBuyItem_Material() 
    {
        // Draws up to six material goods in list order and stops at the first index past the list
        // or at a null entry; slots after that point keep their previous state.
        for (int i = 0; i < 6; i++)
        {
            if (i >= DordeRex.Singleton<TalvoLio.MaterialShopMng>.Instance.m_ltGoodsData.Count)
                return;

            TalvoLio.HiMaterialGoodsData data = DordeRex.Singleton<TalvoLio.MaterialShopMng>.Instance.m_ltGoodsData[i];
            if (data == null)
                return;

            GameAsset.AssetItemData ia = null;
            GameAsset.AssetGachaData ga = null;

            itemList[i].gameObject.SetActive(true);
            // For CHAOS_GOODS rewards the grade frame uses the gacha entry's _maxGrade; other
            // rewards use the item's _grade, and when neither is found the frame sprite is
            // cleared.
            if(data.m_Assset._rewardType == (int)GameAsset.eItemType.CHAOS_GOODS)
            {
                ga = DordeRex.Singleton<GameAsset.AssetManager>.Instance.GachaList.FindCode(data.m_Assset._rewardCode);
            }
            else
            {
                ia = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ItemList.FindCode(data.m_Assset._rewardCode);
            }

            if (data != null)
            {               
                Transform icon = itemList[i].Find("bt_material/img_item");            
                icon.GetComponent<UISprite>().spriteName = DordeRex.Singleton<TalvoLio.RewardManager>.Instance.GetIconName(data.m_Assset._rewardType, data.m_Assset._rewardCode);

                if (ia != null)
                {
                    icon.GetChild(0).GetComponent<UISprite>().spriteName = "star_circle_" + ia._grade;                    
                }
                else if (ga != null)
                {
                    icon.GetChild(0).GetComponent<UISprite>().spriteName = "star_circle_" + ga._maxGrade;                    
                }
                else
                {
                    icon.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty;
                }

                icon.GetChild(1).GetComponent<UILabel>().text = data.m_Assset._rewardCount.ToString();
                itemList[i].Find("set_cost/num_cost").GetComponent<UILabel>().text = data.m_Assset._buyCost.ToString();
                itemList[i].Find("set_cost/item_name").GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.RewardManager>.Instance.GetName(data.m_Assset._rewardType, data.m_Assset._rewardCode);
                itemList[i].Find("set_cost/num_cost").GetChild(0).GetComponent<UISprite>().spriteName = TalvoLio.defMoneyType.GetModeyIcon(data.m_Assset._buyType);
            }
            // A bought good hides its price, shows the sold-out label and dims the slot background
            // to 0.7 grey; an unbought one restores all three.
            if (data.m_Data.m_Buying)
            {
                itemList[i].Find("set_cost").gameObject.SetActive(false);
                itemList[i].Find("txt_soldOut").gameObject.SetActive(true);
                itemList[i].Find("spr_bg").GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
            }
            else
            {
                itemList[i].Find("set_cost").gameObject.SetActive(true);
                itemList[i].Find("txt_soldOut").gameObject.SetActive(false);
                itemList[i].Find("spr_bg").GetComponent<UISprite>().color = Color.white;
            }
        }
    }

    // 기타 잡품
    void ShowBuyItem_Etc()
    {
        // Lists every shop row with _shopType 2 in table order and shows at most six, e.g. four
        // rows fill slots 0 to 3 and hide slots 4 and 5.
        List<GameAsset.AssetShopData> etcList = new List<GameAsset.AssetShopData>();

        int leng = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem.GetCount();
        GameAsset.AssetShopData shopData = new GameAsset.AssetShopData();
        for (int i = 0; i < leng; i++)
        {
            shopData = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem[i];
            if(shopData._shopType == 2)
            {
                etcList.Add(shopData);
            }
        }

        leng = Mathf.Min(etcList.Count, itemList.Length);
        for (int i = leng; i < itemList.Length; i++) itemList[i].gameObject.SetActive(false);
        for(int i = 0; i < leng; i++)
        {
            itemList[i].gameObject.SetActive(true);
            Transform icon = itemList[i].Find("bt_material/img_item");
            icon.GetComponent<UISprite>().spriteName = etcList[i]._iconName;

            // Etc goods show no grade frame, only their amount.
            icon.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty;
            icon.GetChild(1).GetComponent<UILabel>().text = etcList[i]._goodsAmount.ToString();

            itemList[i].Find("set_cost/item_name").GetComponent<UILabel>().text = Localization.Get(etcList[i]._name);
            // Gem price wins over gold; a row with neither keeps the price text left in that slot
            // by an earlier draw.
            if (etcList[i]._buyGem > 0)
            {
                itemList[i].Find("set_cost/num_cost").GetComponent<UILabel>().text = etcList[i]._buyGem.ToString();
                itemList[i].Find("set_cost/num_cost").GetChild(0).GetComponent<UISprite>().spriteName = "icon_soul";
            }
            else if(etcList[i]._buyGold > 0)
            {
                itemList[i].Find("set_cost/num_cost").GetComponent<UILabel>().text = etcList[i]._buyGold.ToString();
                itemList[i].Find("set_cost/num_cost").GetChild(0).GetComponent<UISprite>().spriteName = "icon_coin";
            }

            // Etc goods are always shown as buyable, since no bought flag is read for them.
            itemList[i].Find("set_cost").gameObject.SetActive(true);
            itemList[i].Find("txt_soldOut").gameObject.SetActive(false);
            itemList[i].Find("spr_bg").GetComponent<UISprite>().color = Color.white;
            
        }
    }

    // 레드큐브상점
    void ShowBuyItem_RecCube()
    {
        Debug.Log("show RedCube List On");
       
        // Shows the current red cube balance above the list before drawing the goods.
        int amount = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetRedCube();
        set_cube.transform.Find("num_amount").GetComponent<UILabel>().text = amount.ToString();

        // Same rules as the material draw: stops at the first missing or null entry, and sold-out
        // goods are dimmed; the grade frame comes from RewardManager.GetGrade.
        for (int i = 0; i < 6; i++)
        {
            if (i >= DordeRex.Singleton<TalvoLio.RedCubeShopMng>.Instance.m_ltGoodsData.Count)
                return;

            TalvoLio.HiRedCubeGoodsData data = DordeRex.Singleton<TalvoLio.RedCubeShopMng>.Instance.m_ltGoodsData[i];
            if (data == null)
                return;


            itemList[i].gameObject.SetActive(true);
            if (data != null)
            {
                Transform icon = itemList[i].Find("bt_material/img_item");
                icon.GetComponent<UISprite>().spriteName = DordeRex.Singleton<TalvoLio.RewardManager>.Instance.GetIconName(data.m_Assset._rewardType, data.m_Assset._rewardCode);
                icon.GetChild(0).GetComponent<UISprite>().spriteName = "star_circle_" + DordeRex.Singleton<TalvoLio.RewardManager>.Instance.GetGrade(data.m_Assset._rewardType, data.m_Assset._rewardCode);
                icon.GetChild(1).GetComponent<UILabel>().text = data.m_Assset._rewardCount.ToString();
                itemList[i].Find("set_cost/num_cost").GetComponent<UILabel>().text = data.m_Assset._buyCost.ToString();
                itemList[i].Find("set_cost/item_name").GetComponent<UILabel>().text = DordeRex.Singleton<TalvoLio.RewardManager>.Instance.GetName(data.m_Assset._rewardType, data.m_Assset._rewardCode);
                itemList[i].Find("set_cost/num_cost").GetChild(0).GetComponent<UISprite>().spriteName = TalvoLio.defMoneyType.GetModeyIcon(data.m_Assset._buyType);
            }
            if (data.m_Data.m_Buying)
            {
                itemList[i].Find("set_cost").gameObject.SetActive(false);
                itemList[i].Find("txt_soldOut").gameObject.SetActive(true);
                itemList[i].Find("spr_bg").GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
            }
            else
            {
                itemList[i].Find("set_cost").gameObject.SetActive(true);
                itemList[i].Find("txt_soldOut").gameObject.SetActive(false);
                itemList[i].Find("spr_bg").GetComponent<UISprite>().color = Color.white;
            }
        }
    }


    /// <summary>
    /// 닉네임 변경
    /// </summary>
    void OnStartChangeUI()
    {
        // The nickname window is looked up once and its button hooked once; later calls only reset
        // the input's guide text, so the handler is not added twice.
        if (set_changeNick == null)
        {
            set_changeNick = DordeRex.Singleton<UI_Control>.Instance.GetUIObj(eGUISetID.ChangeNick);

            EventDelegate.Add(set_changeNick.Find("bt_change").GetComponent<UIButton>().onClick, ChangeNick);
        }
        UIInput nameInput = set_changeNick.Find("inputBox").GetComponent<UIInput>();
        nameInput.label.text = Localization.Get("nickChange Guide");
    }

    /// <summary>
    /// Finds the shop row again by selectItemIndex, which the etc click that opened this window
    /// set, then sends the typed name in resultStr1 with the row's code as paramStr and only its
    /// gem cost taken away. The packet is neither saved nor shown in the reward UI.
    /// </summary>
    public void ChangeNick()
    {
        int leng = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem.GetCount();
        GameAsset.AssetShopData shopData = new GameAsset.AssetShopData();
        for (int i = 0; i < leng; i++)
        {
            GameAsset.AssetShopData item = DordeRex.Singleton<GameAsset.AssetManager>.Instance.ShopItem[i];
            if (item._shopType == 2 && item._goodsIndex == selectItemIndex)
            {
                shopData = item;
                break;
            }
        }

        UIInput nameInput = set_changeNick.Find("inputBox").GetComponent<UIInput>();
        DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction(ChangeNick_CB);
        CUserRewardPacket p = new CUserRewardPacket();
        p.isSave = false;
        p.showUI = false;
        p.reqType = 57;
        p.paramStr = shopData._code.ToString();
        p.resultStr1 = nameInput.value;
        p.AddReward(2, 0, -shopData._buyGem, 0, string.Empty);
        DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create(p, ChangeNick_CB, null);
    }

    /// <summary>
    /// After the name change, shows the confirmation message, closes the nickname window and has
    /// the house UI refresh the guild level.
    /// </summary>
    public void ChangeNick_CB()
    {
        GameManager.Instance.SimpleError("nickChange Confirm");
        DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.ChangeNick);

        script_UI_House.RefreshGuildLevel();
    }
}
