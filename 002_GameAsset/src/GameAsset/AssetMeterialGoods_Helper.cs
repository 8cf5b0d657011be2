/*
 * Builds the table of material goods rows and lets callers pull rows out by grade. RegistData
 * wraps its thirteen values in an AssetMeterialGoods and passes it to the inherited Add, keyed by
 * ID, code and index, and returns Add's result. RegistryDefaultData fills the table by calling
 * RegistData once per hard-coded row. FindGradeList only filters the inherited m_assetDataList, so
 * it sees just the rows already registered, for example by RegistryDefaultData.
 */
using System.Collections.Generic;
 
namespace GameAsset
{
	//! @brief 재료아이템 테이블
	public class AssetMeterialGoods_Helper : AssetHelper<AssetMeterialGoods>
	{
		public AssetMeterialGoods_Helper()
		{
		}
		/// <summary>
		/// The parameters are positional and every one except the name is an int, so swapping two
		/// of them still compiles. Their order here must match the AssetMeterialGoods constructor
		/// call below. The bool result is whatever Add reports for the ID, code and index triple.
		/// </summary>
		public bool RegistData (int ID,
                                int _code,
                                int _index,
                                string _name,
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
			AssetMeterialGoods data = new AssetMeterialGoods (ID, _code, _index, _name, _goodsType, _itemGrade, _itemIndex, _buyType, _buyCost, _property, _rewardType, _rewardCode, _rewardCount);
			return Add (ID, _code, _index, data);
		}

		/// <summary>
		/// Every row passes the same value for ID and code, and goods type 10. The index usually
		/// follows the low digits of the ID, so 350000101 gives 101. It does not always: 350000304
		/// through 350000306 use indexes 316 to 318.
		/// </summary>
		public override void RegistryDefaultData()
		{
			// 재료아이템 200개 오픈 - 레벨 1
			RegistData( 350000100, 350000100, 100, "재료_아이템1_1", 10, 1, 0, 1, 6000, 300, 20, 10001101, 3);
			RegistData( 350000101, 350000101, 101, "재료_아이템1_2", 10, 1, 1, 1, 6000, 300, 20, 10001102, 3);
			RegistData( 350000102, 350000102, 102, "재료_아이템1_3", 10, 1, 2, 1, 6000, 300, 20, 10001103, 3);
			RegistData( 350000103, 350000103, 103, "재료_아이템1_4", 10, 1, 3, 1, 6000, 300, 20, 10001104, 3);

			// These four rows reuse the names and reward codes of the four rows above but register
			// under new IDs. They use buy type 3, cost 70, property 20 and reward count 5 in place
			// of 1, 6000, 300 and 3.
			RegistData( 350000104, 350000104, 104, "재료_아이템1_1", 10, 1, 4, 3, 70, 20, 20, 10001101, 5);
			RegistData( 350000105, 350000105, 105, "재료_아이템1_2", 10, 1, 5, 3, 70, 20, 20, 10001102, 5);
			RegistData( 350000106, 350000106, 106, "재료_아이템1_3", 10, 1, 6, 3, 70, 20, 20, 10001103, 5);
			RegistData( 350000107, 350000107, 107, "재료_아이템1_4", 10, 1, 7, 3, 70, 20, 20, 10001104, 5);

			// 재료아이템 200개 오픈 - 레벨 2
			RegistData( 350000200, 350000200, 200, "재료_아이템2_1", 10, 2, 0, 1, 12000, 200, 20, 10001201, 1);
			RegistData( 350000201, 350000201, 201, "재료_아이템2_2", 10, 2, 1, 1, 12000, 200, 20, 10001202, 1);
			RegistData( 350000202, 350000202, 202, "재료_아이템2_3", 10, 2, 2, 1, 12000, 200, 20, 10001203, 1);
			RegistData( 350000203, 350000203, 203, "재료_아이템2_4", 10, 2, 3, 1, 12000, 200, 20, 10001204, 1);

			//! @brief 재료아이템 300개 오픈 - 레벨 3
			RegistData( 350000300, 350000300, 300, "재료_아이템3_1", 10, 3, 0, 2, 10, 30, 20, 10001301, 3);		// 강화석(3성)_날개
			RegistData( 350000301, 350000301, 301, "재료_아이템3_2", 10, 3, 1, 2, 10, 30, 20, 10001302, 3);		// 강화석(3성)_갑옷
			RegistData( 350000302, 350000302, 302, "재료_아이템3_3", 10, 3, 2, 2, 10, 30, 20, 10001303, 3);		// 강화석(3성)_무기
			RegistData( 350000303, 350000303, 303, "재료_아이템3_4", 10, 3, 3, 2, 10, 30, 20, 10001304, 3);		// 강화석(3성)_방패

			// The three rare-stone rows share reward code 10010005. They differ only in cost,
			// property and reward count: 50/300/10, 250/220/50 and 500/150/100.
			RegistData( 350000304, 350000304, 316, "날개_희귀석4_1", 10, 3, 12, 2, 50, 300, 20, 10010005, 10);	// 4성 날개_희귀석_1
			RegistData( 350000305, 350000305, 317, "날개_희귀석4_2", 10, 3, 13, 2, 250, 220, 20, 10010005, 50);	// 4성 날개_희귀석_2
			RegistData( 350000306, 350000306, 318, "날개_희귀석4_3", 10, 3, 14, 2, 500, 150, 20, 10010005, 100);	// 4성 날개_희귀석_3

			//! @brief 재료 아이템 100개 오픈 
			RegistData( 350000501, 350000501, 501, "물약_1_1", 10, 1, 0, 1, 10000, 300, 20, 10004101, 2);			// HP회복_소형 레벨1

			RegistData( 350000502, 350000502, 502, "물약_1_2", 10, 1, 1, 1, 10000, 300, 20, 10004102, 2);			// HP회복_중형 레벨2
			RegistData( 350000503, 350000503, 503, "물약_1_3", 10, 1, 2, 1, 10000, 300, 20, 10004103, 2);			// HP회복_대형 레벨3
			RegistData( 350000504, 350000504, 504, "물약_1_4", 10, 1, 3, 1, 10000, 300, 20, 10004104, 2);			// HP회복_초대형 레벨4

			RegistData( 350000505, 350000505, 505, "물약_1_1", 10, 1, 4, 3, 90, 20, 20, 10004101, 5);
			RegistData( 350000506, 350000506, 506, "물약_1_2", 10, 1, 5, 3, 90, 20, 20, 10004102, 5);
			RegistData( 350000507, 350000507, 507, "물약_1_3", 10, 1, 6, 3, 90, 20, 20, 10004103, 5);
			RegistData( 350000508, 350000508, 508, "물약_1_4", 10, 1, 7, 3, 90, 20, 20, 10004104, 5);

			RegistData( 350000601, 350000601, 601, "물약_2_1", 10, 2, 0, 2, 10, 100, 20, 10004201, 5);				// SP회복_소형 레벨1
			RegistData( 350000602, 350000602, 602, "물약_2_2", 10, 2, 1, 2, 10, 100, 20, 10004202, 5);				// SP회복_중형 레벨2
			RegistData( 350000603, 350000603, 603, "물약_2_3", 10, 2, 2, 2, 10, 100, 20, 10004203, 5);				// SP회복_대형 레벨3
			RegistData( 350000604, 350000604, 604, "물약_2_4", 10, 2, 3, 2, 10, 100, 20, 10004204, 5);				// SP회복_초대형 레벨4

			RegistData( 350000701, 350000701, 701, "별사탕", 10, 1, 0, 3, 150, 300, 20, 10003102, 3);
			RegistData( 350000702, 350000702, 702, "고기", 10, 1, 1, 2, 30, 200, 20, 10003103, 5);

			// The bread rows pass reward type 9 with reward code 0, so only cost, property and
			// reward count (10, 20, 40, 80) vary across them.
			RegistData( 350000801, 350000801, 801, "빵", 10, 1, 0, 3, 50, 100, 9, 0, 10);						// 용사의 빵
			RegistData( 350000802, 350000802, 802, "빵", 10, 1, 1, 3, 100, 50, 9, 0, 20);
			RegistData( 350000803, 350000803, 803, "빵", 10, 1, 2, 3, 200, 10, 9, 0, 40);
			RegistData( 350000804, 350000804, 804, "빵", 10, 1, 2, 3, 300, 5, 9, 0, 80);

			// The ticket rows use reward type 99 with reward codes 650001039 to 650001042, unlike
			// the type-20 rows, whose codes start with 1000.
			RegistData( 350000901, 350000901, 901, "1성 날개 뽑기권", 10, 1, 1, 1, 985000, 300, 99, 650001039, 1);
			RegistData( 350000902, 350000902, 902, "2성 날개 뽑기권", 10, 2, 2, 1, 3150000, 50, 99, 650001040, 1);
			RegistData( 350000903, 350000903, 903, "3성 날개 뽑기권", 10, 3, 3, 2, 180, 10, 99, 650001041, 1);
			RegistData( 350000904, 350000904, 904, "4성 날개 뽑기권", 10, 4, 4, 2, 420, 1, 99, 650001042, 1);

			// 소탕권
			RegistData( 350001001, 350001001,1001, "소탕권", 10, 1, 1, 2, 5, 300, 20, 10011001, 5);				// 소탕권(1성)
			RegistData( 350001002, 350001002,1002, "소탕권", 10, 2, 1, 2, 50, 100, 20, 10011001, 50);				// 소탕권(2성)
			RegistData( 350001003, 350001003,1003, "소탕권", 10, 3, 1, 2, 198, 50, 20, 10011001, 200);				// 소탕권(3성)
		}

		/// <summary>
		/// List.FindAll returns a new list that is empty rather than null when nothing matches.
		/// With the default data, grade 3 yields nine rows: IDs 350000300 to 350000306, 350000903
		/// and 350001003.
		/// </summary>
		public void FindGradeList( int _grade, out List<AssetMeterialGoods> _outList )
		{
			_outList = m_assetDataList.FindAll(item => item._itemGrade == _grade);
		}
	}
}
