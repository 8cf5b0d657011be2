using System;
using System.Collections.Generic;
using System.IO;
using GameAsset;
using GameServer;
using PrinoNia;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The house's shop screens as the house screen opens them (UI_House.UIOn_..., the house scene of
/// the host's table). Store purchases go through the store stand-in, which answers unpaid.
/// </summary>
public class ShopScreensTests
{
	[Fact]
	public void LevelUpShopListsTheRewardsOfItsFirstTierAndTheStoreLeavesItUnbought()
	{
		using StandInServer server = new StandInServer(8765);
		server.Start();
		try
		{
			TestWorld.SignedInHouse("shops", "shops_levelup").UIOn_ShopLevelUp();
			Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Shop_LevelUp);
			// The screen shows once the server has answered with the rewards taken so far.
			TestWorld.Pump(() => set.localPosition.z == 0f);

			List<AssetLevelupPackage> tier = new List<AssetLevelupPackage>();
			for (int i = 0; i < AssetManager.Instance.LevelPack.GetCount(); i++)
				if (AssetManager.Instance.LevelPack[i]._innateNumber == 3000002)
					tier.Add(AssetManager.Instance.LevelPack[i]);
			Transform rows = set.GetChild(0);
			Assert.Equal(10, tier.Count);
			for (int i = 0; i < tier.Count; i++)
			{
				Assert.Equal(tier[i]._rewardValue.ToString(), rows.GetChild(i).Find("num_reward").GetComponent<UILabel>().text);
				// Not bought: each reward shows the lock of the unbought tier.
				Assert.True(rows.GetChild(i).Find("set_bts").GetChild(3).gameObject.activeSelf);
			}
			Assert.True(set.Find("bt_buyNow").gameObject.activeSelf);

			set.GetComponent<UI_Shop_LevelUp>().Buy();
			EngineHost.Run(1f);
			Assert.False(UserManager.Instance.IsBuyBillingInnateNumber(3000002));
			Assert.True(set.Find("bt_buyNow").gameObject.activeSelf);
			Assert.False(set.Find("bt_buyComplete").gameObject.activeSelf);
		}
		finally
		{
			NetManager.Instance.OfflineLogin();
		}
	}

	[Fact]
	public void MaterialShopSellsAGoldGoodForItsPriceAndMarksItSoldOut()
	{
		// The shop's goods are rolled for the new player: the same roll on every run.
		UnityEngine.Random.InitState(1);
		TestWorld.House("shops").UIOn_ShopMaterial();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.ShopMaterial);
		// The material tab, as its tab button chooses it.
		set.GetComponent<UI_Shop_Material>().SetTab(0);
		List<HiMaterialGoodsData> goods = MaterialShopMng.Instance.m_ltGoodsData;
		int slot = goods.FindIndex(g => g.m_Assset._buyType == (int)eMoneyType.GOLD);
		AssetMeterialGoods good = goods[slot].m_Assset;
		// The buy panel's first two children are the refresh and red cube sets, then the six slots.
		Transform row = set.GetChild(0).GetChild(slot + 2);
		GuildManager.Instance.SetGold(good._buyCost + 500, 0);
		int had = GuildItemManager.Instance.GetItemCodeCount(good._rewardCode);

		TestWorld.Click(row.Find("set_cost/bt_buy"));
		Assert.Equal(500, GuildManager.Instance.GetGold());
		Assert.Equal(had + good._rewardCount, GuildItemManager.Instance.GetItemCodeCount(good._rewardCode));
		Assert.True(row.Find("txt_soldOut").gameObject.activeSelf);
		Assert.False(row.Find("set_cost").gameObject.activeSelf);
	}

	[Fact]
	public void MaterialShopsSecondTabListsTheOtherGoodsAndKeepsTheTabsShown()
	{
		TestWorld.House("shops").UIOn_ShopMaterial();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.ShopMaterial);
		// The second tab, pressed as its prefab joins it (its number comes with the host's table).
		Transform tab = set.Find("tabs").GetChild(1);
		EventDelegate.Add(tab.GetComponent<UIButton>().onClick, set.GetComponent<UI_Shop_Material>().SetTab_Button);
		TestWorld.Click(tab);

		AssetShopData first = null;
		for (int i = 0; first == null; i++)
			if (AssetManager.Instance.ShopItem[i]._shopType == 2)
				first = AssetManager.Instance.ShopItem[i];
		Transform row = set.GetChild(0).GetChild(2);
		Assert.True(row.gameObject.activeSelf);
		Assert.Equal(Localization.Get(first._name), row.Find("set_cost/item_name").GetComponent<UILabel>().text);
		Assert.False(set.GetChild(0).Find("set_refresh").gameObject.activeSelf);
		Assert.True(tab.gameObject.activeInHierarchy);
	}

	[Fact]
	public void MaterialShopsOtherGoodsGiveTheirHeartsAndTheNicknameChangeForTheirPrice()
	{
		TestWorld.House("shops").UIOn_ShopMaterial();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.ShopMaterial);
		set.GetComponent<UI_Shop_Material>().SetTab(1);
		Transform rows = set.GetChild(0);
		// The first good, 50 hearts for 5,000 gold.
		GuildManager.Instance.SetGold(6000, 0);
		int hearts = GuildManager.Instance.GetHeartCount((int)eHeartType.StageHeart);
		TestWorld.Click(rows.GetChild(2).Find("set_cost/bt_buy"));
		GameManager.Instance.PopupYes();
		Assert.Equal(1000, GuildManager.Instance.GetGold());
		Assert.Equal(hearts + 50, GuildManager.Instance.GetHeartCount((int)eHeartType.StageHeart));

		// The fourth, the nickname change for 100 gems: its screen takes the new name.
		GuildManager.Instance.SetCash(300, 0);
		TestWorld.Click(rows.GetChild(5).Find("set_cost/bt_buy"));
		GameManager.Instance.PopupYes();
		Transform change = UI_Control.Instance.GetUIObj(eGUISetID.ChangeNick);
		change.Find("inputBox").GetComponent<UIInput>().value = "Renamed";
		TestWorld.Click(change.Find("bt_change"));
		Assert.Equal("Renamed", UserManager.Instance.NickName);
		Assert.Equal(200, GuildManager.Instance.GetCash());
	}

	[Fact]
	public void MaterialShopsRefreshRollsNewGoodsForTenGems()
	{
		TestWorld.House("shops").UIOn_ShopMaterial();
		UI_Shop_Material shop = UI_Control.Instance.GetUIObj(eGUISetID.ShopMaterial).GetComponent<UI_Shop_Material>();
		shop.SetTab(0);
		List<HiMaterialGoodsData> before = new List<HiMaterialGoodsData>(MaterialShopMng.Instance.m_ltGoodsData);
		GuildManager.Instance.SetCash(100, 0);

		shop.RefreshItem();
		GameManager.Instance.PopupYes();
		Assert.Equal(90, GuildManager.Instance.GetCash());
		Assert.NotEmpty(MaterialShopMng.Instance.m_ltGoodsData);
		Assert.DoesNotContain(MaterialShopMng.Instance.m_ltGoodsData, before.Contains);
	}

	[Fact]
	public void WingShopListsItsFiveBundlesOpensOnlyTheFirstAndTheStoreLeavesItUnbought()
	{
		// The wing shop opens when the level-up shop closes.
		TestWorld.House("shops").UIOn_ShopLevelUp();
		EngineHost.Step();
		UI_Control.Instance.CloseUI(eGUISetID.Shop_LevelUp);
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Shop_SpecialWing);
		Transform rows = set.GetChild(0);

		Assert.Equal(5, rows.childCount);
		for (int i = 0; i < 5; i++)
		{
			AssetBillingItem billing = AssetManager.Instance.BillingItem.FindItem(ShopManager.Instance.GetPlatformCode(), 4000001 + i);
			AssetPackageItem package = AssetManager.Instance.PackageItem.FindCode(billing._itemIndex);
			Transform first = rows.GetChild(i).GetChild(0).GetChild(0);
			Assert.Equal(RewardManager.Instance.GetName(package._rewardType1, package._itemIndex1), first.Find("name").GetComponent<UILabel>().text);
			Assert.Equal(package._itemCount1.ToString(), first.Find("count").GetComponent<UILabel>().text);
			Assert.Equal(i == 0, rows.GetChild(i).Find("bt_buyNow").gameObject.activeSelf);
			Assert.Equal(i > 0, rows.GetChild(i).Find("set_lock").gameObject.activeSelf);
		}

		TestWorld.Click(rows.GetChild(0).Find("bt_buyNow"));
		EngineHost.Run(1f);
		Assert.False(UserManager.Instance.IsBuyBillingInnateNumber(4000001));
		Assert.True(rows.GetChild(0).Find("bt_buyNow").gameObject.activeSelf);
		Assert.False(rows.GetChild(0).Find("set_buyComplete").gameObject.activeSelf);
	}

	[Fact]
	public void GachaShopTakesTheGemsOfTheChosenBoxAndGivesItsEquipment()
	{
		TestWorld.House("shops").UIOn_GachaShop();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.GachaShop);
		Transform boxes = set.GetChild(0).GetChild(0);
		// The shown boxes of the gacha table: the medal box, then the gem boxes.
		Assert.Equal(3, boxes.childCount);
		Assert.Equal("30", boxes.GetChild(1).Find("set_cost/num_cost").GetComponent<UILabel>().text);
		GuildManager.Instance.SetCash(100, 0);

		// The one-equipment gem box, then the keeper is dragged down until the box drops.
		TestWorld.Click(boxes.GetChild(1));
		EngineHost.Run(0.5f);
		Input.mousePosition = new Vector3(360f, 900f, 0f);
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		for (int i = 0; i < 10 && GuildManager.Instance.GetCash() == 100; i++)
		{
			Input.mousePosition -= new Vector3(0f, 60f, 0f);
			EngineHost.Step();
		}
		Input.SetMouseButton(0, false);

		Assert.Equal(70, GuildManager.Instance.GetCash());
		Assert.Single(ShopManager.Instance.item_gacha);
		AssetEquipData got = AssetManager.Instance.EquipList.FindCode(ShopManager.Instance.item_gacha[0]);
		BetterList<HiEquipItemData> owned = InvenManager.Instance.GetItemList(got._type);
		bool found = false;
		for (int i = 0; i < owned.size; i++)
			found |= owned[i].assetEquip._code == got._code;
		Assert.True(found);
		// The box drops and is lifted, and the item popup holds what it gave.
		EngineHost.Run(4f);
		Assert.True(ItemPopupManager.Instance.IsExistPopupData());
		ItemPopupManager.Instance.FinishReady();
	}

	[Fact]
	public void RouletteSpinTakesAnOrbAndGivesTheRewardItLandsOn()
	{
		UI_House house = TestWorld.House("shops");
		int orb = AssetManager.Instance.ItemList.FindTypeAndIndex((int)eItemType.ITEM_TYPE_MATERIAL, 1)._code;
		GuildItemManager.Instance.NewItem(orb, 2, false);
		house.UIOn_Roulette();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Roulette);
		Assert.Equal("2", set.Find("set_cost/num_amount").GetComponent<UILabel>().text);
		Dictionary<int, int> had = new Dictionary<int, int>();
		List<AssetCasinoGoods> goods = AssetManager.Instance.CasinoGoods.FindType(0);
		foreach (AssetCasinoGoods good in goods)
			had[good._rewardCode] = GuildItemManager.Instance.GetItemCodeCount(good._rewardCode);

		set.GetComponent<UI_Roulette>().RotationRoulette();
		EngineHost.Run(10f);
		Assert.True(set.Find("bt_rotate").gameObject.activeSelf);

		// The slot under the needle (at the top) is the one the wheel landed on.
		Transform wheel = set.GetChild(0);
		int landed = (int)Math.Round(wheel.rotation.eulerAngles.z / 30f) % 12;
		AssetCasinoGoods reward = goods[landed];
		Assert.Equal(AssetManager.Instance.ItemList.FindCode(reward._rewardCode)._sprName, wheel.GetChild(landed).GetChild(0).GetComponent<UISprite>().spriteName);
		Assert.Equal(had[reward._rewardCode] + reward._rewardCount, GuildItemManager.Instance.GetItemCodeCount(reward._rewardCode));
		Assert.Equal(1, GuildItemManager.Instance.GetItemCodeCount(orb));
		Assert.Equal("1", set.Find("set_cost/num_amount").GetComponent<UILabel>().text);
	}

	[Fact]
	public void BookListsTheEquipmentOfItsFirstTabAndHowManyAreOwned()
	{
		using StandInServer server = new StandInServer(8765);
		server.Start();
		try
		{
			TestWorld.SignedInHouse("shops", "shops_book").UIOn_Book();
			Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Book);
			Transform items = set.GetChild(0);
			// The list is drawn once the server has answered with the equipment got so far.
			TestWorld.Pump(() => items.childCount > 0);

			// The first tab: weapons of grade 1 and rarity 1; none got yet, so all are greyed.
			List<AssetEquipData> weapons = AssetManager.Instance.EquipList.FindEquipListAll(11, 1, 1);
			Assert.Equal(weapons.Count, items.childCount);
			for (int i = 0; i < weapons.Count; i++)
			{
				UISprite icon = items.GetChild(i).GetChild(0).GetComponent<UISprite>();
				Assert.Equal(weapons[i]._resName, icon.spriteName);
				Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 0.4f), icon.color);
			}
			Assert.Equal("0 / " + AssetManager.Instance.EquipList.FindEquipCountPart(0), set.Find("set_reward").GetChild(0).GetChild(0).GetComponent<UILabel>().text);
		}
		finally
		{
			NetManager.Instance.OfflineLogin();
		}
	}
}
