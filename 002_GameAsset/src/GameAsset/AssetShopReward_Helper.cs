/*
 * Builds the fixed table of shop reward rows. RegistryDefaultData calls RegistData once per row,
 * and RegistData wraps the values in an AssetShopReward and hands it to the inherited Add with its
 * ID, code and index. Rows that share a _shopCode form a group, and in most groups _rewardNum
 * counts upward from 1. The rows are stored in the AssetHelper base, so how they are looked up or
 * replaced is decided there, not in this class.
 */
namespace GameAsset
{
    /// <summary>
    /// Typed helper for AssetShopReward that adds only a typed RegistData and the hard-coded rows.
    /// </summary>
    public class AssetShopReward_Helper : AssetHelper<AssetShopReward>
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="AssetShopReward_Helper"/> class.
		/// </summary>
        public AssetShopReward_Helper()
        {

        }

		/// <summary>
		/// Registers the data to base container.
		/// </summary>
		/// <returns><c>true</c>, if data was registed, <c>false</c> otherwise.</returns>
        public bool RegistData(int ID, int _code, int _shopCode, int _index, short _rewardNum, short _rewardType, int _rewardCode, int _rewardcount)
        {
            // All eight arguments go into the instance. _shopCode, _rewardNum, _rewardType,
            // _rewardCode and _rewardcount can be reached only through it, because Add receives
            // just ID, _code and _index.
            AssetShopReward _instance = new AssetShopReward(ID, _code, _shopCode, _index, _rewardNum, _rewardType, _rewardCode, _rewardcount);

			// Returns the bool from the inherited Add; the calls in RegistryDefaultData discard
			// it.
			return base.Add(ID, _code, _index, _instance);
        }


        /// <summary>
        /// Every row passes the same number as ID and _code. _index does not follow call order: the
        /// rows for shops 80000010 and 80000011 take 46 to 56, and the six rows registered after
        /// them take 40 to 45.
        /// </summary>
        public override void RegistryDefaultData()
        {
            this.RegistData(670000101, 670000101, 80000000, 0, (short)1, (short)99, 650001035, 1);
            this.RegistData(670000201, 670000201, 80000001, 1, (short)1, (short)99, 650001036, 1);

            // Shop 80000002 has ten rows with _index 2 to 11 and _rewardNum 1 to 10, so _index is
            // _rewardNum + 1 throughout; for example, 670000305 has _rewardNum 5 and _index 6.
            this.RegistData(670000301, 670000301, 80000002, 2, (short)1, (short)99, 650001036, 1);

            this.RegistData(670000302, 670000302, 80000002, 3, (short)2, (short)99, 650001036, 1);

            this.RegistData(670000303, 670000303, 80000002, 4, (short)3, (short)99, 650001036, 1);

            this.RegistData(670000304, 670000304, 80000002, 5, (short)4, (short)99, 650001036, 1);

            this.RegistData(670000305, 670000305, 80000002, 6, (short)5, (short)99, 650001036, 1);

            this.RegistData(670000306, 670000306, 80000002, 7, (short)6, (short)99, 650001036, 1);

            this.RegistData(670000307, 670000307, 80000002, 8, (short)7, (short)99, 650001036, 1);

            this.RegistData(670000308, 670000308, 80000002, 9, (short)8, (short)99, 650001036, 1);

            this.RegistData(670000309, 670000309, 80000002, 10, (short)9, (short)99, 650001036, 1);

            // The last row of shop 80000002 keeps type 99 but names a different _rewardCode from
            // the nine rows before it.
            this.RegistData(670000310, 670000310, 80000002, 11, (short)10, (short)99, 650001003, 1);

            // Type 9 rows carry _rewardCode 0 and put the amount in _rewardcount (50, 100, 200).
            // The type 99 and 98 rows instead name a code and give a count of 1.
            this.RegistData(670000398, 670000398, 80000008, 12, (short)1, (short)9, 0, 50);

            this.RegistData(670000399, 670000399, 80000009, 13, (short)2, (short)9, 0, 100);

            this.RegistData(670000401, 670000401, 80000004, 14, (short)3, (short)9, 0, 200);

            // Shops 80000003 (five rows) and 80000007 (ten rows) share type 98 and _rewardCode
            // 680100000. _rewardNum restarts at 1 when each shop begins.
            this.RegistData(670000402, 670000402, 80000003, 15, (short)1, (short)98, 680100000, 1);

            this.RegistData(670000403, 670000403, 80000003, 16, (short)2, (short)98, 680100000, 1);

            this.RegistData(670000404, 670000404, 80000003, 17, (short)3, (short)98, 680100000, 1);

            this.RegistData(670000405, 670000405, 80000003, 18, (short)4, (short)98, 680100000, 1);

            this.RegistData(670000406, 670000406, 80000003, 19, (short)5, (short)98, 680100000, 1);

            this.RegistData(670000411, 670000411, 80000007, 20, (short)1, (short)98, 680100000, 1);

            this.RegistData(670000412, 670000412, 80000007, 21, (short)2, (short)98, 680100000, 1);

            this.RegistData(670000413, 670000413, 80000007, 22, (short)3, (short)98, 680100000, 1);

            this.RegistData(670000414, 670000414, 80000007, 23, (short)4, (short)98, 680100000, 1);

            this.RegistData(670000415, 670000415, 80000007, 24, (short)5, (short)98, 680100000, 1);

            this.RegistData(670000416, 670000416, 80000007, 25, (short)6, (short)98, 680100000, 1);

            this.RegistData(670000417, 670000417, 80000007, 26, (short)7, (short)98, 680100000, 1);

            this.RegistData(670000418, 670000418, 80000007, 27, (short)8, (short)98, 680100000, 1);

            this.RegistData(670000419, 670000419, 80000007, 28, (short)9, (short)98, 680100000, 1);

            this.RegistData(670000420, 670000420, 80000007, 29, (short)10, (short)98, 680100000, 1);

            this.RegistData(670000501, 670000501, 80000006, 30, (short)1, (short)99, 650001035, 1);

            this.RegistData(670000502, 670000502, 80000006, 31, (short)2, (short)99, 650001035, 1);

			this.RegistData(670000503, 670000503, 80000006, 32, (short)3, (short)99, 650001035, 1);

			this.RegistData(670000504, 670000504, 80000006, 33, (short)4, (short)99, 650001035, 1);

			this.RegistData(670000505, 670000505, 80000006, 34, (short)5, (short)99, 650001035, 1);

			this.RegistData(670000506, 670000506, 80000006, 35, (short)6, (short)99, 650001035, 1);

			this.RegistData(670000507, 670000507, 80000006, 36, (short)7, (short)99, 650001035, 1);

			this.RegistData(670000508, 670000508, 80000006, 37, (short)8, (short)99, 650001035, 1);

			this.RegistData(670000509, 670000509, 80000006, 38, (short)9, (short)99, 650001035, 1);

			this.RegistData(670000510, 670000510, 80000006, 39, (short)10, (short)99, 650001035, 1);

			this.RegistData(670000601, 670000601, 80000010, 46, (short)1, (short)99, 650001053, 1);

			// Every row of shop 80000011 keeps _rewardNum 1, so inside this group only ID and
			// _index tell the rows apart.
			this.RegistData(670000602, 670000602, 80000011, 47, (short)1, (short)99, 650001053, 1);

			this.RegistData(670000603, 670000603, 80000011, 48, (short)1, (short)99, 650001053, 1);

			this.RegistData(670000604, 670000604, 80000011, 49, (short)1, (short)99, 650001053, 1);

			this.RegistData(670000605, 670000605, 80000011, 50, (short)1, (short)99, 650001053, 1);

			this.RegistData(670000606, 670000606, 80000011, 51, (short)1, (short)99, 650001053, 1);

			this.RegistData(670000607, 670000607, 80000011, 52, (short)1, (short)99, 650001053, 1);

			this.RegistData(670000608, 670000608, 80000011, 53, (short)1, (short)99, 650001053, 1);

			this.RegistData(670000609, 670000609, 80000011, 54, (short)1, (short)99, 650001053, 1);
			
			this.RegistData(670000610, 670000610, 80000011, 55, (short)1, (short)99, 650001053, 1);

			this.RegistData(670000611, 670000611, 80000011, 56, (short)1, (short)99, 650001053, 1);
			
			// Six type 1 rows, each with its own _shopCode from 80001001 to 80001006 and _index
			// from 40 to 45. The code is 0 and the amount rises from 10000 to 600000.
			this.RegistData(670001001, 670001001, 80001001, 40, (short)1, (short)1, 0, 10000);

			this.RegistData(670001002, 670001002, 80001002, 41, (short)1, (short)1, 0, 20000);

			this.RegistData(670001003, 670001003, 80001003, 42, (short)1, (short)1, 0, 60000);

			this.RegistData(670001004, 670001004, 80001004, 43, (short)1, (short)1, 0, 100000);

			this.RegistData(670001005, 670001005, 80001005, 44, (short)1, (short)1, 0, 200000);

			this.RegistData(670001006, 670001006, 80001006, 45, (short)1, (short)1, 0, 600000);
        }
    }

}
