/*
 * Loads the default build records and offers a lookup by _knightAction. RegistryDefaultData calls
 * RegistData once per row. RegistData builds an AssetBuildData and hands it, with ID, _code and
 * _index, to the inherited Add. FindKnightAction later scans the base class's m_assetDataList, so
 * it sees only records that reached that list.
 */
namespace GameAsset
{
    public class AssetBuildData_Helper : AssetHelper<AssetBuildData>
    {
        public AssetBuildData_Helper() : base()
        {
        }
        /// <summary>
        /// Integer literals in the rows convert to the two short parameters because they are
        /// in-range constants; an int variable would need a cast.
        /// </summary>
        public bool RegistData(int ID, int _code, short _index, int _buildType, short _knightAction, int _upgradeCost, string _objName, string _pointName, string _spriteName, string _toolName, int _requireEnergy)
        {
            AssetBuildData asset = new AssetBuildData(ID, _code, _index, _buildType, _knightAction, _upgradeCost, _objName, _pointName, _spriteName, _toolName, _requireEnergy);

            return base.Add(ID, _code, _index, asset);
        }

        public override void RegistryDefaultData()
        {
            // ID runs from 1 to 17, _code is 50000000 plus ID, and _index is ID minus 1. Every row
            // has _upgradeCost 5000. Only rows with _buildType 1 have a non-zero _requireEnergy
            // (70, 60 or 40); every other row has 0.
            RegistData(                 1, 50000001,       0,            1,      1,       5000, "house_1",  "d_mining",        "houseicon1", "tool_pickaxe", 70); 
            RegistData(                 2, 50000002,       1,            1,      2,       5000, "house_2",  "d_logging",       "houseicon2", "tool_axe", 70); 
            RegistData(                 3, 50000003,       2,            1,      3,       5000, "house_3",  "d_fishing",       "houseicon3", "tool_fishingrod", 70); 
            RegistData(                 4, 50000004,       3,            1,      4,       5000, "house_4",  "d_farming",       "houseicon4", "tool_wateringcan", 70); 
            RegistData(                 5, 50000005,       4,            1,      5,       5000, "house_5",  "d_cooking",       "houseicon5", "tool_medicine", 60); 
            RegistData(                 6, 50000006,       5,            1,      6,       5000, "house_6",  "d_sewing",        "houseicon6", "tool_hammer", 60); 
            RegistData(                 7, 50000007,       6,            6,      7,       5000, "house_7",  "d_bed",           "houseicon7", string.Empty, 0); 
            RegistData(                 8, 50000008,       7,            1,      8,       5000, "house_8",  "d_sofa",          "houseicon8", "tool_paper", 40); 
            RegistData(                 9, 50000009,       8,            1,      9,       5000, "house_9",  "d_desk",          "houseicon9", string.Empty, 40); 
            RegistData(                10, 50000010,       9,            1,      10,      5000, "house_10", "d_fireplace",     "icon_bread2", "tool_cook", 40); 
            RegistData(                11, 50000011,       10,           1,      11,      5000, "house_11", "d_itembox",       "houseicon11", string.Empty, 70); 
            RegistData(                12, 50000012,       11,           5,      12,      5000, "house_12", "d_board",         string.Empty, string.Empty, 0);
            // From here on _knightAction is -1, _buildType rises from 11 to 15 row by row, and the
            // sprite and tool names are empty.
            RegistData(                13, 50000013,       12,          11,      -1,      5000, "house_npc1", "d_npc1",        string.Empty, string.Empty, 0); 
            RegistData(                14, 50000014,       13,          12,      -1,      5000, "house_npc2", "d_npc2",        string.Empty, string.Empty, 0); 
            RegistData(                15, 50000015,       14,          13,      -1,      5000, "house_npc3", "d_npc3",        string.Empty, string.Empty, 0); 
            RegistData(                16, 50000016,       15,          14,      -1,      5000, "house_npc4", "d_npc4",        string.Empty, string.Empty, 0); 
            RegistData(                17, 50000017,       16,          15,      -1,      5000, "flag", "d_flag",              string.Empty, string.Empty, 0); 
        }

        /// <summary>
        /// Returns the first stored record whose _knightAction matches the argument. Values 1
        /// through 12 each match exactly one default row. The five rows with -1 all match a search
        /// for -1, so that call returns whichever of them comes first in the list.
        /// </summary>
        public AssetBuildData FindKnightAction(short knightAction)
        {
            return m_assetDataList.Find(item => item._knightAction == knightAction);
        }
    }
}
