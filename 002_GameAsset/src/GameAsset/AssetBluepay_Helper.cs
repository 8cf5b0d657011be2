/*
 * Fills a typed asset table with the default product rows. RegistryDefaultData calls RegistData
 * once per row. RegistData wraps the twenty values in an AssetBluepay through its full constructor
 * and hands it, with its ID, code and index, to the inherited Add. Rows are grouped in blocks by
 * country and platform string, and _index restarts at 0 in each block. In every row ID equals
 * _code; _BonusCash, the item, reward, first-time, vip and event fields are 0; and subName is
 * empty.
 */
namespace GameAsset
{
    /// <summary>
    /// Storage and Add come from AssetHelper&lt;AssetBluepay&gt;; this class adds only the
    /// row-building entry point and the default data.
    /// </summary>
    public class AssetBluepay_Helper : AssetHelper<AssetBluepay>
    {
        public AssetBluepay_Helper() : base()
        {
        }
        /// <summary>
        /// The parameters mirror the AssetBluepay constructor one for one. Adding a field means
        /// changing the class, this signature, the construction call and every default row
        /// together. The bool is the base Add's result, passed through unchanged.
        /// </summary>
        public bool RegistData(int ID, int _code, int _index, int _innateNumber, string _ProductID, int _BuyCash, int _BonusCash, string _name, float _cost, int _itemIndex, int _itemCount, int _rewardType, int _firstTimeCash, int _type, int _vipPoint, string _CountryCode, string _platform, int _eventType, string _icon, string _subName)
        {
            // A new record is built on every call, so no two rows share an instance even when
            // their values match.
            AssetBluepay asset = new AssetBluepay(ID, _code, _index, _innateNumber, _ProductID, _BuyCash, _BonusCash, _name, _cost, _itemIndex, _itemCount, _rewardType, _firstTimeCash, _type, _vipPoint, _CountryCode, _platform, _eventType, _icon, _subName);

            // ID, _code and _index go to Add as keys as well as inside the record; for example,
            // the first row passes 74000001, 74000001 and 0. _index 0 recurs once in every block.
            return base.Add(ID, _code, _index, asset);
        }

        /// <summary>
        /// Registers all default rows in one pass, in source order. The bool from each RegistData
        /// call is not read here, and calling this method again submits every row a second time
        /// with the same keys.
        /// </summary>
        public override void RegistryDefaultData()
        {
            // First "TH" block: IDs 74000001–74000005, _index 0–4 and _innateNumber
            // 5000001–5000005, with the ID's last digits matching the innate number's. _cost
            // equals _BuyCash (50 gives 50), and this holds in every "TH" row below.
            RegistData(74000001, 74000001,		  0, 5000001, "dia_50_12call"						, 50,   0, "dia_50"   ,      50,    0, 0, 0, 0, 0, 0, "TH", "12call"    , 0, "icon_THB", string.Empty);
            RegistData(74000002, 74000002,        1, 5000002, "dia_100_12call"						, 100,  0, "dia_100"  ,     100,    0, 0, 0, 0, 0, 0, "TH", "12call"    , 0, "icon_THB", string.Empty);
            RegistData(74000003, 74000003,        2, 5000003, "dia_300_12call"						, 300,  0, "dia_300"  ,     300,    0, 0, 0, 0, 0, 0, "TH", "12call"    , 0, "icon_THB", string.Empty);
            RegistData(74000004, 74000004,        3, 5000004, "dia_500_12call"						, 500,  0, "dia_500"  ,     500,    0, 0, 0, 0, 0, 0, "TH", "12call"    , 0, "icon_THB", string.Empty);
            RegistData(74000005, 74000005,        4, 5000005, "dia_1000_12call"					   ,1000,  0, "dia_1000" ,    1000,    0, 0, 0, 0, 0, 0, "TH", "12call"    , 0, "icon_THB", string.Empty);
                                                                                         
            // IDs 740001xx pair with innate numbers 50001xx (74000103 with 5000103). The cash
            // steps are 50, 90, 150, 300, 500 and 1000, so _index 1 means 90 here but 100 in the
            // block above.
            RegistData(74000101, 74000101,        0, 5000101, "dia_50_truemoney"				       ,  50,  0, "dia_50"   ,      50,    0, 0, 0, 0, 0, 0, "TH", "truemoney" , 0, "icon_THB", string.Empty);
            RegistData(74000102, 74000102,        1, 5000102, "dia_90_truemoney"				       ,  90,  0, "dia_90"   ,      90,    0, 0, 0, 0, 0, 0, "TH", "truemoney" , 0, "icon_THB", string.Empty);
            RegistData(74000103, 74000103,        2, 5000103, "dia_150_truemoney"				       , 150,  0, "dia_150"  ,     150,    0, 0, 0, 0, 0, 0, "TH", "truemoney" , 0, "icon_THB", string.Empty);
            RegistData(74000104, 74000104,        3, 5000104, "dia_300_truemoney"				       , 300,  0, "dia_300"  ,     300,    0, 0, 0, 0, 0, 0, "TH", "truemoney" , 0, "icon_THB", string.Empty);
            RegistData(74000105, 74000105,        4, 5000105, "dia_500_truemoney"				       , 500,  0, "dia_500"  ,     500,    0, 0, 0, 0, 0, 0, "TH", "truemoney" , 0, "icon_THB", string.Empty);
            RegistData(74000106, 74000106,        5, 5000106, "dia_1000_truemoney"				       ,1000,  0, "dia_1000" ,    1000,    0, 0, 0, 0, 0, 0, "TH", "truemoney" , 0, "icon_THB", string.Empty);
                                                                                         
            // Seven rows, _index 0–6, with cash from 60 to 2000 and innate numbers 5000201–5000207
            // that follow the ID's last digits.
            RegistData(74000201, 74000201,        0, 5000201, "dia_60_happycard"						  ,  60,  0, "dia_60"   ,      60,    0, 0, 0, 0, 0, 0, "TH", "happy"     , 0, "icon_THB", string.Empty);
            RegistData(74000202, 74000202,        1, 5000202, "dia_100_happycard"					   , 100,  0, "dia_100"  ,     100,    0, 0, 0, 0, 0, 0, "TH", "happy"     , 0, "icon_THB", string.Empty);
            RegistData(74000203, 74000203,        2, 5000203, "dia_200_happycard"					   , 200,  0, "dia_200"  ,     200,    0, 0, 0, 0, 0, 0, "TH", "happy"     , 0, "icon_THB", string.Empty);
            RegistData(74000204, 74000204,        3, 5000204, "dia_300_happycard"					   , 300,  0, "dia_300"  ,     300,    0, 0, 0, 0, 0, 0, "TH", "happy"     , 0, "icon_THB", string.Empty);
            RegistData(74000205, 74000205,        4, 5000205, "dia_500_happycard"					   , 500,  0, "dia_500"  ,     500,    0, 0, 0, 0, 0, 0, "TH", "happy"     , 0, "icon_THB", string.Empty);
            RegistData(74000206, 74000206,        5, 5000206, "dia_1000_happycard"				       ,1000,  0, "dia_1000" ,    1000,    0, 0, 0, 0, 0, 0, "TH", "happy"     , 0, "icon_THB", string.Empty);
            RegistData(74000207, 74000207,        6, 5000207, "dia_2000_happycard"				       ,2000,  0, "dia_2000" ,    2000,    0, 0, 0, 0, 0, 0, "TH", "happy"     , 0, "icon_THB", string.Empty);
                                                                                         
            // The six small ints after _cost are, in order, _itemIndex, _itemCount, _rewardType,
            // _firstTimeCash, _type and _vipPoint. Here the fifth is 5, so _type is 5, the same
            // value the "VN" block at 74000706 uses.
            RegistData(74000301, 74000301,        0, 5000301, "dia_50_ais_sms"					       ,  50,  0, "dia_50"   ,      50,    0, 0, 0, 0, 5, 0, "TH", "SMS"       , 0, "icon_THB", string.Empty);
            RegistData(74000302, 74000302,        1, 5000302, "dia_100_ais_sms"					       , 100,  0, "dia_100"  ,     100,    0, 0, 0, 0, 5, 0, "TH", "SMS"       , 0, "icon_THB", string.Empty);
            RegistData(74000303, 74000303,        2, 5000303, "dia_200_ais_sms"					       , 200,  0, "dia_200"  ,     200,    0, 0, 0, 0, 5, 0, "TH", "SMS"       , 0, "icon_THB", string.Empty);
                                                                                         
            // In every "VN" row _cost is 625 times _BuyCash (16 gives 10000, 800 gives 500000),
            // while "TH" rows keep the two equal. _cost therefore reads differently depending on
            // _CountryCode. IDs 74000501–74000508 pair with innate numbers 5000501–5000508.
            RegistData(74000501, 74000501,        0, 5000501, "dia_16_viettel"					       ,  16,  0, "dia_16"   ,   10000,    0, 0, 0, 0, 0, 0, "VN", "viettel"   , 0, "icon_VND", string.Empty);
            RegistData(74000502, 74000502,        1, 5000502, "dia_32_viettel"					       ,  32,  0, "dia_32"   ,   20000,    0, 0, 0, 0, 0, 0, "VN", "viettel"   , 0, "icon_VND", string.Empty);
            RegistData(74000503, 74000503,        2, 5000503, "dia_48_viettel"					       ,  48,  0, "dia_48"   ,   30000,    0, 0, 0, 0, 0, 0, "VN", "viettel"   , 0, "icon_VND", string.Empty);
            RegistData(74000504, 74000504,        3, 5000504, "dia_80_viettel"					       ,  80,  0, "dia_80"   ,   50000,    0, 0, 0, 0, 0, 0, "VN", "viettel"   , 0, "icon_VND", string.Empty);
            RegistData(74000505, 74000505,        4, 5000505, "dia_160_viettel"					   , 160,  0, "dia_160"  ,  100000,    0, 0, 0, 0, 0, 0, "VN", "viettel"   , 0, "icon_VND", string.Empty);
            RegistData(74000506, 74000506,        5, 5000506, "dia_320_viettel"					   , 320,  0, "dia_320"  ,  200000,    0, 0, 0, 0, 0, 0, "VN", "viettel"   , 0, "icon_VND", string.Empty);
            RegistData(74000507, 74000507,        6, 5000507, "dia_480_viettel"					   , 480,  0, "dia_480"  ,  300000,    0, 0, 0, 0, 0, 0, "VN", "viettel"   , 0, "icon_VND", string.Empty);
            RegistData(74000508, 74000508,        7, 5000508, "dia_800_viettel"					   , 800,  0, "dia_800"  ,  500000,    0, 0, 0, 0, 0, 0, "VN", "viettel"   , 0, "icon_VND", string.Empty);
                                                                                         
            // This block's IDs start at 74000531, within the same 740005xx hundred. It reuses the
            // innate numbers 5000501–5000508 from the block above, with the same cash and cost at
            // each _index, so _innateNumber is not unique across rows.
            RegistData(74000531, 74000531,        0, 5000501, "dia_16_mobifone"					       ,  16,  0, "dia_16"   ,   10000,    0, 0, 0, 0, 0, 0, "VN", "mobifone"  , 0, "icon_VND", string.Empty);
            RegistData(74000532, 74000532,        1, 5000502, "dia_32_mobifone"					       ,  32,  0, "dia_32"   ,   20000,    0, 0, 0, 0, 0, 0, "VN", "mobifone"  , 0, "icon_VND", string.Empty);
            RegistData(74000533, 74000533,        2, 5000503, "dia_48_mobifone"					       ,  48,  0, "dia_80"   ,   30000,    0, 0, 0, 0, 0, 0, "VN", "mobifone"  , 0, "icon_VND", string.Empty);
            RegistData(74000534, 74000534,        3, 5000504, "dia_80_mobifone"					       ,  80,  0, "dia_160"  ,   50000,    0, 0, 0, 0, 0, 0, "VN", "mobifone"  , 0, "icon_VND", string.Empty);
            RegistData(74000535, 74000535,        4, 5000505, "dia_160_mobifone"					   , 160,  0, "dia_320"  ,  100000,    0, 0, 0, 0, 0, 0, "VN", "mobifone"  , 0, "icon_VND", string.Empty);
            RegistData(74000536, 74000536,        5, 5000506, "dia_320_mobifone"					   , 320,  0, "dia_480"  ,  200000,    0, 0, 0, 0, 0, 0, "VN", "mobifone"  , 0, "icon_VND", string.Empty);
            RegistData(74000537, 74000537,        6, 5000507, "dia_480_mobifone"					   , 480,  0, "dia_800"  ,  300000,    0, 0, 0, 0, 0, 0, "VN", "mobifone"  , 0, "icon_VND", string.Empty);
            RegistData(74000538, 74000538,        7, 5000508, "dia_800_mobifone"					   , 800,  0, "dia_800"  ,  500000,    0, 0, 0, 0, 0, 0, "VN", "mobifone"  , 0, "icon_VND", string.Empty);
                                                                                         
            // This is the third block in the 740005xx range, starting at 74000561. It again uses
            // innate numbers 5000501–5000508 and the same cash and cost ladder as the two blocks
            // above; its ID, _code, ProductID and platform string differ from theirs.
            RegistData(74000561, 74000561,        0, 5000501, "dia_16_vinaphone"					       ,  16,  0, "dia_16"   ,   10000,    0, 0, 0, 0, 0, 0, "VN", "vinaphone" , 0, "icon_VND", string.Empty);
            RegistData(74000562, 74000562,        1, 5000502, "dia_32_vinaphone"					       ,  32,  0, "dia_32"   ,   20000,    0, 0, 0, 0, 0, 0, "VN", "vinaphone" , 0, "icon_VND", string.Empty);
            RegistData(74000563, 74000563,        2, 5000503, "dia_48_vinaphone"					       ,  48,  0, "dia_480"  ,   30000,    0, 0, 0, 0, 0, 0, "VN", "vinaphone" , 0, "icon_VND", string.Empty);
            RegistData(74000564, 74000564,        3, 5000504, "dia_80_vinaphone"					       ,  80,  0, "dia_80"   ,   50000,    0, 0, 0, 0, 0, 0, "VN", "vinaphone" , 0, "icon_VND", string.Empty);
            RegistData(74000565, 74000565,        4, 5000505, "dia_160_vinaphone"					   , 160,  0, "dia_160"  ,  100000,    0, 0, 0, 0, 0, 0, "VN", "vinaphone" , 0, "icon_VND", string.Empty);
            RegistData(74000566, 74000566,        5, 5000506, "dia_320_vinaphone"					   , 320,  0, "dia_320"  ,  200000,    0, 0, 0, 0, 0, 0, "VN", "vinaphone" , 0, "icon_VND", string.Empty);
            RegistData(74000567, 74000567,        6, 5000507, "dia_480_vinaphone"					   , 480,  0, "dia_480"  ,  300000,    0, 0, 0, 0, 0, 0, "VN", "vinaphone" , 0, "icon_VND", string.Empty);
            RegistData(74000568, 74000568,        7, 5000508, "dia_800_vinaphone"					   , 800,  0, "dia_800"  ,  500000,    0, 0, 0, 0, 0, 0, "VN", "vinaphone" , 0, "icon_VND", string.Empty);
                                                                                         
            // Eight rows with their own innate numbers, 5000601–5000608. This ladder skips 48 and
            // ends at 1600 cash for a cost of 1000000, again 625 times the cash.
            RegistData(74000601, 74000601,        0, 5000601, "dia_16_vtc"						       ,  16,  0, "dia_16"   ,   10000,    0, 0, 0, 0, 0, 0, "VN", "vtc"       , 0, "icon_VND", string.Empty);
            RegistData(74000602, 74000602,        1, 5000602, "dia_32_vtc"						       ,  32,  0, "dia_32"   ,   20000,    0, 0, 0, 0, 0, 0, "VN", "vtc"       , 0, "icon_VND", string.Empty);
            RegistData(74000603, 74000603,        2, 5000603, "dia_80_vtc"						       ,  80,  0, "dia_80"   ,   50000,    0, 0, 0, 0, 0, 0, "VN", "vtc"       , 0, "icon_VND", string.Empty);
            RegistData(74000604, 74000604,        3, 5000604, "dia_160_vtc"						       , 160,  0, "dia_160"  ,  100000,    0, 0, 0, 0, 0, 0, "VN", "vtc"       , 0, "icon_VND", string.Empty);
            RegistData(74000605, 74000605,        4, 5000605, "dia_320_vtc"						       , 320,  0, "dia_320"  ,  200000,    0, 0, 0, 0, 0, 0, "VN", "vtc"       , 0, "icon_VND", string.Empty);
            RegistData(74000606, 74000606,        5, 5000606, "dia_480_vtc"						       , 480,  0, "dia_480"  ,  300000,    0, 0, 0, 0, 0, 0, "VN", "vtc"       , 0, "icon_VND", string.Empty);
            RegistData(74000607, 74000607,        6, 5000607, "dia_800_vtc"						       , 800,  0, "dia_800"  ,  500000,    0, 0, 0, 0, 0, 0, "VN", "vtc"       , 0, "icon_VND", string.Empty);
            RegistData(74000608, 74000608,        7, 5000608, "dia_1600_vtc"						   ,1600,  0, "dia_1600" , 1000000,    0, 0, 0, 0, 0, 0, "VN", "vtc"       , 0, "icon_VND", string.Empty);
                                                                                         
            // IDs start at 74000706 rather than at an 01 offset, but _index still starts at 0, and
            // the innate numbers 5000701–5000702 do not follow the ID's last digits. _type is 5,
            // as in the "TH" block at 74000301.
            RegistData(74000706, 74000706,        0, 5000701, "dia_32_sms"						       ,  32,  0, "dia_32"   ,   20000,    0, 0, 0, 0, 5, 0, "VN", "SMS"       , 0, "icon_VND", string.Empty);
            RegistData(74000707, 74000707,        1, 5000702, "dia_80_sms"						       ,  80,  0, "dia_80"   ,   50000,    0, 0, 0, 0, 5, 0, "VN", "SMS"       , 0, "icon_VND", string.Empty);
                                                                                         
            // _type is 1 in this block. Its innate numbers 5000301–5000303 are the same as the
            // 74000301 block's, so two "TH" blocks with different _type share them.
            RegistData(74000801, 74000801,        0, 5000301, "dia_50_line"						       ,  50,  0, "dia_50"   ,      50,    0, 0, 0, 0, 1, 0, "TH", "line"      , 0, "icon_THB", string.Empty);
            RegistData(74000802, 74000802,        1, 5000302, "dia_100_line"						   , 100,  0, "dia_100"  ,     100,    0, 0, 0, 0, 1, 0, "TH", "line"      , 0, "icon_THB", string.Empty);
            RegistData(74000803, 74000803,        2, 5000303, "dia_200_line"						   , 200,  0, "dia_200"  ,     200,    0, 0, 0, 0, 1, 0, "TH", "line"      , 0, "icon_THB", string.Empty);
                                                                                         
            // Nine rows, _index 0–8, the longest ladder here (50 to 5000). Innate numbers
            // 5000301–5000309 overlap the first three of the block above and the first five of the
            // block below.
            RegistData(74000901, 74000901,        0, 5000301, "dia_50_blue"						       ,  50,  0, "dia_50"   ,      50,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);
            RegistData(74000902, 74000902,        1, 5000302, "dia_100_blue"						   , 100,  0, "dia_100"  ,     100,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);
            RegistData(74000903, 74000903,        2, 5000303, "dia_150_blue"						   , 150,  0, "dia_150"  ,     150,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);
            RegistData(74000904, 74000904,        3, 5000304, "dia_200_blue"						   , 200,  0, "dia_200"  ,     200,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);
            RegistData(74000905, 74000905,        4, 5000305, "dia_300_blue"						   , 300,  0, "dia_300"  ,     300,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);
            RegistData(74000906, 74000906,        5, 5000306, "dia_500_blue"						   , 500,  0, "dia_500"  ,     500,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);
            RegistData(74000907, 74000907,        6, 5000307, "dia_1000_blue"						   ,1000,  0, "dia_1000" ,    1000,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);
            RegistData(74000908, 74000908,        7, 5000308, "dia_3000_blue"						   ,3000,  0, "dia_3000" ,    3000,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);
            RegistData(74000909, 74000909,        8, 5000309, "dia_5000_blue"						   ,5000,  0, "dia_5000" ,    5000,    0, 0, 0, 0, 0, 0, "TH", "bluecoins" , 0, "icon_THB", string.Empty);

            // These "VN" rows have _type 2, and cost starts at 100000 for 160 cash. Their innate
            // numbers also start at 5000301, so a lookup by innate number alone can match both
            // "TH" and "VN" rows.
            RegistData(74001001, 74001001,        0, 5000301, "dia_160_bank"						   , 160,  0, "dia_160"  ,  100000,    0, 0, 0, 0, 2, 0, "VN", "vnbank"    , 0, "icon_VND", string.Empty);
            RegistData(74001002, 74001002,        1, 5000302, "dia_320_bank"						   , 320,  0, "dia_320"  ,  200000,    0, 0, 0, 0, 2, 0, "VN", "vnbank"    , 0, "icon_VND", string.Empty);
            RegistData(74001003, 74001003,        2, 5000303, "dia_480_bank"						   , 480,  0, "dia_480"  ,  300000,    0, 0, 0, 0, 2, 0, "VN", "vnbank"    , 0, "icon_VND", string.Empty);
            RegistData(74001004, 74001004,        3, 5000304, "dia_800_bank"						   , 800,  0, "dia_800"  ,  500000,    0, 0, 0, 0, 2, 0, "VN", "vnbank"    , 0, "icon_VND", string.Empty);
            RegistData(74001005, 74001005,        4, 5000305, "dia_160_bank"						   ,1600,  0, "dia_1600" , 1000000,    0, 0, 0, 0, 2, 0, "VN", "vnbank"    , 0, "icon_VND", string.Empty);

        }

    }
}
