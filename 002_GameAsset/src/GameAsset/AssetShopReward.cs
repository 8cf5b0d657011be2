namespace GameAsset
{
    /// <summary>
    /// One reward slot of a shop good: the shop it belongs to (_shopCode, the _code of a shop
    /// row), its slot number and what it grants (_rewardType, _rewardCode, _rewardcount).
    /// </summary>
    public class AssetShopReward
    {
        public int ID;
        public int _code;
        public int _shopCode;
        public int _index;
        public short _rewardNum;
        public short _rewardType;
        public int _rewardCode;
        public int _rewardcount;

        public AssetShopReward()
        {
            ID = 0;
            _code = 0;
            _shopCode = 0;
            _index = 0;
            _rewardNum = 0;
            _rewardType = 0;
            _rewardCode = 0;
            _rewardcount = 0;
        }

        public AssetShopReward(int ID, int _code, int _shopCode, int _index, short _rewardNum, short _rewardType, int _rewardCode, int _rewardcount)
        {
            this.ID = ID;
            this._code = _code;
            this._shopCode = _shopCode;
            this._index = _index;
            this._rewardNum = _rewardNum;
            this._rewardType = _rewardType;
            this._rewardCode = _rewardCode;
            this._rewardcount = _rewardcount;
        }

        ~AssetShopReward()
        {
        }
    }
}
