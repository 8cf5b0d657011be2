namespace GameAsset
{
    /// <summary>
    /// One good of the in-game shops. _shopType picks the screen that lists it (1 the gacha shop,
    /// 2 the etc goods of the material shop, 3 the gold goods of the cash shop), _goodsIndex is
    /// its slot on that screen, and exactly one of the _buy* prices is set. What a good grants is
    /// in the shop reward rows whose _shopCode is this _code; etc and gold goods show their
    /// amount in _goodsAmount, gacha goods their number of draws in _goodsCount.
    /// </summary>
    public class AssetShopData
    {
        public int ID;
        public int _code;
        public int _index;
        public int _shopType;
        public int _show;
        public int _goodsIndex;
        public int _goodsType;
        public int _goodsAmount;
        public int _goodsCount;
        public string _name;
        public string _iconName;
        public int _buyGem;
        public int _buyGold;
        public int _buyCoin;
        public int _buyClover;

        public AssetShopData()
        {
            ID = 0;
            _code = 0;
            _index = 0;
            _shopType = 0;
            _show = 0;
            _goodsIndex = 0;
            _goodsType = 0;
            _goodsAmount = 0;
            _goodsCount = 0;
            _name = string.Empty;
            _iconName = string.Empty;
            _buyGem = 0;
            _buyGold = 0;
            _buyCoin = 0;
            _buyClover = 0;
        }

        public AssetShopData(int ID, int _code, int _index, int _shopType, int _show, int _goodsIndex, int _goodsType, int _goodsAmount, int _goodsCount, string _name, string _iconName, int _buyGem, int _buyGold, int _buyCoin, int _buyClover)
        {
            this.ID = ID;
            this._code = _code;
            this._index = _index;
            this._shopType = _shopType;
            this._show = _show;
            this._goodsIndex = _goodsIndex;
            this._goodsType = _goodsType;
            this._goodsAmount = _goodsAmount;
            this._goodsCount = _goodsCount;
            this._name = _name;
            this._iconName = _iconName;
            this._buyGem = _buyGem;
            this._buyGold = _buyGold;
            this._buyCoin = _buyCoin;
            this._buyClover = _buyClover;
        }

        ~AssetShopData()
        {
        }
    }

    /// <summary>
    /// Shop goods table; the screens walk it by position and pick rows by _shopType and
    /// _goodsIndex.
    /// </summary>
    public class AssetShopData_Helper : AssetHelper<AssetShopData>
    {
        public AssetShopData_Helper()
        {
        }

        public bool RegistData(int ID, int _code, int _index, int _shopType, int _show, int _goodsIndex, int _goodsType, int _goodsAmount, int _goodsCount, string _name, string _iconName, int _buyGem, int _buyGold, int _buyCoin, int _buyClover)
        {
            AssetShopData data = new AssetShopData(ID, _code, _index, _shopType, _show, _goodsIndex, _goodsType, _goodsAmount, _goodsCount, _name, _iconName, _buyGem, _buyGold, _buyCoin, _buyClover);
            return base.Add(ID, _code, _index, data);
        }

        /// <summary>
        /// Codes are the shop codes of the shop reward table (80000000 range). Order is ID, code,
        /// index, shopType, show, goodsIndex, goodsType, amount, count, name, icon, gem, gold,
        /// coin, clover.
        /// </summary>
        public override void RegistryDefaultData()
        {
            // 가챠 상점: one draw for medals, one draw and ten draws for gems; the goods type is
            // the kind of ball the machine drops (UI_GachaShop.ball, two kinds: a gem box's ball
            // shows the grade drawn, kind 1's none) and the count the number of balls. 80000002 is
            // the ten-draw good whose price the server may lower ("Gacha_Price_Sale_10").
            RegistData(80000000, 80000000, 0, 1, 1, 0, 1, 0, 1, "shop_gacha1", "shopicon_gacha1", 0, 0, 100, 0);
            RegistData(80000001, 80000001, 1, 1, 1, 1, 0, 0, 1, "shop_gacha2", "shopicon_gacha2", 30, 0, 0, 0);
            RegistData(80000002, 80000002, 2, 1, 1, 2, 0, 0, 10, "shop_gacha3", "shopicon_gacha3", 280, 0, 0, 0);

            // 기타 잡품: bread (goods type 1) in three bundles that match the bread rewards of the
            // shop reward table, and the nickname change (goods type 3), which has no reward row.
            RegistData(80000008, 80000008, 3, 2, 1, 0, 1, 50, 0, "shop_bread1", "icon_bread1", 0, 5000, 0, 0);
            RegistData(80000009, 80000009, 4, 2, 1, 1, 1, 100, 0, "shop_bread2", "icon_bread2", 10, 0, 0, 0);
            RegistData(80000004, 80000004, 5, 2, 1, 2, 1, 200, 0, "shop_bread3", "icon_bread3", 18, 0, 0, 0);
            RegistData(80000005, 80000005, 6, 2, 1, 3, 3, 1, 0, "shop_changeNick", "icon_changeNick", 100, 0, 0, 0);

            // 골드 상점: six gold goods bought with gems; the amounts are those of the gold
            // rewards 80001001 to 80001006.
            RegistData(80001001, 80001001, 7, 3, 1, 0, 0, 10000, 0, "goldItem1", "shopicon_gold1", 10, 0, 0, 0);
            RegistData(80001002, 80001002, 8, 3, 1, 1, 0, 20000, 0, "goldItem2", "shopicon_gold2", 20, 0, 0, 0);
            RegistData(80001003, 80001003, 9, 3, 1, 2, 0, 60000, 0, "goldItem3", "shopicon_gold3", 50, 0, 0, 0);
            RegistData(80001004, 80001004, 10, 3, 1, 3, 0, 100000, 0, "goldItem4", "shopicon_gold4", 80, 0, 0, 0);
            RegistData(80001005, 80001005, 11, 3, 1, 4, 0, 200000, 0, "goldItem5", "shopicon_gold5", 150, 0, 0, 0);
            RegistData(80001006, 80001006, 12, 3, 1, 5, 0, 600000, 0, "goldItem6", "shopicon_gold6", 400, 0, 0, 0);
        }
    }
}
