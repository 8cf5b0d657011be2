/*
 * Holds the knight weapon table. RegistData packs one row's values into an AssetKnightWeapon and
 * hands it to the inherited Add, keyed by ID, code and index. RegistryDefaultData feeds in sixty
 * built-in rows. The two Find overloads search the inherited m_assetDataList with a predicate, so
 * they only see rows registered before the call.
 */
namespace GameAsset {

    /// <summary>
    /// Only the row layout and the lookups live here; storage, Add and Clear come from
    /// AssetHelper&lt;AssetKnightWeapon&gt;.
    /// </summary>
    public class AssetKnightWeapon_Helper : AssetHelper<AssetKnightWeapon> {
        public AssetKnightWeapon_Helper() {
        }

        /// <summary>
        /// The parameters map one to one onto the AssetKnightWeapon constructor in the same order.
        /// Adding a column therefore means changing both signatures and every call in
        /// RegistryDefaultData. The result is whatever Add reports, and RegistryDefaultData ignores
        /// it.
        /// </summary>
        public bool RegistData(int ID, int _code, short _index, int _equipType, int _level, int _equipGrade, int _levelIndex, int _needItemCode1, int _needItemCount1, int _needItemCode2, int _needItemCount2, int _needItemCode3, int _needItemCount3, int _needItemCode4, int _needItemCount4, int _attackPoint) {
            AssetKnightWeapon weaponData = new AssetKnightWeapon( ID,  _code,  _index,  _equipType,  _level,  _equipGrade,  _levelIndex,  _needItemCode1,  _needItemCount1,  _needItemCode2,  _needItemCount2,  _needItemCode3,  _needItemCount3,  _needItemCode4,  _needItemCount4,  _attackPoint);
            return Add(ID, _code, _index, weaponData);
        }


        public override void RegistryDefaultData() {
    // Rows follow a fixed pattern: _index and _level are ID minus 1, _equipGrade is 1 plus level /
    // 10, and _levelIndex is level % 10. The four material codes for grade g are 100010g1 to
    // 100010g4, and every row uses equip type 8. For example, ID 25 gives level 24, grade 3, level
    // index 4 and materials 10001301 to 10001304.
    RegistData(1, 300000001, 0, 8, 0, 1, 0, 10001101, 1, 10001102, 1, 10001103, 1, 10001104, 1, 12);
    RegistData(2, 300000002, 1, 8, 1, 1, 1, 10001101, 2, 10001102, 1, 10001103, 1, 10001104, 1, 18);
    RegistData(3, 300000003, 2, 8, 2, 1, 2, 10001101, 2, 10001102, 2, 10001103, 2, 10001104, 2, 24);
    RegistData(4, 300000004, 3, 8, 3, 1, 3, 10001101, 3, 10001102, 3, 10001103, 2, 10001104, 2, 30);
    RegistData(5, 300000005, 4, 8, 4, 1, 4, 10001101, 3, 10001102, 3, 10001103, 3, 10001104, 3, 36);
    RegistData(6, 300000006, 5, 8, 5, 1, 5, 10001101, 3, 10001102, 3, 10001103, 4, 10001104, 3, 42);
    RegistData(7, 300000007, 6, 8, 6, 1, 6, 10001101, 3, 10001102, 4, 10001103, 3, 10001104, 4, 48);
    RegistData(8, 300000008, 7, 8, 7, 1, 7, 10001101, 4, 10001102, 4, 10001103, 4, 10001104, 4, 54);
    RegistData(9, 300000009, 8, 8, 8, 1, 8, 10001101, 4, 10001102, 4, 10001103, 5, 10001104, 5, 60);
    RegistData(10, 300000010, 9, 8, 9, 1, 9, 10001101, 5, 10001102, 5, 10001103, 5, 10001104, 5, 66);
    // At each grade change _levelIndex restarts at 0 and attack point jumps. Grade 1 steps by 6
    // (12 to 66), grade 2 by 8 (90 to 162), grade 3 by 10 (194 to 284), grade 4 by 12 (324 to
    // 432), and grades 5 and 6 by 20 (480 to 660, then 680 to 860).
    RegistData(11, 300000011, 10, 8, 10, 2, 0, 10001201, 1, 10001202, 1, 10001203, 1, 10001204, 1, 90);
    RegistData(12, 300000012, 11, 8, 11, 2, 1, 10001201, 2, 10001202, 1, 10001203, 1, 10001204, 1, 98);
    RegistData(13, 300000013, 12, 8, 12, 2, 2, 10001201, 2, 10001202, 2, 10001203, 2, 10001204, 2, 106);
    RegistData(14, 300000014, 13, 8, 13, 2, 3, 10001201, 3, 10001202, 3, 10001203, 2, 10001204, 2, 114);
    RegistData(15, 300000015, 14, 8, 14, 2, 4, 10001201, 3, 10001202, 2, 10001203, 2, 10001204, 4, 122);
    RegistData(16, 300000016, 15, 8, 15, 2, 5, 10001201, 3, 10001202, 3, 10001203, 4, 10001204, 3, 130);
    RegistData(17, 300000017, 16, 8, 16, 2, 6, 10001201, 3, 10001202, 4, 10001203, 3, 10001204, 4, 138);
    RegistData(18, 300000018, 17, 8, 17, 2, 7, 10001201, 4, 10001202, 4, 10001203, 5, 10001204, 3, 146);
    RegistData(19, 300000019, 18, 8, 18, 2, 8, 10001201, 4, 10001202, 5, 10001203, 5, 10001204, 5, 154);
    RegistData(20, 300000020, 19, 8, 19, 2, 9, 10001201, 5, 10001202, 5, 10001203, 5, 10001204, 5, 162);
    RegistData(21, 300000021, 20, 8, 20, 3, 0, 10001301, 1, 10001302, 1, 10001303, 1, 10001304, 1, 194);
    RegistData(22, 300000022, 21, 8, 21, 3, 1, 10001301, 2, 10001302, 1, 10001303, 1, 10001304, 1, 204);
    RegistData(23, 300000023, 22, 8, 22, 3, 2, 10001301, 2, 10001302, 2, 10001303, 2, 10001304, 2, 214);
    RegistData(24, 300000024, 23, 8, 23, 3, 3, 10001301, 3, 10001302, 3, 10001303, 2, 10001304, 2, 224);
    RegistData(25, 300000025, 24, 8, 24, 3, 4, 10001301, 3, 10001302, 3, 10001303, 3, 10001304, 3, 234);
    RegistData(26, 300000026, 25, 8, 25, 3, 5, 10001301, 3, 10001302, 3, 10001303, 3, 10001304, 4, 244);
    RegistData(27, 300000027, 26, 8, 26, 3, 6, 10001301, 3, 10001302, 4, 10001303, 4, 10001304, 3, 254);
    RegistData(28, 300000028, 27, 8, 27, 3, 7, 10001301, 4, 10001302, 4, 10001303, 4, 10001304, 4, 264);
    RegistData(29, 300000029, 28, 8, 28, 3, 8, 10001301, 4, 10001302, 4, 10001303, 5, 10001304, 5, 274);
    RegistData(30, 300000030, 29, 8, 29, 3, 9, 10001301, 5, 10001302, 5, 10001303, 5, 10001304, 5, 284);
    RegistData(31, 300000031, 30, 8, 30, 4, 0, 10001401, 1, 10001402, 1, 10001403, 1, 10001404, 1, 324);
    RegistData(32, 300000032, 31, 8, 31, 4, 1, 10001401, 2, 10001402, 1, 10001403, 1, 10001404, 1, 336);
    RegistData(33, 300000033, 32, 8, 32, 4, 2, 10001401, 2, 10001402, 2, 10001403, 2, 10001404, 2, 348);
    RegistData(34, 300000034, 33, 8, 33, 4, 3, 10001401, 2, 10001402, 2, 10001403, 3, 10001404, 2, 360);
    RegistData(35, 300000035, 34, 8, 34, 4, 4, 10001401, 2, 10001402, 3, 10001403, 2, 10001404, 3, 372);
    RegistData(36, 300000036, 35, 8, 35, 4, 5, 10001401, 3, 10001402, 3, 10001403, 3, 10001404, 3, 384);
    RegistData(37, 300000037, 36, 8, 36, 4, 6, 10001401, 4, 10001402, 4, 10001403, 3, 10001404, 3, 396);
    RegistData(38, 300000038, 37, 8, 37, 4, 7, 10001401, 4, 10001402, 4, 10001403, 4, 10001404, 4, 408);
    RegistData(39, 300000039, 38, 8, 38, 4, 8, 10001401, 4, 10001402, 4, 10001403, 5, 10001404, 5, 420);
    RegistData(40, 300000040, 39, 8, 39, 4, 9, 10001401, 5, 10001402, 5, 10001403, 5, 10001404, 5, 432);
    RegistData(41, 300000041, 40, 8, 40, 5, 0, 10001501, 1, 10001502, 1, 10001503, 1, 10001504, 1, 480);
    RegistData(42, 300000042, 41, 8, 41, 5, 1, 10001501, 2, 10001502, 1, 10001503, 2, 10001504, 1, 500);
    RegistData(43, 300000043, 42, 8, 42, 5, 2, 10001501, 2, 10001502, 2, 10001503, 2, 10001504, 2, 520);
    RegistData(44, 300000044, 43, 8, 43, 5, 3, 10001501, 2, 10001502, 3, 10001503, 2, 10001504, 3, 540);
    RegistData(45, 300000045, 44, 8, 44, 5, 4, 10001501, 3, 10001502, 3, 10001503, 3, 10001504, 3, 560);
    RegistData(46, 300000046, 45, 8, 45, 5, 5, 10001501, 4, 10001502, 3, 10001503, 4, 10001504, 3, 580);
    RegistData(47, 300000047, 46, 8, 46, 5, 6, 10001501, 4, 10001502, 4, 10001503, 4, 10001504, 4, 600);
    RegistData(48, 300000048, 47, 8, 47, 5, 7, 10001501, 4, 10001502, 5, 10001503, 4, 10001504, 5, 620);
    RegistData(49, 300000049, 48, 8, 48, 5, 8, 10001501, 5, 10001502, 5, 10001503, 5, 10001504, 5, 640);
    RegistData(50, 300000050, 49, 8, 49, 5, 9, 10001501, 5, 10001502, 5, 10001503, 5, 10001504, 5, 660);
    RegistData(51, 300000051, 50, 8, 50, 6, 0, 10001601, 1, 10001602, 1, 10001603, 1, 10001604, 1, 680);
    RegistData(52, 300000052, 51, 8, 51, 6, 1, 10001601, 1, 10001602, 1, 10001603, 1, 10001604, 1, 700);
    RegistData(53, 300000053, 52, 8, 52, 6, 2, 10001601, 2, 10001602, 2, 10001603, 2, 10001604, 2, 720);
    RegistData(54, 300000054, 53, 8, 53, 6, 3, 10001601, 3, 10001602, 3, 10001603, 3, 10001604, 3, 740);
    RegistData(55, 300000055, 54, 8, 54, 6, 4, 10001601, 3, 10001602, 3, 10001603, 3, 10001604, 3, 760);
    RegistData(56, 300000056, 55, 8, 55, 6, 5, 10001601, 3, 10001602, 3, 10001603, 3, 10001604, 3, 780);
    RegistData(57, 300000057, 56, 8, 56, 6, 6, 10001601, 4, 10001602, 4, 10001603, 4, 10001604, 4, 800);
    RegistData(58, 300000058, 57, 8, 57, 6, 7, 10001601, 5, 10001602, 5, 10001603, 5, 10001604, 5, 820);
    RegistData(59, 300000059, 58, 8, 58, 6, 8, 10001601, 5, 10001602, 5, 10001603, 5, 10001604, 5, 840);
    // The last row, level 59, is the only one whose item codes and counts are all zero.
    RegistData(60, 300000060, 59, 8, 59, 6, 9, 0, 0, 0, 0, 0, 0, 0, 0, 860);
  }

        /// <summary>
        /// Matches on _level alone. In the default rows each level from 0 to 59 is used once, so
        /// Find(24) returns the row with ID 25.
        /// </summary>
        public AssetKnightWeapon Find(int _level) {
            return m_assetDataList.Find(item => { return item._level == _level; });
        }

        /// <summary>
        /// Both equip type and grade must match. In the default data ten rows share each pair, for
        /// example (8, 2) covers IDs 11 to 20, so which row comes back depends on the list's search
        /// order, not on level. A pair such as (8, 7) matches no default row.
        /// </summary>
        public AssetKnightWeapon Find(int equipType, int equipGrade) {
            return m_assetDataList.Find(item => { return (item._equipType == equipType)&&(item._equipGrade == equipGrade); });
        }
    }
}
