/*
 * Defines AssetArenaGoods, a plain record for one arena goods entry. It holds identity fields (ID,
 * _code, _index, _name), item grade and index, a buy type and cost, and a reward given as type,
 * code and count. This file defines only the record, with no helper or rows.
 */
namespace GameAsset
{
    public class AssetArenaGoods
    {
        public int ID;
        public int _code;
        public int _index;
        public string _name;
        public int _goodsType;
        public int _itemGrade;
        public int _itemIndex;
        public int _buyType;
        public int _buyCost;
        public int _property;
        public int _rewardType;
        public int _rewardCode;
        public int _rewardCount;
        
        /// <summary>
        /// Sets _name to string.Empty rather than null, and every int field to 0.
        /// </summary>
        public AssetArenaGoods()
        {
            ID = 0;
            _code = 0;
            _index = 0;
            _name = string.Empty;
            _goodsType = 0;
            _itemGrade = 0;
            _itemIndex = 0;
            _buyType = 0;
            _buyCost = 0;
            _property = 0;
            _rewardType = 0;
            _rewardCode = 0;
            _rewardCount = 0;
        }
        
        /// <summary>
        /// Copies twelve ints and one string by position. Because most arguments are ints, swapping
        /// two of them still compiles, so callers must keep this exact order.
        /// </summary>
        public AssetArenaGoods(int ID, int _code, int _index, string _name, int _goodsType, int _itemGrade, int _itemIndex, int _buyType, int _buyCost, int _property, int _rewardType, int _rewardCode, int _rewardCount)
        {
            this.ID = ID;
            this._code = _code;
            this._index = _index;
            this._name = _name;
            this._goodsType = _goodsType;
            this._itemGrade = _itemGrade;
            this._itemIndex = _itemIndex;
            this._buyType = _buyType;
            this._buyCost = _buyCost;
            this._property = _property;
            this._rewardType = _rewardType;
            this._rewardCode = _rewardCode;
            this._rewardCount = _rewardCount;
        }
        
        ~AssetArenaGoods()
        {
        }
    }
}
