/*
 * Builds the arena shop catalogue and answers grade queries on it. RegistryDefaultData makes one
 * RegistData call per entry. RegistData packs its arguments into an AssetArenaGoods and hands it
 * to the inherited Add, keyed by ID, code and index. FindGradeList then filters the inherited
 * m_assetDataList by _itemGrade, so it can only return entries registered before it runs. The
 * default data holds 23 fixed entries in three regions, and every entry uses the same value for
 * its ID and code.
 */
using System.Collections.Generic;

namespace GameAsset
{
    /// <summary>
    /// Specialises AssetHelper for AssetArenaGoods. The storage list and Add come from that base
    /// class, and this class supplies only the default data and one query.
    /// </summary>
    public class AssetArenaGoods_Helper : AssetHelper<AssetArenaGoods>
    {
        public AssetArenaGoods_Helper() { }

        /// <summary>
        /// Builds one goods record from all thirteen arguments and registers it. The bool it
        /// returns is whatever Add returns for that ID, code and index, so a caller can tell
        /// whether the entry was accepted.
        /// </summary>
        public bool RegistData(int ID, int _code, int _index, string _name,
                                                    int _goodsType,
                                                    int _itemGrade,
                                                    int _itemIndex,
                                                    int _buyType,
                                                    int _buyCost,
                                                    int _property,
                                                    int _rewardType,
                                                    int _rewardCode,
                                                    int _rewardCount)
        {
            // Arguments go to the constructor in the same order as this method's parameter list.
            // Both lists are all ints apart from the name, so reordering one list without the
            // other would silently put values into the wrong fields.
            AssetArenaGoods kData = new AssetArenaGoods(ID, _code, _index, _name,
                                                    _goodsType,
                                                    _itemGrade,
                                                    _itemIndex,
                                                    _buyType,
                                                    _buyCost,
                                                    _property,
                                                    _rewardType,
                                                    _rewardCode,
                                                    _rewardCount);

            // The three key values are passed alongside the record, which already carries the same
            // ID, code and index from the constructor call above.
            return Add(ID, _code, _index, kData);
        }


        /// <summary>
        /// Fills the catalogue with hard-coded entries. Every entry uses goods type 10 and buy type
        /// 4. Entries differ in grade, item index, cost, property, reward type, reward code and
        /// reward count. The bool from each RegistData call is not checked here.
        /// </summary>
        public override void RegistryDefaultData()
        {
            #region Wing Stones

            // The wing stone entries share grade 2, property 250, reward type 20 and reward code
            // 10006105, and their item index runs from 0 to 4. Cost scales with reward count at
            // 200 per unit: count 1 costs 200, 5 costs 1000, 10 costs 2000, 20 costs 4000 and 50
            // costs 10000.
            RegistData(700000000, 700000000, 100, "날개 강화석",
                                               10,
                                                2,
                                                0,
                                                4, 200,
                                                250,
                                                20,
                                                10006105,
                                                1);

            RegistData(700000001, 700000001, 101, "날개 강화석",
                                               10,
                                                2,
                                                1,
                                                4, 1000,
                                                250,
                                                20,
                                                10006105,
                                                5);

            RegistData(700000002, 700000002, 102, "날개 깅화석",
                                               10,
                                                2,
                                                2,
                                                4, 2000,
                                                250,
                                                20,
                                                10006105,
                                                10);

            RegistData(700000003, 700000003, 103, "날개 강화석",
                                               10,
                                                2,
                                                3,
                                                4, 4000,
                                                250,
                                                20,
                                                10006105,
                                                20);

            RegistData(700000004, 700000004, 104, "날개 강화석",
                                               10,
                                                2,
                                                4,
                                                4, 10000,
                                                250,
                                                20,
                                                10006105,
                                                50);

            #endregion

            #region Draws

            // The draw entries switch to reward type 99 with a reward count of 1, and each has its
            // own reward code. Their grades are 2, 3 and 3, and their index values continue from
            // the wing stones at 105 to 107.
            RegistData(700000005, 700000005, 105, "1~3성 날개뽑기",
                                               10,
                                                2,
                                                0,
                                                 4, 22500,
                                                500,
                                                99,
                                                650001044,
                                                1);
            RegistData(700000006, 700000006, 106, "3~5성 날개뽑기",
                                               10,
                                                3,
                                                1,
                                                4, 45000,
                                                350,
                                                99,
                                                650001046,
                                                1);
            RegistData(700000007, 700000007, 107, "3~5성 장비뽑기",
                                               10,
                                                3,
                                                2,
                                                4, 2150,
                                                500,
                                                99,
                                                650001036,
                                                1);
            #endregion

            #region Saleable Items
            // The saleable entries form a grid of grade by item index. Grades 1, 2 and 3 each take
            // item index 0 to 4, with property 320, 200 and 150 respectively. Index values do not
            // run on from 107; they take the values 200 to 203, 300, 303, 501 to 508 and 601.
            RegistData(700000008, 700000008, 200, "3성 장비뽑기",
                                              10,
                                              1,
                                              0,
                                              4, 750,
                                              320,
                                              99,
                                              650001002,
                                              1);
            RegistData(700000009, 700000009, 201, "3성 투구뽑기",
                                               10,
                                               1,
                                               1,
                                               4, 1250,
                                               320,
                                               99,
                                               650001007,
                                               1);
            RegistData(700000010, 700000010, 202, "3성 갑옷뽑기",
                                               10,
                                 1,
                                 2,
                                 4, 1250,
                                 320,
                                 99,
                                 650001012,
                                 1);
            RegistData(700000011, 700000011, 203, "3성 액세서리 뽑기",
                                               10,
                                 1,
                                 3,
                                 4, 1050,
                                 320,
                                 99,
                                 650001017,
                                 1);
            RegistData(700000012, 700000012, 300, "3성 펫 뽑기",
                                 10,
                                 1,
                                 4,
                                 4, 1050,
                                 320,
                                 99,
                                 650001022,
                                 1);
            // Within each grade of this region, item index 0 has the lowest cost, and indexes 1
            // and 2 share the highest. For example, grade 2 costs 7050, 8500, 8500, 8000 and 8000
            // across item index 0 to 4.
            RegistData(700000013, 700000013, 303, "4성 장비뽑기",
                                 10,
                                 2,
                                 0,
                                 4, 7050,
                                 200,
                                 99,
                                 650001003,
                                 1);
            RegistData(700000014, 700000014, 501, "4성 투구뽑기",
                                 10,
                                 2,
                                 1,
                                 4, 8500,
                                 200,
                                 99,
                                 650001008,
                                 1);
            RegistData(700000015, 700000015, 502, "4성 갑옷뽑기",
                                 10,
                                 2,
                                 2,
                                 4, 8500,
                                 200,
                                 99,
                                 650001013,
                                 1);
            RegistData(700000016, 700000016, 503, "4성 액세서리 뽑기",
                                 10,
                                 2,
                                 3,
                                 4, 8000,
                                 200,
                                 99,
                                 650001018,
                                 1);
            RegistData(700000017, 700000017, 504, "4성 펫 뽑기",
                                 10,
                                 2,
                                 4,
                                 4, 8000,
                                 200,
                                 99,
                                 650001023,
                                 1);
            RegistData(700000018, 700000018, 505, "5성 장비뽑기",
                                 10,
                                 3,
                                 0,
                                 4, 16800,
                                 150,
                                 99,
                                 650001004,
                                 1);
            RegistData(700000019, 700000019, 506, "5성 투구뽑기",
                                 10,
                                 3,
                                 1,
                                 4, 19200,
                                 150,
                                 99,
                                 650001009,
                                 1);
            RegistData(700000020, 700000020, 507, "5성 갑옷뽑기",
                                 10,
                                 3,
                                 2,
                                 4, 19200,
                                 150,
                                 99,
                                 650001014,
                                 1);
            RegistData(700000021, 700000021, 508, "5성 액세서리 뽑기",
                                               10,
                                 3,
                                 3,
                                 4, 18000,
                                 150,
                                 99,
                                 650001019,
                                 1);
            RegistData(700000022, 700000022, 601, "5성 펫 뽑기",
                                10,
                                3,
                                4,
                                4, 18000,
                                150,
                                99,
                                650001024,
                                1);
            #endregion //Saleable Items
        }



        /// <summary>
        /// Returns through _outList every entry in m_assetDataList whose _itemGrade equals _grade.
        /// List.FindAll builds a new list, so adding to or removing from the result leaves the
        /// stored list unchanged. A grade with no matches gives an empty list, not null. If all the
        /// default entries are held in that list, grade 1 yields 5 entries, grade 2 yields 11 (five
        /// wing stones, one draw and five saleable) and grade 3 yields 7.
        /// </summary>
        public void FindGradeList(int _grade, out List<AssetArenaGoods> _outList)
        {
            _outList = m_assetDataList.FindAll(item => item._itemGrade == _grade);
        }
    }
}
