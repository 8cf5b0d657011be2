namespace GameAsset
{
    /// <summary>
    /// One material shop good. Its row has the very fields of an arena (red cube) good: the slot it
    /// shows in (_itemGrade, _itemIndex), how it is paid for (_buyType, _buyCost), its draw weight
    /// (_property) and what it grants (_rewardType, _rewardCode, _rewardCount).
    /// </summary>
    public class AssetMeterialGoods : AssetArenaGoods
    {
        public AssetMeterialGoods()
        {
        }

        public AssetMeterialGoods(int ID, int _code, int _index, string _name, int _goodsType, int _itemGrade, int _itemIndex, int _buyType, int _buyCost, int _property, int _rewardType, int _rewardCode, int _rewardCount)
            : base(ID, _code, _index, _name, _goodsType, _itemGrade, _itemIndex, _buyType, _buyCost, _property, _rewardType, _rewardCode, _rewardCount)
        {
        }
    }
}
