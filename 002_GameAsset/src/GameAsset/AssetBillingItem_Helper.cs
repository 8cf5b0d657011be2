/*
 * Builds a table of store products, one AssetBillingItem per row, keyed by region and store
 * platform strings, and answers lookups over it. RegistryDefaultData calls RegistData once per
 * hard-coded row. RegistData passes its arguments to the AssetBillingItem constructor in the same
 * order and hands the object to the inherited Add together with ID, code and index. The finder
 * methods filter the inherited m_assetDataList by platform string and then by event type, index or
 * innate number. They only see rows already in that list, so registration has to run before any
 * lookup gives useful results. Rows with a negative event type are left out of the platform-only
 * list but can still be found by the other queries.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
namespace GameAsset
{
    /// <summary>
    /// Specialises AssetHelper for AssetBillingItem. The rows live in the inherited
    /// m_assetDataList, and every finder here filters that list with List.Find or List.FindAll.
    /// </summary>
    public class AssetBillingItem_Helper : AssetHelper<AssetBillingItem>
    {
        /// <summary>
        /// The body is empty, so constructing the helper adds no rows. Until RegistryDefaultData or
        /// RegistData runs, FindList returns empty lists and the innate-number FindItem returns its
        /// fallback item.
        /// </summary>
        public AssetBillingItem_Helper()
        {
        }
        /// <summary>
        /// Takes 21 arguments in exactly the order the AssetBillingItem constructor expects. Most
        /// are int, so swapping two neighbouring int columns still compiles and silently stores the
        /// values in the wrong fields. Any column added here must be added in the same position in
        /// the constructor call below.
        /// </summary>
        public bool RegistData
        (
            int ID
            , int _code
            , int _index
            , int _innateNumber
            , string _ProductID
            , int _BuyCash
            , int _BonusCash
            , string _name
            , float _cost
            , int _itemIndex
            , int _itemCount
            , int _rewardType
            , int _firstTimeCash
            , int _type
            , int _vipPoint
            , int _diamond
            , string _CountryCode
            , string _platform
            , int _eventType
            , string _icon
            ,string _subName
            )
        {
            // Every argument is passed through unchanged, including ID, _code and _index, so the
            // stored item carries the same three values that Add receives separately.
            AssetBillingItem assetData = new AssetBillingItem(ID, _code, _index, _innateNumber, _ProductID, _BuyCash, _BonusCash, _name, _cost, _itemIndex, _itemCount, _rewardType, _firstTimeCash, _type, _vipPoint, _diamond, _CountryCode, _platform, _eventType, _icon,_subName );
            // The bool comes straight from the base Add and is returned as is. RegistryDefaultData
            // ignores it on every call.
            return Add(ID, _code, _index, assetData);
        }
        /// <summary>
        /// Registers the built-in catalogue, grouped by CountryCode and platform string. Row order
        /// matters wherever two rows on one platform answer the same query, because List.Find
        /// returns the first match in list order.
        /// </summary>
        public override void RegistryDefaultData()
        {
            // Columns follow RegistData: ID, code, index, innateNumber, ProductID, BuyCash,
            // BonusCash, name, cost, itemIndex, itemCount, rewardType, firstTimeCash, type,
            // vipPoint, diamond, CountryCode, platform, eventType, icon, subName. In this first
            // group of six rows, _code runs 62000001 to 62000006 and _index runs 0 to 5. The
            // leading plus on firstTimeCash is unary plus, so +15 stores 15.
            RegistData(0, 62000001, 0, 1000001, "gem_30", 30, 0, "gem_30", 3300, 0, 0, 0, +15, 0, 30, 99, "kor", "kor_android",0,"icon_won",string.Empty); 
            RegistData(1, 62000002, 1, 1000002, "gem_50", 50, 0, "gem_50", 5500, 0, 0, 0, +25, 0, 50,  179, "kor", "kor_android", 0, "icon_won", string.Empty); 
            RegistData(2, 62000003, 2, 1000003, "gem_100", 100, 0, "gem_100", 11000, 0, 0, 0, +50, 0, 100,  349, "kor", "kor_android", 0, "icon_won", string.Empty); 
            RegistData(3, 62000004, 3, 1000004, "gem_300", 330, 0, "gem_300", 33000, 0, 0, 0, +150, 0, 300,  1050, "kor", "kor_android", 0, "icon_won", string.Empty); 
            RegistData(4, 62000005, 4, 1000005, "gem_500", 570, 0, "gem_500", 55000, 0, 0, 0, +250, 0, 500,  1750, "kor", "kor_android", 0, "icon_won", string.Empty); 
            RegistData(5, 62000006, 5, 1000006, "gem_1000", 1200, 0, "gem_1000", 110000, 0, 0, 0, +500, 0, 1000, 3500, "kor", "kor_android", 0, "icon_won", string.Empty); 

            // These three rows use rewardType 29 and firstTimeCash 0 but keep eventType 0 like the
            // rows above. Their _index values are 8, 1 and 2, so FindItem("kor_android", 0, 1)
            // matches both ID 1 and ID 7 and returns whichever comes first in the list.
            RegistData(6, 62000051, 8, 1005001, "gift_100", 100, 0, "gift_100", 11000, 0, 0, 29, 0, 0, 100, 100, "kor", "kor_android", 0, "icon_won", string.Empty); 
            RegistData(7, 62000052, 1, 1005002, "gift_300", 300, 0, "gift_300", 33000, 0, 0, 29, 0, 0, 300, 300, "kor", "kor_android", 0, "icon_won", string.Empty); 
            RegistData(8, 62000053, 2, 1005003, "gift_500", 500, 0, "gift_500", 55000, 0, 0, 29, 0, 0, 500, 500, "kor", "kor_android", 0, "icon_won", string.Empty); 


            // These rows mirror IDs 0 to 5 for "kor_ios". _innateNumber, _name and _index are the
            // same as in the Android rows, while _ProductID, _code and the icon string differ.
            // _cost is written as a float literal with decimals here, whereas the Android rows
            // pass whole numbers.
            RegistData(100, 62000101, 0, 1000001, "evvafen.roguelife.gem_30", 30, 0, "gem_30", 2.99f, 0, 0, 0, +15, 0, 30,  99, "kor", "kor_ios", 0, "icon_dollar", string.Empty);
            RegistData(101, 62000102, 1, 1000002, "evvafen.roguelife.gem_50", 50, 0, "gem_50", 4.99f, 0, 0, 0, +25, 0, 50, 179, "kor", "kor_ios", 0, "icon_dollar", string.Empty);
            RegistData(102, 62000103, 2, 1000003, "evvafen.roguelife.gem_100", 100, 0, "gem_100", 9.99f, 0, 0, 0, +50, 0, 100, 349, "kor", "kor_ios", 0, "icon_dollar", string.Empty);
            RegistData(103, 62000104, 3, 1000004, "evvafen.roguelife.gem_330", 330, 0, "gem_300", 29.99f, 0, 0, 0, +150, 0, 300, 1050, "kor", "kor_ios", 0, "icon_dollar", string.Empty);
            RegistData(104, 62000105, 4, 1000005, "evvafen.roguelife.gem_570", 570, 0, "gem_500", 49.99f, 0, 0, 0, +250, 0, 500, 1750, "kor", "kor_ios", 0, "icon_dollar", string.Empty);
            RegistData(105, 62000106, 5, 1000006, "evvafen.roguelife.gem_1200", 1200, 0, "gem_1000", 99.99f, 0, 0, 0, +500, 0, 1000, 3500, "kor", "kor_ios", 0, "icon_dollar", string.Empty);

            // This is the single "kor_ios" row with rewardType 29. It reuses _innateNumber 1005001
            // and _index 8 from ID 6, so both lookups pick it out only because the platform string
            // differs.
            RegistData(106, 62000151, 8, 1005001, "evvafen.roguelife.gift_100", 100, 0, "gift_100", 9.99f, 0, 0, 29, 0, 0, 100, 100, "kor", "kor_ios", 0, "icon_won", string.Empty);

            // Package rows on "kor_android" use eventType 1, so they appear in
            // FindList("kor_android", 1) and not in the eventType 0 list. Rows that grant an item
            // set _itemIndex to a 640000xx value with _itemCount 1 and _BuyCash 0, while rows that
            // grant cash leave _itemIndex at 0.
            RegistData(1000, 62000011, 0, 2100001, "package_bowman", 0, 0, "package_bowman", 10890, 64000001, 1, 26, 0, 1, 100, 349, "kor", "kor_android", 1, "icon_won", string.Empty); 
            RegistData(1001, 62000012, 1, 2100002, "30days_1", 400, 40, "30days_1", 10890, 0, 0, 27, 0, 2, 100, 349, "kor", "kor_android", 1, "icon_won", string.Empty); 
            RegistData(1002, 60000013, 2, 2100003, "package_firstbuygem", 500, 0, "package_firstbuygem", 32890, 0, 0, 0, 0, 1, 300, 1050, "kor", "kor_android", 1, "icon_won", string.Empty); 
            RegistData(1003, 62000014, 3, 2100004, "package_arthur", 0, 0, "package_arthur", 5500, 64000002, 1, 26, 0, 3, 50, 179, "kor", "kor_android", 1, "icon_won", string.Empty); 
            RegistData(1004, 62000015, 4, 2100005, "package_khan", 0, 0, "package_khan", 5500, 64000003, 1, 26, 0, 3, 50, 179, "kor", "kor_android", 1, "icon_won", string.Empty); 
            // eventType -1 keeps this row out of FindList("kor_android") and
            // FindList("kor_android", 1). It is still returned by FindItem("kor_android", 2100006)
            // and by FindList("kor_android", -1).
            RegistData(1005, 62000016, 5, 2100006, "package_jeanne", 0, 0, "package_jeanne", 5500, 64000004, 1, 26, 0, 3, 50, 179, "kor", "kor_android", -1, "icon_won", string.Empty);

            // _index continues at 6 and 7, then skips to 9. Index 8 on this platform belongs only
            // to the eventType 0 gift row ID 6, so FindItem("kor_android", 1, 8) returns null.
            RegistData(1006, 62000017, 6, 2100007, "package_1000", 0, 0, "package_1000", 1100, 64000005, 1, 26, 0, 1, 10, 35, "kor", "kor_android", 1, "icon_won", string.Empty); 
            // This is the only row in this block with a non-empty _subName. Its _ProductID and
            // _name differ, so code that needs the store identifier must read _ProductID, not
            // _name.
            RegistData(1007, 62000018, 7, 2100008, "package_glowup", 0, 0, "package_growth", 27500, 64000006, 1, 28, 0, 2, 250, 879, "kor", "kor_android", 1, "icon_won", "info_growth");
            RegistData(1008, 62000019, 9, 3000001, "package_relay", 0, 0, "package_relay", 1100, 64000007, 1, 30, 0, 0, 10, 35, "kor", "kor_android", 1, "icon_won", string.Empty);
            // These three rows grant cash (_BuyCash 300, 500 and 1000) with rewardType 0 and no
            // item. Their indexes 10 to 12 follow on from the relay row's index 9.
            RegistData(1009, 62000020, 10, 3000002, "package_levelup_1", 300, 0, "package_levelup_1", 33000, 0, 0, 0, 0, 1, 300, 1050, "kor", "kor_android", 1, "icon_won", string.Empty); 
            RegistData(1010, 62000021, 11, 3000003, "package_levelup_2", 500, 0, "package_levelup_2", 55000, 0, 0, 0, 0, 1, 500, 1750, "kor", "kor_android", 1, "icon_won", string.Empty); 
            RegistData(1011, 62000022, 12, 3000004, "package_levelup_3", 1000, 0, "package_levelup_3", 110000, 0, 0, 0, 0, 1, 1000, 3500, "kor", "kor_android", 1, "icon_won", string.Empty); 

            // The item rows use _index 50 to 54, well above the other package indexes, so
            // FindItem("kor_android", 1, 50) reaches only ID 1012.
            RegistData(1012, 62000023, 50, 4000001, "package_wing_1", 0, 0, "package_wing_1", 1100, 64000008, 1, 26, 0, 1, 10, 35, "kor", "kor_android", 1, "icon_won", string.Empty);
            RegistData(1013, 62000024, 51, 4000002, "package_wing_2", 0, 0, "package_wing_2", 5500, 64000009, 1, 26, 0, 1, 50, 179, "kor", "kor_android", 1, "icon_won", string.Empty);
            RegistData(1014, 62000025, 52, 4000003, "package_wing_3", 0, 0, "package_wing_3", 10890, 64000010, 1, 26, 0, 1, 100, 349, "kor", "kor_android", 1, "icon_won", string.Empty);
            RegistData(1015, 62000026, 53, 4000004, "package_wing_4", 0, 0, "package_wing_4", 33000, 64000011, 1, 26, 0, 1, 300, 1050, "kor", "kor_android", 1, "icon_won", string.Empty);
            RegistData(1016, 62000027, 54, 4000005, "package_wing_5", 0, 0, "package_wing_5", 55000, 64000012, 1, 26, 0, 1, 500, 1750, "kor", "kor_android", 1, "icon_won", string.Empty);
   

            // These "kor_ios" package rows reuse the Android rows' _innateNumber, _index and
            // _name, so FindItem("kor_ios", 2100001) and FindItem("kor_android", 2100001) return
            // the two store variants of the same package. As on Android, ID 1105 carries eventType
            // -1.
            RegistData(1100, 62000111, 0, 2100001, "evvafen.roguelife.package_vin", 0, 0, "package_bowman", 9.99f, 64000001, 1, 26, 0, 1, 100, 349, "kor", "kor_ios", 1, "icon_dollar", string.Empty); 
            RegistData(1101, 62000112, 1, 2100002, "evvafen.roguelife.package_30days", 400, 40, "30days_1", 9.99f, 0, 0, 27, 0, 2, 100, 349, "kor", "kor_ios", 1, "icon_dollar", string.Empty); 
            RegistData(1102, 62000113, 2, 2100003, "evvafen.roguelife.package_1chance", 500, 0, "package_firstbuygem", 29.99f, 0, 0, 0, 0, 1, 300, 1050, "kor", "kor_ios", 1, "icon_dollar", string.Empty); 
            RegistData(1103, 62000114, 3, 2100004, "evvafen.roguelife.package_arthur", 0, 0, "package_arthur", 4.99f, 64000002, 1, 26, 0, 3, 50, 179, "kor", "kor_ios", 1, "icon_dollar", string.Empty); 
            RegistData(1104, 62000115, 4, 2100005, "evvafen.roguelife.package_khan", 0, 0, "package_khan", 4.99f, 64000003, 1, 26, 0, 3, 50, 179, "kor", "kor_ios", 1, "icon_dollar", string.Empty); 
            RegistData(1105, 62000116, 5, 2100006, "evvafen.roguelife.package_jeanne", 0, 0, "package_jeanne", 4.99f, 64000004, 1, 26, 0, 3, 50, 179, "kor", "kor_ios", -1, "icon_dollar", string.Empty);

            RegistData(1106, 62000117, 6, 2100007, "evvafen.roguelife.package_1000", 0, 0, "package_1000", 0.99f, 64000005, 1, 26, 0, 1, 10, 35, "kor", "kor_ios", 1, "icon_dollar", string.Empty); 
            RegistData(1107, 62000118, 7, 2100008, "evvafen.roguelife.package_glowup", 0, 0, "package_growth", 24.99f, 64000006, 1, 28, 0, 2, 250, 879, "kor", "kor_ios", 1, "icon_dollar", "info_growth");
            RegistData(1108, 62000119, 9, 3000001, "evvafen.roguelife.package_relay", 0, 0, "package_relay", 0.99f, 64000007, 1, 30, 0, 0, 10, 35, "kor", "kor_ios", 1, "icon_dollar", string.Empty);
            RegistData(1109, 62000120, 10, 3000002, "evvafen.roguelife.package_levelup_1", 300, 0, "package_levelup_1", 29.99f, 0, 0, 0, 0, 1, 300, 1050, "kor", "kor_ios", 1, "icon_dollar", string.Empty); 
            RegistData(1110, 62000121, 11, 3000003, "evvafen.roguelife.package_levelup_2", 500, 0, "package_levelup_2", 49.99f, 0, 0, 0, 0, 1, 500, 1750, "kor", "kor_ios", 1, "icon_dollar", string.Empty); 
            RegistData(1111, 62000122, 12, 3000004, "evvafen.roguelife.package_levelup_3", 1000, 0, "package_levelup_3", 99.99f, 0, 0, 0, 0, 1, 1000, 3500, "kor", "kor_ios", 1, "icon_dollar", string.Empty);

            RegistData(1112, 62000123, 50, 4000001, "evvafen.roguelife.package_wing_1", 0, 0, "package_wing_1", 0.99f, 64000008, 1, 26, 0, 1, 10, 35, "kor", "kor_ios", 1, "icon_dollar", string.Empty);
            RegistData(1113, 62000124, 51, 4000002, "evvafen.roguelife.package_wing_2", 0, 0, "package_wing_2", 4.99f, 64000009, 1, 26, 0, 1, 50, 179, "kor", "kor_ios", 1, "icon_dollar", string.Empty);
            RegistData(1114, 62000125, 52, 4000003, "evvafen.roguelife.package_wing_3", 0, 0, "package_wing_3", 9.99f, 64000010, 1, 26, 0, 1, 100, 349, "kor", "kor_ios", 1, "icon_dollar", string.Empty);
            RegistData(1115, 62000126, 53, 4000004, "evvafen.roguelife.package_wing_4", 0, 0, "package_wing_4", 29.99f, 64000011, 1, 26, 0, 1, 300, 1050, "kor", "kor_ios", 1, "icon_dollar", string.Empty);
            RegistData(1116, 62000127, 54, 4000005, "evvafen.roguelife.package_wing_5", 0, 0, "package_wing_5", 49.99f, 64000012, 1, 26, 0, 1, 500, 1750, "kor", "kor_ios", 1, "icon_dollar", string.Empty);

            #region onestore
            // This block uses numeric strings as _ProductID and sets _diamond equal to _vipPoint,
            // for example 30 and 30, where the "kor_android" gem rows have 30 and 99. Each row is
            // matched only through its own platform string.
            RegistData(2001, 62002001, 0, 1000001, "0910050213", 30, 0, "gem_30", 3300, 0, 0, 0, +15, 0, 30, 30, "kor", "onestore_android", 0, "icon_won", string.Empty);
            RegistData(2002, 62002002, 1, 1000002, "0910050216", 50, 0, "gem_50", 5500, 0, 0, 0, +25, 0, 50, 50, "kor", "onestore_android", 0, "icon_won", string.Empty);
            RegistData(2003, 62002003, 2, 1000003, "0910050217", 100, 0, "gem_100", 11000, 0, 0, 0, +50, 0, 100, 100, "kor", "onestore_android", 0, "icon_won", string.Empty);
            RegistData(2004, 62002004, 3, 1000004, "0910050219", 330, 0, "gem_300", 33000, 0, 0, 0, +150, 0, 300, 300, "kor", "onestore_android", 0, "icon_won", string.Empty);
            RegistData(2005, 62002005, 4, 1000005, "0910050220", 570, 0, "gem_500", 55000, 0, 0, 0, +250, 0, 500, 500, "kor", "onestore_android", 0, "icon_won", string.Empty);
            RegistData(2006, 62002006, 5, 1000006, "0910050221", 1200, 0, "gem_1000", 110000, 0, 0, 0, +500, 0, 1000, 1000, "kor", "onestore_android", 0, "icon_won", string.Empty);

            // In this block the packages use _innateNumber values in the 11000xx range instead of
            // the 21000xx range used on "kor_android" and "kor_ios". A lookup by innate number
            // therefore has to use the number registered for that specific platform.
            RegistData(2101, 62002101, 0, 1100001, "0910050226", 0, 0, "package_bowman", 10890, 64000001, 1, 26, 0, 1, 100, 100, "kor", "onestore_android", 1, "icon_won", string.Empty);
            RegistData(2102, 62002102, 1, 1100002, "0910050224", 400, 40, "30days_1", 10890, 0, 0, 27, 0, 2, 100, 100, "kor", "onestore_android", 1, "icon_won", string.Empty);
            RegistData(2103, 62002103, 2, 1100003, "0910050225", 500, 0, "package_firstbuygem", 32890, 0, 0, 0, 0, 1, 300, 300, "kor", "onestore_android", 1, "icon_won", string.Empty); 
            RegistData(2104, 62002104, 3, 1100004, "0910050231", 0, 0, "package_arthur", 10890, 64000002, 1, 26, 0, 3, 50, 179, "kor", "onestore_android", 1, "icon_won", string.Empty); 
            RegistData(2105, 62002105, 4, 1100005, "0910050233", 0, 0, "package_khan", 10890, 64000003, 1, 26, 0, 3, 50, 179, "kor", "onestore_android", 1, "icon_won", string.Empty);
            RegistData(2106, 62002106, 5, 1100006, "0910050234", 0, 0, "package_jeanne", 10890, 64000004, 1, 26, 0, 3, 50, 179, "kor", "onestore_android", 1, "icon_won", string.Empty);

            RegistData(2107, 62002107, 6, 1100007, "0910050236", 0, 0, "package_1000", 1100, 64000005, 1, 26, 0, 1, 10, 10, "kor", "onestore_android", 1, "icon_won", string.Empty);
            RegistData(2108, 62002108, 7, 1100008, "0910054559", 0, 0, "package_growth", 27500, 64000006, 1, 28, 0, 2, 250, 250, "kor", "onestore_android", 1, "icon_won", "info_growth");
            // Unlike the "kor_android" gift row, this rewardType 29 row has eventType 1. It
            // appears in FindList("onestore_android", 1) at index 8 rather than in the eventType 0
            // list.
            RegistData(2109, 62002109, 8, 1005001, "0910055827", 100, 0, "gift_100", 11000, 0, 0, 29, 0, 0, 100, 100, "kor", "onestore_android", 1, "icon_won", string.Empty); ;
            RegistData(2110, 62002110, 9, 3000001, "0910065218", 0, 0, "package_relay", 1100, 64000007, 1, 30, 0, 0, 10, 10, "kor", "onestore_android", 1, "icon_won", string.Empty);
            RegistData(2111, 62002111, 10, 3000002, "0910065828", 300, 0, "package_levelup_1", 33000, 0, 0, 0, 0, 1, 300, 300, "kor", "onestore_android", 1, "icon_won", string.Empty); 
            RegistData(2112, 62002112, 11, 3000003, "0910065829", 500, 0, "package_levelup_2", 55000, 0, 0, 0, 0, 1, 500, 500, "kor", "onestore_android", 1, "icon_won", string.Empty);
            RegistData(2113, 62002113, 12, 3000004, "0910065830", 1000, 0, "package_levelup_3", 110000, 0, 0, 0, 0, 1, 1000, 1000, "kor", "onestore_android", 1, "icon_won", string.Empty);


            #endregion //onstore

            #region chn
            // CHN
            // 钻石购买

            RegistData( 3001, 62003001, 0, 1000001,    "30个钻石"   , 30      , 0, "gem_30" , 12f , 0, 0, 0                                       , +30 , 0, 12, 12,     "chn", "chn_android",  0, "icon_yen", string.Empty);
            // In the "chn_android" gem rows, starting with the row above, firstTimeCash equals
            // BuyCash, for example +75 with 75. _vipPoint and _diamond are both set to the same
            // number as _cost, so 30f, 30 and 30.
            RegistData( 3002, 62003002, 1, 1000002,    "75个钻石"   , 75      , 0, "gem_50" , 30f , 0, 0, 0                                       , +75 , 0, 30, 30,     "chn", "chn_android",  0, "icon_yen", string.Empty);
            RegistData( 3003, 62003003, 2, 1000003,    "150个钻石"  , 150     , 0, "gem_100", 60f , 0, 0, 0                                       , +150, 0, 60, 60,   "chn", "chn_android",  0, "icon_yen", string.Empty);
            RegistData( 3004, 62003004, 3, 1000004,    "520个钻石"  , 520     , 0, "gem_300", 188f, 0, 0, 0                                       , +520, 0, 188, 188,   "chn", "chn_android",  0, "icon_yen", string.Empty);
            RegistData( 3005, 62003005, 4, 1000005,    "888个钻石"  , 888     , 0, "gem_500", 298f, 0, 0, 0                                       , +888, 0, 298, 298,   "chn", "chn_android",  0, "icon_yen", string.Empty);
            RegistData( 3006, 62003006, 5, 1000006,    "2016个钻石" , 2016    , 0, "gem_1000", 648f, 0, 0, 0                                       , +2016, 0, 648, 648,   "chn", "chn_android",  0, "icon_yen", string.Empty);

            // 礼包
            RegistData( 3051, 62003051, 0, 2100001, "文森特终极礼包", 0, 0, "package_bowman", 40f, 64000001, 1, 26, 0, 1, 40, 40, "chn", "chn_android", 1, "icon_yen", string.Empty);
            // This 30-day row grants 30 plus 10 BonusCash with rewardType 27. The ID and _code
            // values skip from 3053 to 3057, and the gap has no effect on lookups, which never use
            // ID or _code.
            RegistData( 3052, 62003052, 1, 2100002, "30天钻石礼包", 30, 10, "30days_1", 40f, 0, 0, 27, 0, 2, 40, 40, "chn", "chn_android", 1, "icon_yen", string.Empty);
            RegistData( 3053, 62003053, 2, 2100003, "限量钻石大礼包", 500, 0, "package_firstbuygem", 118f, 0, 0, 0, 0, 1, 118, 118, "chn", "chn_android", 1, "icon_yen", string.Empty);
            RegistData( 3057, 62003057, 6, 2100007, "新手礼包", 0, 0, "package_1000", 6f, 64000005, 1, 26, 0, 1, 6, 6, "chn", "chn_android", 1, "icon_yen", string.Empty);
            // eventType -1 removes this growth row from FindList("chn_android"), which leaves the
            // rewardType 28 row ID 3059 (type 4, subName "info_growthUnlimited") as the one
            // listed. Both rows use _index 7.
            RegistData( 3058, 62003058, 7, 2100008, "30天成长礼包", 0, 0, "package_growth", 113f, 64000006, 1, 28, 0, 2, 113, 113, "chn", "chn_android", -1, "icon_yen", "info_growth");
            // Both this row and ID 3064 have eventType 1 and _index 7 on "chn_android".
            // FindItem("chn_android", 1, 7) therefore returns whichever of the two comes first in
            // m_assetDataList.
            RegistData( 3059, 62003059, 7, 2100009, "永久成长礼包", 0, 0, "package_growthUnlimited", 198f, 64000007, 1, 28, 0, 4, 198, 198, "chn", "chn_android", 1, "icon_yen", "info_growthUnlimited");
            RegistData( 3060, 62003060, 3, 2101010, "限量新星套装1", 0, 0, "package_arthur", 40f, 64000002, 1, 26, 0, 3, 40, 179, "chn", "chn_android", 1, "icon_yen", string.Empty);
            RegistData( 3061, 62003061, 4, 2101011, "限量新星套装2", 0, 0, "package_khan", 40f, 64000003, 1, 26, 0, 3, 40, 179, "chn", "chn_android", 1, "icon_yen", string.Empty);
            RegistData( 3062, 62003062, 5, 2101012, "限量新星套装3", 0, 0, "package_jeanne", 40f, 64000004, 1, 26, 0, 3, 40, 179, "chn", "chn_android", 1, "icon_yen", string.Empty);
            RegistData( 3063, 62003063, 6, 3000001, "每周奖励", 0, 0, "package_relay", 6f, 64000007, 1, 30, 0, 0, 6, 6, "chn", "chn_android", 1, "icon_yen", string.Empty);
            RegistData( 3064, 62003064, 7, 3000002, "初级成长基金", 300, 0, "package_levelup_1", 188f, 0, 0, 0, 0, 1, 188, 188, "chn", "chn_android", 1, "icon_yen", string.Empty);
            RegistData( 3065, 62003065, 8, 3000003, "中级成长基金", 500, 0, "package_levelup_2", 298f, 0, 0, 0, 0, 1, 298, 298, "chn", "chn_android", 1, "icon_yen", string.Empty);
            RegistData( 3066, 62003066, 9, 3000004, "高级成长基金", 1000, 0, "package_levelup_3", 648f, 0, 0, 0, 0, 1, 648, 648, "chn", "chn_android", 1, "icon_yen", string.Empty);
            // 苹果
            RegistData( 3501, 62003101, 0, 1000001, "roguelife_1"       , 30      , 0, "gem_30" , 12f  , 0, 0, 0                                       , +30 , 0, 12   , 12   ,   "chn", "chn_ios",  0, "icon_yen", string.Empty);
            // These "chn_ios" rows repeat the "chn_android" gem columns apart from ID, _code,
            // _ProductID and the platform string, so the two stores list identical amounts and
            // prices.
            RegistData( 3502, 62003102, 1, 1000002, "roguelife_2"    , 75      , 0, "gem_50" , 30f  , 0, 0, 0                                          , +75 , 0, 30   , 30   ,   "chn", "chn_ios",  0, "icon_yen", string.Empty);
            RegistData( 3503, 62003103, 2, 1000003, "roguelife_3"    , 150     , 0, "gem_100", 60f  , 0, 0, 0                                          , +150, 0, 60   , 60   ,   "chn", "chn_ios",  0, "icon_yen", string.Empty);
            RegistData( 3504, 62003104, 3, 1000004, "roguelife_4"    , 520     , 0, "gem_300", 188f , 0, 0, 0                                          , +520, 0, 188  , 188  ,   "chn", "chn_ios",  0, "icon_yen", string.Empty);
            RegistData( 3505, 62003105, 4, 1000005, "roguelife_5"    , 888     , 0, "gem_500", 298f , 0, 0, 0                                          , +888, 0, 298  , 298  ,   "chn", "chn_ios",  0, "icon_yen", string.Empty);
            RegistData( 3506, 62003106, 5, 1000006, "roguelife_6", 2016    , 0, "gem_1000", 648f, 0, 0, 0                                      , +2016, 0, 648, 648,   "chn", "chn_ios",  0, "icon_yen", string.Empty);

            // 礼包
            RegistData( 3552, 62003151, 0, 2100001, "roguelife_19", 0, 0, "package_bowman", 40f, 64000001, 1, 26, 0, 1, 40, 40, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            // The package rows for "chn_ios" follow the Android block column for column, including
            // eventType -1 on the growth row ID 3559 and the shared _index 7 on IDs 3560 and 3565.
            RegistData( 3553, 62003152, 1, 2100002, "roguelife_12", 30, 10, "30days_1", 40f, 0, 0, 27, 0, 2, 40, 40, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3554, 62003153, 2, 2100003, "roguelife_8", 500, 0, "package_firstbuygem", 118f, 0, 0, 0, 0, 1, 118, 118, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3558, 62003157, 6, 2100007, "roguelife_20", 0, 0, "package_1000", 6f, 64000005, 1, 26, 0, 1, 6, 6, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3559, 62003158, 7, 2100008, "roguelife_7", 0, 0, "package_growth", 113f, 64000006, 1, 28, 0, 2, 113, 113, "chn", "chn_ios", -1, "icon_yen", "info_growth");
            RegistData( 3560, 62003159, 7, 2100009, "roguelife_24", 0, 0, "package_growthUnlimited", 198f, 64000007, 1, 28, 0, 4, 198, 198, "chn", "chn_ios", 1, "icon_yen", "info_growthUnlimited");
            RegistData( 3561, 62003160, 3, 2101010, "roguelife_26", 0, 0, "package_arthur", 40f, 64000002, 1, 26, 0, 3, 40, 179, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3562, 62003161, 4, 2101011, "roguelife_27", 0, 0, "package_khan", 40f, 64000003, 1, 26, 0, 3, 40, 179, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3563, 62003162, 5, 2101012, "roguelife_28", 0, 0, "package_jeanne", 40f, 64000004, 1, 26, 0, 3, 40, 179, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3564, 62003163, 6, 3000001, "roguelife_29", 0, 0, "package_relay", 6f, 64000007, 1, 30, 0, 0, 6, 6, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3565, 62003164, 7, 3000002, "roguelife_30", 300, 0, "package_levelup_1", 188f, 0, 0, 0, 0, 1, 188, 188, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3566, 62003165, 8, 3000003, "roguelife_31", 500, 0, "package_levelup_2", 298f, 0, 0, 0, 0, 1, 298, 298, "chn", "chn_ios", 1, "icon_yen", string.Empty);
            RegistData( 3567, 62003166, 9, 3000004, "roguelife_32", 1000, 0, "package_levelup_3", 648f, 0, 0, 0, 0, 1, 648, 648, "chn", "chn_ios", 1, "icon_yen", string.Empty);

            
            #endregion // CHN

            #region INA
            // INDONESIA
            RegistData( 4001, 62004001, 0, 1000001, "evvafen.roguelife.gem_30", 30, 0, "gem_30", 9000, 0, 0, 0, +15, 0, 30,  30, "ina", "ina_android", 0, "icon_idr", string.Empty);
            // "ina_android" gem rows, starting with the row above, reuse the dotted _ProductID
            // strings of the "kor_ios" rows on a different platform string, so a product string
            // alone does not identify a row. Lookups here always also filter on _platform.
            RegistData( 4002, 62004002, 1, 1000002, "evvafen.roguelife.gem_50", 50, 0, "gem_50", 15000, 0, 0, 0, +25, 0, 50, 50, "ina", "ina_android", 0, "icon_idr", string.Empty);
            RegistData( 4003, 62004003, 2, 1000003, "evvafen.roguelife.gem_100", 100, 0, "gem_100", 30000, 0, 0, 0, +50, 0, 100, 100, "ina", "ina_android", 0, "icon_idr", string.Empty);
            RegistData( 4004, 62004004, 3, 1000004, "evvafen.roguelife.gem_330", 330, 0, "gem_300", 90000, 0, 0, 0, +150, 0, 300, 300, "ina", "ina_android", 0, "icon_idr", string.Empty);
            RegistData( 4005, 62004005, 4, 1000005, "evvafen.roguelife.gem_570", 570, 0, "gem_500", 150000, 0, 0, 0, +250, 0, 500, 500, "ina", "ina_android", 0, "icon_idr", string.Empty);
            RegistData( 4006, 62004006, 5, 1000006, "evvafen.roguelife.gem_1200", 1200, 0, "gem_1000", 300000, 0, 0, 0, +500, 0, 1000, 1000, "ina", "ina_android", 0, "icon_idr", string.Empty);

            // This gift row has eventType 1, so FindList("ina_android", 0) returns only the six
            // gem rows, and the gift is listed among the packages.
            RegistData( 4031, 62004031, 8, 1005001, "gift_100", 100, 0, "gift_100", 30000, 0, 0, 29, 0, 0, 100, 100, "ina", "ina_android", 1, "icon_idr", string.Empty);
         
            // The package _innateNumber values match the "kor_android" ones (21000xx), so
            // FindItem("ina_android", 2100001) finds ID 4051.
            RegistData( 4051, 62004051, 0, 2100001, "evvafen.roguelife.package_vin", 0, 0, "package_bowman", 29900, 64000001, 1, 26, 0, 1, 100, 100, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4052, 62004052, 1, 2100002, "evvafen.roguelife.package_30days", 400, 40, "30days_1", 29900, 0, 0, 27, 0, 2, 100, 100, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4053, 62004053, 2, 2100003, "evvafen.roguelife.package_1chance", 500, 0, "package_firstbuygem", 89900, 0, 0, 0, 0, 1, 300, 300, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4054, 62004054, 3, 2100004, "evvafen.roguelife.package_arthur", 0, 0, "package_arthur", 29900, 64000002, 1, 26, 0, 3, 50, 179, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4055, 62004055, 4, 2100005, "evvafen.roguelife.package_khan", 0, 0, "package_khan", 29900, 64000003, 1, 26, 0, 3, 50, 179, "ina", "ina_android", 1, "icon_idr", string.Empty);
            // As in the other regions, this row's eventType -1 hides it from the platform-only
            // list.
            RegistData( 4056, 62004056, 5, 2100006, "evvafen.roguelife.package_jeanne", 0, 0, "package_jeanne", 29900, 64000004, 1, 26, 0, 3, 50, 179, "ina", "ina_android", -1, "icon_idr", string.Empty);

            RegistData( 4057, 62004057, 6, 2100007, "evvafen.roguelife.package_1000", 0, 0, "package_1000", 3000, 64000005, 1, 26, 0, 1, 10, 10, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4058, 62004058, 7, 2100008, "evvafen.roguelife.package_glowup", 0, 0, "package_growth", 75000, 64000006, 1, 28, 0, 2, 250, 250, "ina", "ina_android", 1, "icon_idr", "info_growth");
            RegistData( 4059, 62004059, 9, 3000001, "evvafen.roguelife.package_relay", 0, 0, "package_relay", 3000, 64000007, 1, 30, 0, 0, 10, 10, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4060, 62004060, 10, 3000002, "evvafen.roguelife.package_levelup_1", 300, 0, "package_levelup_1", 89900, 0, 0, 0, 0, 1, 300, 300, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4061, 62004061, 11, 3000003, "evvafen.roguelife.package_levelup_2", 500, 0, "package_levelup_2", 150000, 0, 0, 0, 0, 1, 500, 500, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4062, 62004062, 12, 3000004, "evvafen.roguelife.package_levelup_3", 1000, 0, "package_levelup_3", 300000, 0, 0, 0, 0, 1, 1000, 1000, "ina", "ina_android", 1, "icon_idr", string.Empty);

            // In these item rows _ProductID equals _name with no dotted prefix, unlike the other
            // "ina_android" package rows. The wing indexes 50 to 54 are kept.
            RegistData( 4063, 62004063, 50, 4000001, "package_wing_1", 0, 0, "package_wing_1", 3000, 64000008, 1, 26, 0, 1, 10, 35, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4064, 62004064, 51, 4000002, "package_wing_2", 0, 0, "package_wing_2", 15000, 64000009, 1, 26, 0, 1, 50, 179, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4065, 62004065, 52, 4000003, "package_wing_3", 0, 0, "package_wing_3", 30000, 64000010, 1, 26, 0, 1, 100, 349, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4066, 62004066, 53, 4000004, "package_wing_4", 0, 0, "package_wing_4", 90000, 64000011, 1, 26, 0, 1, 300, 1050, "ina", "ina_android", 1, "icon_idr", string.Empty);
            RegistData( 4067, 62004067, 54, 4000005, "package_wing_5", 0, 0, "package_wing_5", 150000, 64000012, 1, 26, 0, 1, 500, 1750, "ina", "ina_android", 1, "icon_idr", string.Empty);


            #endregion // INA

            #region TWN
            // 安卓
            RegistData( 5001, 62005001, 0, 1000001,    "roguelife_1"       , 30      , 0, "gem_30" , 12   , 0, 0, 0                                       , +30 , 0, 12, 12,     "twn", "twn_android",  0, "icon_twd", string.Empty);
            // Costs in the "twn" blocks, starting with the row above, are int literals such as 12
            // and 30. They convert implicitly to the float _cost parameter, so 12 is stored as
            // 12.0f.
            RegistData( 5002, 62005002, 1, 1000002,    "roguelife_2"    , 75      , 0, "gem_50" , 30   , 0, 0, 0                                          , +75 , 0, 30, 30,     "twn", "twn_android",  0, "icon_twd", string.Empty);
            RegistData( 5003, 62005003, 2, 1000003,    "roguelife_3"    , 150     , 0, "gem_100", 60   , 0, 0, 0                                          , +150, 0, 60, 60,   "twn", "twn_android",  0, "icon_twd", string.Empty);
            RegistData( 5004, 62005004, 3, 1000004,    "roguelife_4"    , 520     , 0, "gem_300", 188  , 0, 0, 0                                          , +520, 0, 188, 188,   "twn", "twn_android",  0, "icon_twd", string.Empty);
            RegistData( 5005, 62005005, 4, 1000005,    "roguelife_5"    , 888     , 0, "gem_500", 298  , 0, 0, 0                                          , +888, 0, 298, 298,   "twn", "twn_android",  0, "icon_twd", string.Empty);
            RegistData( 5006, 62005006, 5, 1000006,    "roguelife_6", 2016    , 0, "gem_1000", 648 , 0, 0, 0                                      , +2016, 0, 648, 648,   "twn", "twn_android",  0, "icon_twd", string.Empty);

            // This block has no rewardType 28 row with _type 2, only the _type 4 growth row ID
            // 5059. It also has no eventType -1 rows, so FindList("twn_android") returns all 18
            // rows on this platform.
            RegistData( 5051, 62005051, 0, 2100001,    "roguelife_19", 0, 0, "package_bowman", 60, 64000001, 1, 26, 0, 1, 60, 60, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5052, 62005052, 1, 2100002,    "roguelife_12", 300, 40, "30days_1", 68, 0, 0, 27, 0, 2, 68, 68, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5053, 62005053, 2, 2100003,    "roguelife_8", 500, 0, "package_firstbuygem", 118, 0, 0, 0, 0, 1, 118, 118, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5057, 62005057, 6, 2100007,    "roguelife_20", 0, 0, "package_1000", 6, 64000005, 1, 26, 0, 1, 6, 6, "twn", "twn_android", 1, "icon_twd", string.Empty);
            // This is the only row in this block with a non-empty _subName. It shares _index 7
            // with ID 5064, both with eventType 1, so FindItem("twn_android", 1, 7) returns the
            // first of them in the list.
            RegistData( 5059, 62005059, 7, 2100009,    "roguelife_24", 0, 0, "package_growthUnlimited", 198, 64000007, 1, 28, 0, 4, 198, 198, "twn", "twn_android", 1, "icon_twd", "info_growthUnlimited");
            RegistData( 5060, 62005060, 3, 2101010,    "roguelife_26", 0, 0, "package_arthur", 40, 64000002, 1, 26, 0, 3, 40, 179, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5061, 62005061, 4, 2101011,    "roguelife_22", 0, 0, "package_khan", 40, 64000003, 1, 26, 0, 3, 40, 179, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5062, 62005062, 5, 2101012,    "roguelife_21", 0, 0, "package_jeanne", 40, 64000004, 1, 26, 0, 3, 40, 179, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5063, 62005063, 6, 3000001,    "roguelife_29", 0, 0, "package_relay", 6, 64000007, 1, 30, 0, 0, 6, 6, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5064, 62005064, 7, 3000002,    "roguelife_30", 300, 0, "package_levelup_1", 188, 0, 0, 0, 0, 1, 188, 188, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5065, 62005065, 8, 3000003,    "roguelife_31", 500, 0, "package_levelup_2", 298, 0, 0, 0, 0, 1, 298, 298, "twn", "twn_android", 1, "icon_twd", string.Empty);
            RegistData( 5066, 62005066, 9, 3000004,    "roguelife_32", 1000, 0, "package_levelup_3", 648, 0, 0, 0, 0, 1, 648, 648, "twn", "twn_android", 1, "icon_twd", string.Empty);


            // iOS
            RegistData( 5501, 62005101, 0, 1000001,    "roguelifehk_1"       , 30      , 0, "gem_30" , 12   , 0, 0, 0                                       , +30 , 0, 12,   12,   "twn", "twn_ios",  0, "icon_twd", string.Empty);
            // The "twn_ios" rows, starting with the row above, repeat the Android columns with
            // their own _ProductID strings and codes. The same int-to-float cost conversion
            // applies.
            RegistData( 5502, 62005102, 1, 1000002,    "roguelifehk_2"    , 75      , 0, "gem_50" , 30   , 0, 0, 0                                       , +75 , 0, 30,   30,   "twn", "twn_ios",  0, "icon_twd", string.Empty);
            RegistData( 5503, 62005103, 2, 1000003,    "roguelifehk_3"    , 150     , 0, "gem_100", 60   , 0, 0, 0                                       , +150, 0, 60,  60,  "twn", "twn_ios",  0, "icon_twd", string.Empty);
            RegistData( 5504, 62005104, 3, 1000004,    "roguelifehk_4"    , 520     , 0, "gem_300", 188  , 0, 0, 0                                       , +520, 0, 188,  188,  "twn", "twn_ios",  0, "icon_twd", string.Empty);
            RegistData( 5505, 62005105, 4, 1000005,    "roguelifehk_5"    , 888     , 0, "gem_500", 298  , 0, 0, 0                                       , +888, 0, 298,  298,  "twn", "twn_ios",  0, "icon_twd", string.Empty);
            RegistData( 5506, 62005106, 5, 1000006,    "roguelifehk_6", 2016    , 0, "gem_1000", 648 , 0, 0, 0                                      , +2016, 0, 648, 648,  "twn", "twn_ios",  0, "icon_twd", string.Empty);

            // The package IDs skip 5551 and start at 5552, in the same way as the "chn_ios" block.
            // Lookups are unaffected because none of them uses ID.
            RegistData( 5552, 62005151, 0, 2100001,    "roguelifehk_19", 0, 0, "package_bowman", 60, 64000001, 1, 26, 0, 1, 60, 60, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5553, 62005152, 1, 2100002,    "roguelifehk_12", 300, 40, "30days_1", 68, 0, 0, 27, 0, 2, 68, 68, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5554, 62005153, 2, 2100003,    "roguelifehk_8", 500, 0, "package_firstbuygem", 118, 0, 0, 0, 0, 1, 118, 118, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5558, 62005157, 6, 2100007,    "roguelifehk_20", 0, 0, "package_1000", 6, 64000005, 1, 26, 0, 1, 6, 6, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5560, 62005159, 7, 2100009,    "roguelifehk_24", 0, 0, "package_growthUnlimited", 198, 64000007, 1, 28, 0, 4, 198, 198, "twn", "twn_ios", 1, "icon_twd", "info_growthUnlimited");
            RegistData( 5561, 62005160, 3, 2101010,    "roguelifehk_26", 0, 0, "package_arthur", 40, 64000002, 1, 26, 0, 3, 40, 179, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5562, 62005161, 4, 2101011,    "roguelifehk_22", 0, 0, "package_khan", 40, 64000003, 1, 26, 0, 3, 40, 179, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5563, 62005162, 5, 2101012,    "roguelifehk_21", 0, 0, "package_jeanne", 40, 64000004, 1, 26, 0, 3, 40, 179, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5564, 62005163, 6, 3000001,    "roguelifehk_29", 0, 0, "package_relay", 6, 64000007, 1, 30, 0, 0, 6, 6, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5565, 62005164, 7, 3000002,    "roguelifehk_30", 300, 0, "package_levelup_1", 188, 0, 0, 0, 0, 1, 188, 188, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5566, 62005165, 8, 3000003,    "roguelifehk_31", 500, 0, "package_levelup_2", 298, 0, 0, 0, 0, 1, 298, 298, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            RegistData( 5567, 62005166, 9, 3000004,    "roguelifehk_32", 1000, 0, "package_levelup_3", 648, 0, 0, 0, 0, 1, 648, 648, "twn", "twn_ios", 1, "icon_twd", string.Empty);
            #endregion // TWN



        }


        /// <summary>
        /// Returns every row whose platform string and eventType both match. Passing a negative
        /// eventType is the only way a list call reaches the rows hidden from the other overload.
        /// For example, FindList("kor_android", 0) gives IDs 0 to 8, which is 9 rows.
        /// </summary>
        public List<AssetBillingItem> FindList( string _platform, int _eventType )
        {
            // FindAll builds a new list in m_assetDataList order and returns an empty list, not
            // null, when nothing matches. The string test uses CompareTo(...) == 0, which is a
            // culture-sensitive comparison rather than an ordinal one.
            List<AssetBillingItem> list = m_assetDataList.FindAll(item => item._platform.CompareTo(_platform) == 0 && item._eventType == _eventType);
            return list;
        }
        /// <summary>
        /// Returns all rows on one platform except those with a negative eventType. For
        /// "kor_android" that is 9 eventType 0 rows plus 16 eventType 1 rows, giving 25 rows, with
        /// ID 1005 left out.
        /// </summary>
        public List<AssetBillingItem> FindList( string _platform )
        {
            // !(item._eventType < 0) keeps eventType 0 and every positive value, so a row with any
            // new positive event type appears here without any change to this method.
            List<AssetBillingItem> list = m_assetDataList.FindAll(item => item._platform.CompareTo(_platform) == 0 && !(item._eventType < 0));
            return list;
        }


        /// <summary>
        /// Looks up a single row by platform, event type and display index, and returns null when
        /// nothing matches.
        /// </summary>
        public AssetBillingItem FindItem( string _platform, int _eventType, int _index )
        {
            // List.Find stops at the first match. Where two rows share a platform, eventType and
            // _index, such as IDs 1 and 7 on "kor_android", the later row can never be returned by
            // this method.
            return m_assetDataList.Find(item => item._platform.CompareTo(_platform) == 0 && item._eventType == _eventType && item._index == _index );
        }
        /// <summary>
        /// Looks up a row by platform and innate number. Innate numbers repeat across platforms,
        /// for example 1000001 on most platforms, so the platform string is what selects the store
        /// variant.
        /// </summary>
        public AssetBillingItem FindItem( string _platform, int _innateNumber )
        {
            // The match needs both conditions. FindItem("kor_ios", 1000001) returns ID 100, never
            // the "kor_android" row ID 0, even though it is registered earlier.
            AssetBillingItem assetData = m_assetDataList.Find(item => item._platform.CompareTo(_platform) == 0 && item._innateNumber == _innateNumber  );
            // Unlike the other FindItem overload, this one never returns null. A miss is replaced
            // by a freshly constructed item.
            if( assetData == null )
            {
                // The fallback is built with the parameterless constructor and is not added to
                // m_assetDataList. Each miss therefore yields a separate object, and FindList
                // never returns it.
                assetData = new AssetBillingItem();
            }

            // Callers cannot tell a miss from a hit by checking for null here. They have to
            // inspect the returned item's fields instead.
            return assetData;

        }

    }
}
