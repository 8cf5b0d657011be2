namespace GameAsset
{
    /// <summary>
    /// Build reward table: the rewards a building can pay at each reward level, drawn by
    /// _probability weight among the rows of the same building and level. Codes are in the
    /// 51000000 range, beside the 50000000 building codes.
    /// </summary>
    public class AssetBuildReward_Helper : AssetHelper<AssetBuildReward>
    {
        public AssetBuildReward_Helper()
        {
        }

        public bool RegistData(int ID, short _index, int _code, int _buildCode, short _rewardLevel, int _probability, short _rewardType, int _rewardItemCode, int _rewardItemCount, int _subType)
        {
            AssetBuildReward data = new AssetBuildReward(ID, _index, _code, _buildCode, _rewardLevel, _probability, _rewardType, _rewardItemCode, _rewardItemCount, _subType);
            return base.Add(ID, _code, _index, data);
        }

        /// <summary>
        /// Order is ID, index, code, building, reward level, weight, reward type, item code,
        /// count, sub type. The mine (50000001) at reward level 1 pays a material of the item
        /// table.
        /// </summary>
        public override void RegistryDefaultData()
        {
            RegistData(51000001, 0, 51000001, 50000001, 1, 1000, 20, 10001101, 1, 0);
        }
    }
}
