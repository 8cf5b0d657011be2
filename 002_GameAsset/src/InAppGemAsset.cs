/*
 * Builds the Soomla store catalog for the game: a fixed set of single-use virtual goods, each
 * bought with real money through the platform market. Every good is a static VirtualGood built
 * from an item ID constant and a price when the class is first used. Every good except GIFT_100
 * comes in two forms, one keyed by a short ID and one by a prefixed iOS product ID, and GetGoods
 * returns both sets in one array. No currencies, currency packs or categories are declared, so the
 * store holds only these goods. GetVersion reports the catalog version Soomla keeps with it.
 */
using TalvoLio;
using GameAsset;
using Soomla.Store;

public class InAppGemAsset : IStoreAssets
{
    /// <summary>
    /// Short item IDs; each one serves both as the Soomla item ID and as the market product ID of
    /// its good, so renaming a constant changes what the market is asked for.
    /// </summary>
    public const string CASH_GEM30_ID = "gem_30";
    public const string CASH_GEM50_ID = "gem_50";
    public const string CASH_GEM100_ID = "gem_100";
    public const string CASH_GEM300_ID = "gem_300";
    public const string CASH_GEM500_ID = "gem_500";
	public const string CASH_GEM1000_ID = "gem_1000";
	public const string PACKAGE_FIRSTBUYGEM_ID = "package_firstbuygem";
	public const string PACKAGE_BOWMAN_ID = "package_bowman";
	public const string PACKAGE_ARTHUR_ID = "package_arthur";
	public const string PACKAGE_KHAN_ID = "package_khan";
	public const string PACKAGE_JEANNE_ID = "package_jeanne";
	public const string PACKAGE_1000_ID = "package_1000";
    public const string DAYS30_1_ID = "30days_1";
    public const string PACKAGE_GLOWUP_ID = "package_glowup";
    public const string PACKAGE_RELAY_ID = "package_relay";
	public const string PACKAGE_LEVELUP1_ID = "package_levelup_1";
	public const string PACKAGE_LEVELUP2_ID = "package_levelup_2";
	public const string PACKAGE_LEVELUP3_ID = "package_levelup_3";
	public const string PACKAGE_SPECIALWING1_ID = "package_wing_1";
	public const string PACKAGE_SPECIALWING2_ID = "package_wing_2";
	public const string PACKAGE_SPECIALWING3_ID = "package_wing_3";
	public const string PACKAGE_SPECIALWING4_ID = "package_wing_4";
	public const string PACKAGE_SPECIALWING5_ID = "package_wing_5";

	/// <summary>
	/// GIFT_100 has only this short ID; there is no iOS constant or iOS good for it.
	/// </summary>
	public const string GIFT_100_ID = "gift_100";

    /// <summary>
    /// iOS product IDs share one prefix, and the part after it does not always repeat the short ID
    /// (gem_300, package_bowman, package_firstbuygem and 30days_1 all get different suffixes), so
    /// the two sets pair up by constant name, not by string pattern.
    /// </summary>
    public const string IOS_CASH_GEM30_ID = "evvafen.roguelife.gem_30";
    public const string IOS_CASH_GEM50_ID = "evvafen.roguelife.gem_50";
    public const string IOS_CASH_GEM100_ID = "evvafen.roguelife.gem_100";
    public const string IOS_CASH_GEM300_ID = "evvafen.roguelife.gem_330";
    public const string IOS_CASH_GEM500_ID = "evvafen.roguelife.gem_570";
	public const string IOS_CASH_GEM1000_ID = "evvafen.roguelife.gem_1200";
	public const string IOS_PACKAGE_FIRSTBUYGEM_ID = "evvafen.roguelife.package_1chance";
	public const string IOS_PACKAGE_BOWMAN_ID = "evvafen.roguelife.package_vin";
	public const string IOS_PACKAGE_ARTHUR_ID = "evvafen.roguelife.package_arthur";
	public const string IOS_PACKAGE_KHAN_ID = "evvafen.roguelife.package_khan";
	public const string IOS_PACKAGE_JEANNE_ID = "evvafen.roguelife.package_jeanne";
	public const string IOS_PACKAGE_1000_ID = "evvafen.roguelife.package_1000";
    public const string IOS_DAYS30_1_ID = "evvafen.roguelife.package_30days";
    public const string IOS_PACKAGE_GLOWUP_ID = "evvafen.roguelife.package_glowup";
    public const string IOS_PACKAGE_RELAY_ID = "evvafen.roguelife.package_relay";

	public const string IOS_PACKAGE_LEVELUP1_ID = "evvafen.roguelife.package_levelup_1";
	public const string IOS_PACKAGE_LEVELUP2_ID = "evvafen.roguelife.package_levelup_2";
	public const string IOS_PACKAGE_LEVELUP3_ID = "evvafen.roguelife.package_levelup_3";
	public const string IOS_PACKAGE_SPECIALWING1_ID = "evvafen.roguelife.package_wing_1";
	public const string IOS_PACKAGE_SPECIALWING2_ID = "evvafen.roguelife.package_wing_2";
	public const string IOS_PACKAGE_SPECIALWING3_ID = "evvafen.roguelife.package_wing_3";
	public const string IOS_PACKAGE_SPECIALWING4_ID = "evvafen.roguelife.package_wing_4";
	public const string IOS_PACKAGE_SPECIALWING5_ID = "evvafen.roguelife.package_wing_5";


	/// <summary>
	/// SingleUseVG takes name, description, item ID and purchase type, and here name and
	/// description are the same text. PurchaseWithMarket gets the same ID as the item, so the
	/// market product ID equals the item ID, and the double is the price recorded for it. A
	/// single-use good can be bought again and again, each purchase adding to its balance.
	/// </summary>
	public static VirtualGood CASH_GEM_30 = new SingleUseVG(
        "30 Cash", "30 Cash", CASH_GEM30_ID,
        new PurchaseWithMarket(CASH_GEM30_ID, 0.99));

    public static VirtualGood CASH_GEM_50 = new SingleUseVG(
        "50 Cash", "50 Cash", CASH_GEM50_ID,
        new PurchaseWithMarket(CASH_GEM50_ID, 1.99));

    public static VirtualGood CASH_GEM_100 = new SingleUseVG(
        "100 Cash", "100 Cash", CASH_GEM100_ID,
        new PurchaseWithMarket(CASH_GEM100_ID, 2.99));

	/// <summary>
	/// The bonus in this name and the next two exists only as text; the constructor receives no
	/// amount, just the ID and the price.
	/// </summary>
	public static VirtualGood CASH_GEM_300 = new SingleUseVG(
		"300+30 Cash", "300+30 Cash", CASH_GEM300_ID,
		new PurchaseWithMarket(CASH_GEM300_ID, 3.99));

	public static VirtualGood CASH_GEM_500 = new SingleUseVG(
		"500+70 Cash", "500+70 Cash", CASH_GEM500_ID,
		new PurchaseWithMarket(CASH_GEM500_ID, 4.99));

	public static VirtualGood CASH_GEM_1000 = new SingleUseVG(
		"1000+200 Cash", "1000+200 Cash", CASH_GEM1000_ID,
		new PurchaseWithMarket(CASH_GEM1000_ID, 5.99));

	/// <summary>
	/// Every package from here through DAYS30_1 has the same 5.99 price, so only the ID and the
	/// name tell them apart.
	/// </summary>
	public static VirtualGood PACKAGE_FIRSTBUYGEM = new SingleUseVG(
		"first buy gem", "first buy gem", PACKAGE_FIRSTBUYGEM_ID,
		new PurchaseWithMarket(PACKAGE_FIRSTBUYGEM_ID, 5.99));

	public static VirtualGood PACKAGE_BOWMAN = new SingleUseVG(
		"bowman", "bowman", PACKAGE_BOWMAN_ID,
		new PurchaseWithMarket(PACKAGE_BOWMAN_ID, 5.99));

	public static VirtualGood PACKAGE_ARTHUR = new SingleUseVG(
		"arthur", "arthur", PACKAGE_ARTHUR_ID,
		new PurchaseWithMarket(PACKAGE_ARTHUR_ID, 5.99));

	public static VirtualGood PACKAGE_KHAN = new SingleUseVG(
		"khan", "khan", PACKAGE_KHAN_ID,
		new PurchaseWithMarket(PACKAGE_KHAN_ID, 5.99));

	public static VirtualGood PACKAGE_JEANNE = new SingleUseVG(
		"jeanne", "jeanne", PACKAGE_JEANNE_ID,
		new PurchaseWithMarket(PACKAGE_JEANNE_ID, 5.99));

	public static VirtualGood PACKAGE_1000 = new SingleUseVG(
		"1000", "1000", PACKAGE_1000_ID,
		new PurchaseWithMarket(PACKAGE_1000_ID, 5.99));

    public static VirtualGood DAYS30_1 = new SingleUseVG(
        "30 days 1", "30 days 1", DAYS30_1_ID,
        new PurchaseWithMarket(DAYS30_1_ID, 5.99));

    public static VirtualGood PACKAGE_GLOWUP = new SingleUseVG(
        "glowup", "glowup", PACKAGE_GLOWUP_ID,
        new PurchaseWithMarket(PACKAGE_GLOWUP_ID, 24.99));


	/// <summary>
	/// GIFT_100 is declared here but is placed after PACKAGE_LEVELUP3 in GetGoods; the order of
	/// that array, not the order of the fields, is what Soomla receives.
	/// </summary>
	public static VirtualGood GIFT_100 = new SingleUseVG(
		"gift_100", "gift_100", GIFT_100_ID,
		new PurchaseWithMarket(GIFT_100_ID, 10.99));

    /// <summary>
    /// At 0.99, PACKAGE_RELAY is the cheapest package, the same price as CASH_GEM_30.
    /// </summary>
    public static VirtualGood PACKAGE_RELAY = new SingleUseVG(
        "relay", "relay", PACKAGE_RELAY_ID,
        new PurchaseWithMarket(PACKAGE_RELAY_ID, 0.99));

	/// <summary>
	/// The three level-up goods use the relay package's name and description text, so their item
	/// IDs and their prices (29.99, 49.99, 99.99) are the only fields that set them apart from it
	/// and from each other.
	/// </summary>
	public static VirtualGood PACKAGE_LEVELUP1 = new SingleUseVG(
		"relay", "relay", PACKAGE_LEVELUP1_ID,
		new PurchaseWithMarket(PACKAGE_LEVELUP1_ID, 29.99));

	public static VirtualGood PACKAGE_LEVELUP2 = new SingleUseVG(
		"relay", "relay", PACKAGE_LEVELUP2_ID,
		new PurchaseWithMarket(PACKAGE_LEVELUP2_ID, 49.99));

	public static VirtualGood PACKAGE_LEVELUP3 = new SingleUseVG(
		"relay", "relay", PACKAGE_LEVELUP3_ID,
		new PurchaseWithMarket(PACKAGE_LEVELUP3_ID, 99.99));

	/// <summary>
	/// All five wing packages cost 29.99 and differ only by ID and name.
	/// </summary>
	public static VirtualGood PACKAGE_SPECIALWING1 = new SingleUseVG(
		"wing1", "wing1", PACKAGE_SPECIALWING1_ID,
		new PurchaseWithMarket(PACKAGE_SPECIALWING1_ID, 29.99));

	public static VirtualGood PACKAGE_SPECIALWING2 = new SingleUseVG(
		"wing2", "wing2", PACKAGE_SPECIALWING2_ID,
		new PurchaseWithMarket(PACKAGE_SPECIALWING2_ID, 29.99));

	public static VirtualGood PACKAGE_SPECIALWING3 = new SingleUseVG(
		"wing3", "wing3", PACKAGE_SPECIALWING3_ID,
		new PurchaseWithMarket(PACKAGE_SPECIALWING3_ID, 29.99));

	public static VirtualGood PACKAGE_SPECIALWING4 = new SingleUseVG(
		"wing4", "wing4", PACKAGE_SPECIALWING4_ID,
		new PurchaseWithMarket(PACKAGE_SPECIALWING4_ID, 29.99));

	public static VirtualGood PACKAGE_SPECIALWING5 = new SingleUseVG(
		"wing5", "wing5", PACKAGE_SPECIALWING5_ID,
		new PurchaseWithMarket(PACKAGE_SPECIALWING5_ID, 29.99));

#region IOS DEFINITION

	/// <summary>
	/// Each iOS good has the same name, description and price as its short-ID counterpart above,
	/// but uses its iOS product ID as both item ID and market product ID.
	/// </summary>
	public static VirtualGood IOS_CASH_GEM_30 = new SingleUseVG(
		"30 Cash", "30 Cash", IOS_CASH_GEM30_ID,
		new PurchaseWithMarket(IOS_CASH_GEM30_ID, 0.99));

	public static VirtualGood IOS_CASH_GEM_50 = new SingleUseVG(
		"50 Cash", "50 Cash", IOS_CASH_GEM50_ID,
		new PurchaseWithMarket(IOS_CASH_GEM50_ID, 1.99));

	public static VirtualGood IOS_CASH_GEM_100 = new SingleUseVG(
		"100 Cash", "100 Cash", IOS_CASH_GEM100_ID,
		new PurchaseWithMarket(IOS_CASH_GEM100_ID, 2.99));

	public static VirtualGood IOS_CASH_GEM_300 = new SingleUseVG(
		"300+30 Cash", "300+30 Cash", IOS_CASH_GEM300_ID,
		new PurchaseWithMarket(IOS_CASH_GEM300_ID, 3.99));

	public static VirtualGood IOS_CASH_GEM_500 = new SingleUseVG(
		"500+70 Cash", "500+70 Cash", IOS_CASH_GEM500_ID,
		new PurchaseWithMarket(IOS_CASH_GEM500_ID, 4.99));

	public static VirtualGood IOS_CASH_GEM_1000 = new SingleUseVG(
		"1000+200 Cash", "1000+200 Cash", IOS_CASH_GEM1000_ID,
		new PurchaseWithMarket(IOS_CASH_GEM1000_ID, 5.99));

	public static VirtualGood IOS_PACKAGE_FIRSTBUYGEM = new SingleUseVG(
		"first buy gem", "first buy gem", IOS_PACKAGE_FIRSTBUYGEM_ID,
		new PurchaseWithMarket(IOS_PACKAGE_FIRSTBUYGEM_ID, 5.99));

	public static VirtualGood IOS_PACKAGE_BOWMAN = new SingleUseVG(
		"bowman", "bowman", IOS_PACKAGE_BOWMAN_ID,
		new PurchaseWithMarket(IOS_PACKAGE_BOWMAN_ID, 5.99));

	public static VirtualGood IOS_PACKAGE_ARTHUR = new SingleUseVG(
		"arthur", "arthur", IOS_PACKAGE_ARTHUR_ID,
		new PurchaseWithMarket(IOS_PACKAGE_ARTHUR_ID, 5.99));

	public static VirtualGood IOS_PACKAGE_KHAN = new SingleUseVG(
		"khan", "khan", IOS_PACKAGE_KHAN_ID,
		new PurchaseWithMarket(IOS_PACKAGE_KHAN_ID, 5.99));

	public static VirtualGood IOS_PACKAGE_JEANNE = new SingleUseVG(
		"jeanne", "jeanne", IOS_PACKAGE_JEANNE_ID,
		new PurchaseWithMarket(IOS_PACKAGE_JEANNE_ID, 5.99));

	public static VirtualGood IOS_PACKAGE_1000 = new SingleUseVG(
		"1000", "1000", IOS_PACKAGE_1000_ID,
		new PurchaseWithMarket(IOS_PACKAGE_1000_ID, 5.99));

    public static VirtualGood IOS_DAYS30_1 = new SingleUseVG(
        "30 days 1", "30 days 1", IOS_DAYS30_1_ID,
        new PurchaseWithMarket(IOS_DAYS30_1_ID, 5.99));

    public static VirtualGood IOS_PACKAGE_GLOWUP = new SingleUseVG(
        "glowup", "glowup", IOS_PACKAGE_GLOWUP_ID,
        new PurchaseWithMarket(IOS_PACKAGE_GLOWUP_ID, 24.99));

    public static VirtualGood IOS_PACKAGE_RELAY = new SingleUseVG(
        "relay", "relay", IOS_PACKAGE_RELAY_ID,
        new PurchaseWithMarket(IOS_PACKAGE_RELAY_ID, 0.99));

	public static VirtualGood IOS_PACKAGE_LEVELUP1 = new SingleUseVG(
		"relay", "relay", IOS_PACKAGE_LEVELUP1_ID,
		new PurchaseWithMarket(IOS_PACKAGE_LEVELUP1_ID, 29.99));

	public static VirtualGood IOS_PACKAGE_LEVELUP2 = new SingleUseVG(
		"relay", "relay", IOS_PACKAGE_LEVELUP2_ID,
		new PurchaseWithMarket(IOS_PACKAGE_LEVELUP2_ID, 49.99));

	public static VirtualGood IOS_PACKAGE_LEVELUP3 = new SingleUseVG(
		"relay", "relay", IOS_PACKAGE_LEVELUP3_ID,
		new PurchaseWithMarket(IOS_PACKAGE_LEVELUP3_ID, 99.99));

	public static VirtualGood IOS_PACKAGE_SPECIALWING1 = new SingleUseVG(
		"wing1", "wing1", IOS_PACKAGE_SPECIALWING1_ID,
		new PurchaseWithMarket(IOS_PACKAGE_SPECIALWING1_ID, 29.99));

	public static VirtualGood IOS_PACKAGE_SPECIALWING2 = new SingleUseVG(
		"wing2", "wing2", IOS_PACKAGE_SPECIALWING2_ID,
		new PurchaseWithMarket(IOS_PACKAGE_SPECIALWING2_ID, 29.99));

	public static VirtualGood IOS_PACKAGE_SPECIALWING3 = new SingleUseVG(
		"wing3", "wing3", IOS_PACKAGE_SPECIALWING3_ID,
		new PurchaseWithMarket(IOS_PACKAGE_SPECIALWING3_ID, 29.99));

	public static VirtualGood IOS_PACKAGE_SPECIALWING4 = new SingleUseVG(
		"wing4", "wing4", IOS_PACKAGE_SPECIALWING4_ID,
		new PurchaseWithMarket(IOS_PACKAGE_SPECIALWING4_ID, 29.99));

	public static VirtualGood IOS_PACKAGE_SPECIALWING5 = new SingleUseVG(
		"wing5", "wing5", IOS_PACKAGE_SPECIALWING5_ID,
		new PurchaseWithMarket(IOS_PACKAGE_SPECIALWING5_ID, 29.99));

#endregion

    /// <summary>
    /// Returns an empty array: no virtual currency is declared, so no good here can be priced in
    /// one.
    /// </summary>
    public VirtualCurrency[] GetCurrencies()
    {
        return new VirtualCurrency[]
        {
        };
    }

    /// <summary>
    /// Soomla compares this number with the one stored with the previous catalog; raising it when
    /// goods are added or changed is what makes the new list take effect.
    /// </summary>
    public int GetVersion()
    {
        return 8;
    }

    /// <summary>
    /// Builds a new array on each call: the 24 short-ID goods, then the 23 iOS goods. The same
    /// array is returned on every platform, with no filtering here. A good whose static field
    /// exists but which is left out of this list is not handed to Soomla.
    /// </summary>
    public VirtualGood[] GetGoods()
    {
        return new VirtualGood[] { CASH_GEM_30,
            CASH_GEM_50,
            CASH_GEM_100,
            CASH_GEM_300,
            CASH_GEM_500,
			CASH_GEM_1000,
			PACKAGE_FIRSTBUYGEM,
			PACKAGE_BOWMAN,
			PACKAGE_ARTHUR,
			PACKAGE_KHAN,
			PACKAGE_JEANNE,
			PACKAGE_1000,
            DAYS30_1,
            PACKAGE_GLOWUP,
            PACKAGE_RELAY,
			PACKAGE_LEVELUP1,
			PACKAGE_LEVELUP2,
			PACKAGE_LEVELUP3,
			GIFT_100,
			PACKAGE_SPECIALWING1,
			PACKAGE_SPECIALWING2,
			PACKAGE_SPECIALWING3,
			PACKAGE_SPECIALWING4,
			PACKAGE_SPECIALWING5,

            /// 이건 애플 이거 파라미터고 
            IOS_CASH_GEM_30,
            IOS_CASH_GEM_50,
            IOS_CASH_GEM_100,
			IOS_CASH_GEM_300,
			IOS_CASH_GEM_500,
			IOS_CASH_GEM_1000,
			IOS_PACKAGE_FIRSTBUYGEM,
			IOS_PACKAGE_BOWMAN,
			IOS_PACKAGE_ARTHUR,
			IOS_PACKAGE_KHAN,
			IOS_PACKAGE_JEANNE,
			IOS_PACKAGE_1000,
            IOS_DAYS30_1,
            IOS_PACKAGE_GLOWUP,
            IOS_PACKAGE_RELAY,
			IOS_PACKAGE_LEVELUP1,
			IOS_PACKAGE_LEVELUP2,
			IOS_PACKAGE_LEVELUP3,

			IOS_PACKAGE_SPECIALWING1,
			IOS_PACKAGE_SPECIALWING2,
			IOS_PACKAGE_SPECIALWING3,
			IOS_PACKAGE_SPECIALWING4,
			IOS_PACKAGE_SPECIALWING5
        };
    }

    /// <summary>
    /// No currency packs are declared; with no currency, there is nothing for a pack to add to.
    /// </summary>
    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[]
        {
        };
    }

    /// <summary>
    /// No categories are declared, so the goods are not grouped.
    /// </summary>
    public VirtualCategory[] GetCategories()
    {
        return new VirtualCategory[]
        {
        };
    }
}
