/*
 * Loads the fixed story script rows into the inherited AssetHelper container. RegistryDefaultData
 * makes every RegistData call shown, and each call builds one AssetStory and passes it to Add with
 * its ID, code and _index. Rows come in groups that share an _index, and _subIndex counts 0, 1, 2
 * and so on inside each group in call order, so a group reads as a numbered run of lines. Nothing
 * is computed or checked here; the rows carry only literal values.
 */
namespace GameAsset
{
    /// <summary>
    /// Typed helper for AssetStory; it keeps no fields or state of its own beyond what AssetHelper
    /// holds.
    /// </summary>
    public class AssetStory_Helper : AssetHelper<AssetStory>
    {

        /// <summary>
        /// The constructor loads no rows itself; they are added when RegistryDefaultData runs.
        /// </summary>
        public AssetStory_Helper()
        {

        }

        /// <summary>
        /// Takes every AssetStory field in constructor order. Swapping two neighbouring int
        /// arguments, such as _lookX and _txtPosX or _chaPosX and _fontSize, still compiles, so the
        /// order has to be matched to the AssetStory constructor by hand.
        /// </summary>
        public bool RegistData(int ID, int _code, int _index, int _subIndex, int _cha, string _imgName, int _emotion, int _lookX, int _txtPosX, int _txtBG, int _duration, int _chaPosX, int _fontSize, int _motion)
        {
            // _imgName is stored exactly as given. In the seed rows only the first three pass a
            // name ("story4", then "black" twice); every other row passes string.Empty, and none
            // pass null.
            AssetStory _instance = new AssetStory(ID, _code, _index, _subIndex, _cha, _imgName, _emotion, _lookX, _txtPosX, _txtBG, _duration, _chaPosX, _fontSize, _motion);

            // Only ID, _code and _index reach Add. _index is a group number shared by several rows
            // (eight rows use 1), so _subIndex, which Add never sees, is the field that tells the
            // rows of one group apart. When adding a line, keep _subIndex unique and consecutive
            // inside its group. The bool from Add is returned, but the calls in
            // RegistryDefaultData discard it.
            return base.Add(ID, _code, _index, _instance);
        }

        /// <summary>
        /// ID and _code are equal in every row. Group _index values run 1, 2, 4, 5, 7, 8, 10 and on
        /// up to 27, with gaps, and the middle digits of an ID do not match its group; for example,
        /// 310000301 to 310000306 form group 4 with _subIndex 0 to 5. _chaPosX stays the same
        /// within each group (-38 in group 2, 108 in group 8). _fontSize is 22 except in some rows
        /// of groups 1 and 2. _duration is 1 throughout group 2 and mostly 2 elsewhere. Several
        /// rows pass -1 for _cha or _motion.
        /// </summary>
        public override void RegistryDefaultData()
        {
            // 310000104
				RegistData(310000104, 310000104, 1, 0, 0, "story4", 0, 0, 0, 0, 3, 0, 22, -1);

			//310000105
				RegistData(310000105, 310000105, 1, 1, 0, "black", 0, 0, 0, 0, 2, 0, 20, -1);

			//310000106
				RegistData(310000106, 310000106, 1, 2, -1, "black", 0, 0, 0, 1, 2, 0, 26, -1);

			//310000107
				RegistData(310000107, 310000107, 1, 3, 1, string.Empty, 4, 0, 0, 0, 2, 0, 22, 12);

			//310000108
				RegistData(310000108, 310000108, 1, 4, 1, string.Empty, 5, 0, 0, 0, 2, 0, 22, 29);

			//310000109
				RegistData(310000109, 310000109, 1, 5, 7, string.Empty, 3, 0, 0, 0, 2, 0, 22, 0);

			//310000110
				RegistData(310000110, 310000110, 1, 6, 7, string.Empty, 3, 0, 0, 0, 2, 0, 22, -1);

			//310000111
				RegistData(310000111, 310000111, 1, 7, 7, string.Empty, 3, 0, 0, 0, 2, 0, 22, 20);

			//310000201
				RegistData(310000201, 310000201, 2, 0, 2, string.Empty, 3, 0, 0, 0, 1, -38, 22, 15);

			//310000202
				RegistData(310000202, 310000202, 2, 1, -1, string.Empty, 7, -100, 300, 0, 1, -38, 40, 2);

			//310000203
				RegistData(310000203, 310000203, 2, 2, -1, string.Empty, 1, -100, 300, 0, 1, -38, 40, -1);

			//310000204
				RegistData(310000204, 310000204, 2, 3, 2, string.Empty, 1, 0, 0, 0, 1, -38, 22, -1);

			//310000301
				RegistData(310000301, 310000301, 4, 0, 2, string.Empty, 7, 0, 0, 0, 2, 0, 22, 26);

			//310000302
				RegistData(310000302, 310000302, 4, 1, 7, string.Empty, 3, 0, 0, 0, 2, 0, 22, 30);

			//310000303
				RegistData(310000303, 310000303, 4, 2, 2, string.Empty, 5, 0, 0, 0, 2, 0, 22, 29);

			//310000304
				RegistData(310000304, 310000304, 4, 3, 1, string.Empty, 5, 0, 0, 0, 3, 0, 22, 32);

			//310000305
				RegistData(310000305, 310000305, 4, 4, 1, string.Empty, 5, 0, 0, 0, 3, 0, 22, 16);

			//310000306
				RegistData(310000306, 310000306, 4, 5, 1, string.Empty, 5, 0, 0, 0, 2, 0, 22, 17);

			//310000401
				RegistData(310000401, 310000401, 5, 0, 2, string.Empty, 1, 0, 0, 0, 2, 2, 22, 5);

			//310000402
				RegistData(310000402, 310000402, 5, 1, 7, string.Empty, 3, 0, 0, 0, 2, 2, 22, 0);	

			//310000403
				RegistData(310000403, 310000403, 5, 2, 1, string.Empty, 0, 0, 0, 0, 2, 2, 22, 3);

			//310000404
				RegistData(310000404, 310000404, 5, 3, 1, string.Empty, 4, 0, 0, 0, 2, 2, 22, 14);


			//310000501
				RegistData(310000501, 310000501, 7, 0, 7, string.Empty, 3, 0, 0, 0, 2, -16, 22, 22);

			//310000502
				RegistData(310000502, 310000502, 7, 1, 1, string.Empty, 7, 0, 0, 0, 2, -16, 22, 16);

			//310000503
				RegistData(310000503, 310000503, 7, 2, 2, string.Empty, 3, 0, 0, 0, 2, -16, 22, 29);

			//310000504
				RegistData(310000504, 310000504, 7, 3, 2, string.Empty, 3, 0, 0, 0, 2, -16, 22, 31);

			//310000601
				RegistData(310000601, 310000601, 8, 0, 7, string.Empty, 2, 200, 0, 0, 2, 108, 22, 25);

			//310000602
				RegistData(310000602, 310000602, 8, 1, 2, string.Empty, 7, 200, 0, 0, 2, 108, 22, 26);

			//310000603
				RegistData(310000603, 310000603, 8, 2, 1, string.Empty, 1, 200, 0, 0, 2, 108, 22, 32);

			//310000604
				RegistData(310000604, 310000604, 8, 3, 1, string.Empty, 4, 200, 0, 0, 2, 108, 22, 31);


			//310000701
				RegistData(310000701, 310000701, 10, 0, 7, string.Empty, 3, 0, 0, 0, 2, -30, 22, 0);

			//310000702
				RegistData(310000702, 310000702, 10, 1, 1, string.Empty, 4, 0, 0, 0, 2, -30, 22, 5);

			//310000703
				RegistData(310000703, 310000703, 10, 2, 1, string.Empty, 7, 0, 0, 0, 2, -30, 22, 32);

			//310000704
				RegistData(310000704, 310000704, 10, 3, 2, string.Empty, 3, 0, 0, 0, 2, -30, 22, 14);

			//310000705
				RegistData(310000705, 310000705, 10, 4, 2, string.Empty, 3, 0, 0, 0, 2, -30, 22, 22);

			//310000801
				RegistData(310000801, 310000801, 11, 0, 2, string.Empty, 4, 0, 0, 0, 2, -30, 22, 17);

			//310000802
				RegistData(310000802, 310000802, 11, 1, 1, string.Empty, 7, 0, 0, 0, 2, -30, 22, 26);

			//310000803
				RegistData(310000803, 310000803, 11, 2, 7, string.Empty, 3, 0, 0, 0, 2, -30, 22, 0);

			//310000901
				RegistData(310000901, 310000901, 13, 0, 7, string.Empty, 2, 0, 0, 0, 2, 98, 22, 25);

			//310000902
				RegistData(310000902, 310000902, 13, 1, 2, string.Empty, 7, 0, 0, 0, 2, 98, 22, 27);

			//310000903
				RegistData(310000903, 310000903, 13, 2, 1, string.Empty, 5, 0, 0, 0, 2, 98, 22, 11);

			//310001101
				RegistData(310001101, 310001101, 14, 0, 7, string.Empty, 3, 0, 0, 0, 2, 75, 22, 5);

			//310001102
				RegistData(310001102, 310001102, 14, 1, 2, string.Empty, 7, 0, 0, 0, 2, 75, 22, 16);

			//310001103
				RegistData(310001103, 310001103, 14, 2, 1, string.Empty, 3, 0, 0, 0, 2, 75, 22, 18);

			//310001104
				RegistData(310001104, 310001104, 14, 3, 7, string.Empty, 3, 0, 0, 0, 2, 75, 22, 0);

			//310001201
				RegistData(310001201, 310001201, 15, 0, 7, string.Empty, 2, 0, 0, 0, 2, 48, 22, 29);

			//310001202
				RegistData(310001202, 310001202, 15, 1, 2, string.Empty, 0, 0, 0, 0, 2, 48, 22, 5);

			//310001203
				RegistData(310001203, 310001203, 15, 2, 1, string.Empty, 3, 0, 0, 0, 2, 48, 22, 14);

			//310001204
				RegistData(310001204, 310001204, 15, 3, 2, string.Empty, 0, 0, 0, 0, 2, 48, 22, 16);

			//310001205
				RegistData(310001205, 310001205, 15, 4, 1, string.Empty, 3, 0, 0, 0, 2, 48, 22, 21);

			//310001301
				RegistData(310001301, 310001301, 16, 0, 7, string.Empty, 4, 0, 0, 0, 2, -30, 22, 26);

			//310001302
				RegistData(310001302, 310001302, 16, 1, 2, string.Empty, 5, 0, 0, 0, 2, -30, 22, 25);

			//310001303
				RegistData(310001303, 310001303, 16, 2, 7, string.Empty, 3, 0, 0, 0, 2, -30, 22, 16);

			//310001304
				RegistData(310001304, 310001304, 16, 3, 7, string.Empty, 4, 0, 0, 0, 2, -30, 22, 29);

			//310001305
				RegistData(310001305, 310001305, 16, 4, 1, string.Empty, 4, 0, 0, 0, 2, -30, 22, 14);

			//310001401
				RegistData(310001401, 310001401, 17, 0, 7, string.Empty, 7, 0, 0, 0, 2, 25, 22, 24);

			//310001402
				RegistData(310001402, 310001402, 17, 1, 1, string.Empty, 2, 0, 0, 0, 2, 25, 22, 11);

			//310001403
				RegistData(310001403, 310001403, 17, 2, 2, string.Empty, 9, 0, 0, 0, 2, 25, 22, 2);

			//310001404
				RegistData(310001404, 310001404, 17, 3, 1, string.Empty, 2, 0, 0, 0, 2, 25, 22, 10);

			//310001405
				RegistData(310001405, 310001405, 17, 4, 2, string.Empty, 9, 0, 0, 0, 2, 25, 22, 16);

			//310001501
				RegistData(310001501, 310001501, 19, 0, 7, string.Empty, 3, -80, 0, 0, 2, -30, 22, 15);

			//310001502
				RegistData(310001502, 310001502, 19, 1, 1, string.Empty, 5, -80, 0, 0, 2, -30, 22, 17);

			//310001503
				RegistData(310001503, 310001503, 19, 2, 2, string.Empty, 4, -80, 0, 0, 2, -30, 22, 5);

			//310001504
				RegistData(310001504, 310001504, 19, 3, 1, string.Empty, 4, -80, 0, 0, 2, -30, 22, 11);

			//310001601
				RegistData(310001601, 310001601, 20, 0, 7, string.Empty, 3, 0, 0, 0, 2, 60, 22, 15);

			//310001602
				RegistData(310001602, 310001602, 20, 1, 1, string.Empty, 7, 0, 0, 0, 2, 60, 22, 29);

			//310001603
				RegistData(310001603, 310001603, 20, 2, 2, string.Empty, 1, 0, 0, 0, 2, 60, 22, 31);

			//310001604
				RegistData(310001604, 310001604, 20, 3, 7, string.Empty, 1, 0, 0, 0, 2, 60, 22, 18);

			//310001605
				RegistData(310001605, 310001605, 20, 4, 1, string.Empty, 4, 0, 0, 0, 2, 60, 22, 26);

			//310001701
				RegistData(310001701, 310001701, 21, 0, 7, string.Empty, 7, 0, 0, 0, 2, 5, 22, 12);

			//310001702
				RegistData(310001702, 310001702, 21, 1, 2, string.Empty, 7, 0, 0, 0, 2, 5, 22, 26);

			//310001703
				RegistData(310001703, 310001703, 21, 2, 1, string.Empty, 5, 0, 0, 0, 2, 5, 22, 11);

			//310001704
				RegistData(310001704, 310001704, 21, 3, 1, string.Empty, 4, 0, 0, 0, 2, 5, 22, 14);

			//310001801
				RegistData(310001801, 310001801, 23, 0, 7, string.Empty, 3, 0, 0, 0, 2, 15, 22, 22);

			//310001802
				RegistData(310001802, 310001802, 23, 1, 2, string.Empty, 9, 0, 0, 0, 2, 15, 22, 29);

			//310001803
				RegistData(310001803, 310001803, 23, 2, 1, string.Empty, 3, 0, 0, 0, 2, 15, 22, 5);

			//310001804
				RegistData(310001804, 310001804, 23, 3, 1, string.Empty, 3, 0, 0, 0, 2, 15, 22, 31);


			//310001901
				RegistData(310001901, 310001901, 24, 0, 7, string.Empty, 1, 0, 0, 0, 2, -10, 22, 0);

			//310001902
				RegistData(310001902, 310001902, 24, 1, 1, string.Empty, 7, 0, 0, 0, 2, -10, 22, 32);

			//310001903
				RegistData(310001903, 310001903, 24, 2, 2, string.Empty, 2, 0, 0, 0, 2, -10, 22, 16);

			//310001904
				RegistData(310001904, 310001904, 24, 3, 7, string.Empty, 3, 0, 0, 0, 2, -10, 22, 22);

			//310001905
				RegistData(310001905, 310001905, 24, 4, 1, string.Empty, 4, 0, 0, 0, 2, -10, 22, 21);

			//310002001
				RegistData(310002001, 310002001, 25, 0, 2, string.Empty, 3, 0, 0, 0, 2, -30, 22, 5);

			//310002002
				RegistData(310002002, 310002002, 25, 1, 7, string.Empty, 4, 0, 0, 0, 2, -30, 22, 20);

			//310002003
				RegistData(310002003, 310002003, 25, 2, 1, string.Empty, 4, 0, 0, 0, 2, -30, 22, 30);

			//310002004
				RegistData(310002004, 310002004, 25, 3, 7, string.Empty, 7, 0, 0, 0, 2, -30, 22, 16);

			//310002101
				RegistData(310002101, 310002101, 26, 0, 7, string.Empty, 3, 0, 0, 0, 2, 80, 22, 0);

			//310002102
				RegistData(310002102, 310002102, 26, 1, 1, string.Empty, 7, 0, 0, 0, 2, 80, 22, 26);

			//310002103
				RegistData(310002103, 310002103, 26, 2, 2, string.Empty, 7, 0, 0, 0, 2, 80, 22, 29);

			//310002104
				RegistData(310002104, 310002104, 26, 3, 1, string.Empty, 4, 0, 0, 0, 2, 80, 22, 32);

			//310002201
				RegistData(310002201, 310002201, 27, 0, 2, string.Empty, 7, 0, 0, 0, 2, 0, 22, 7);

			//310002202
				RegistData(310002202, 310002202, 27, 1, 7, string.Empty, 7, 0, 0, 0, 2, 0, 22, 5);

			//310002203
				RegistData(310002203, 310002203, 27, 2, 1, string.Empty, 3, 0, 0, 0, 2, 0, 22, 3);

			//310002204
				RegistData(310002204, 310002204, 27, 3, 1, string.Empty, 4, 0, 0, 0, 2, 0, 22, 30);
			
        }
    }
}
