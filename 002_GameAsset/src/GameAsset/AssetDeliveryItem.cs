/*
 * Defines delivery reward items as a fixed 30-row table written in code, with lookups over it.
 * AssetDeliveryItem carries one row: its grade, life type, sprite name, prices, limits and the
 * reward it grants. AssetDeliveryItem_Helper builds each row in RegistData and hands it to the
 * AssetHelper base's Add under ID, code and index. Every Find method queries the base's
 * m_assetDataList, so it sees only what has been registered, normally by RegistryDefaultData. The
 * rows form six blocks, one per _index, each with grades 1 to 5.
 */
using System.Collections.Generic;
using UnityEngine;


namespace GameAsset
{
    // 택배 보상품 관리 클래스
    /*
        id = 1   _code = 10001101
        id = 2   _code = 10001201
        id = 3   _code = 10001301
        id = 4   _code = 10001401
        id = 5   _code = 10001501
        id = 6   _code = 10001102
        id = 7   _code = 10001202
        id = 8   _code = 10001302
        id = 9   _code = 10001402
        id = 10  _code = 10001502
        id = 11  _code = 10001103
        id = 12  _code = 10001203
        id = 13  _code = 10001303
        id = 14  _code = 10001403
        id = 15  _code = 10001503
        id = 16  _code = 10001104
        id = 17  _code = 10001204
        id = 18  _code = 10001304
        id = 19  _code = 10001404
        id = 20  _code = 10001504
        id = 21  _code = 10001105
        id = 22  _code = 10001205
        id = 23  _code = 10001305
        id = 24  _code = 10001405
        id = 25  _code = 10001505
        id = 26  _code = 10001106
        id = 27  _code = 10001206
        id = 28  _code = 10001306
        id = 29  _code = 10001406
        id = 30  _code = 10001506
     */

    public class AssetDeliveryItem
    {
        /// <summary>
        /// Runs 1 to 30 in the defaults, following ID = grade + (index − 1) × 5; grade 3 of index 3
        /// gives 3 + 10 = 13.
        /// </summary>
        public int  ID;
        /// <summary>
        /// In the defaults this follows 10001000 + grade × 100 + index, so ID 13 (grade 3, index 3)
        /// gets 10001303, matching the ID-to-code list above.
        /// </summary>
        public int _code;
        /// <summary>
        /// Names the five-row block, 1 to 6 in the defaults, and is one of the three keys passed to
        /// base.Add.
        /// </summary>
        public short _index;
        /// <summary>
        /// Set to 1 in every default row, so FindTypeAndIndex with type 1 in effect selects by
        /// _index alone.
        /// </summary>
        public short _type;
        public short _grade;  // 1~5단계별 등급분류. (1,2,3,4,5)
        /// <summary>
        /// In the defaults this always equals _index − 1, so a life type and its matching index
        /// select the same five rows.
        /// </summary>
        public short _lifeType;  //0고목 1광석질경이 2산호초 3유령사과 4필드장미
        /// <summary>
        /// The defaults follow "item_" + index + grade, so index 2, grade 4 is "item_24".
        /// </summary>
        public string _sprName;
        public int _coin;     // 골드
        public int _cash;     // 다이아
        /// <summary>
        /// Set to 999 in every default row, which fits the short type.
        /// </summary>
        public short _max;    // 최대 건네줄 수 있는 갯수
        public short _point; //처음 열었을 때 하나당 꽁짜 주는 포인트
        public int _limitExp;// < 전리품 소지 제한
        /// <summary>
        /// Holds an ITriggerRewardType value cast to int; the defaults use ITRT_ITEM for the index
        /// 4 block and ITRT_EXP for all other blocks.
        /// </summary>
        public int _rewardType;  //전리품처리1
        /// <summary>
        /// Read together with _rewardType. The index 4 rows carry codes 70000000 to 70000004, and
        /// the index 5 and 6 blocks reuse the codes of blocks 1 and 2 grade by grade.
        /// </summary>
        public int _rewardCode;
        public int _rewardCount;

        /// <summary>
        /// Starts _sprName as string.Empty rather than null, so a blank row still has a non-null
        /// sprite name.
        /// </summary>
        public AssetDeliveryItem()
        {
            ID = 0;
            _code = 0;
            _index = 0;
            _type = 0;
            _grade = 0;
            _lifeType = 0;
            _sprName = string.Empty;

            _coin = 0;
            _cash = 0;
            _max = 0;
            _point = 0;
            _limitExp = 0;          // <전리품 소지 제한
            _rewardType = 0;
            _rewardCode = 0;
            _rewardCount = 0;
        }

	    /// <summary>
	    /// Copies each argument into the field of the same name. _index, _type, _grade, _lifeType,
	    /// _max and _point are short, so callers holding int values must cast them.
	    /// </summary>
	    public AssetDeliveryItem( int ID,
				                int _code,
				                short _index,
				                short _type,
                                short _grade,
                                short _lifeType,
				                string _sprName,	
                                int _coin,
                                int _cash,
                                short _max,
                                short _point,
                                int _limitExp,          // <전리품 소지 제한
                                int _rewardType,
                                int _rewardCode,
                                int _rewardCount)
        {
            this.ID = ID;
		    this._code = _code;
		    this._index = _index;
		    this._type = _type;
		    this._grade = _grade;
		    this._lifeType = _lifeType;

		    this._sprName = _sprName;

            this._coin = _coin;
            this._cash = _cash;
            this._max = _max;
		    this._point = _point;
    	    this._limitExp = _limitExp;						 // <전리품 소지 제한
		    this._rewardType = _rewardType;
		    this._rewardCode = _rewardCode;
		    this._rewardCount = _rewardCount;
        }
        ~AssetDeliveryItem()
        {
        }
    }

    public class AssetDeliveryItem_Helper : AssetHelper<AssetDeliveryItem>
    {
        public AssetDeliveryItem_Helper() {
        }

        // RegistryDefaultData에서 명시적 클래스별로 자료 강제 입력을 한다
        // 테이블로 하면 테이블이 유실되는 경우 플레이 불가능으로 가는걸 막기위해 하드코딩해뒀다. 
        public bool RegistData( int ID, 
                            int _code, 
                            short _index,
                            short _type, 
                            short _grade, 
                            short _lifeType,
							string _sprName,	
                            int _coin,
                            int _cash,
                            short _max,
                            short _point,
                            int _limitExp,          // <전리품 소지 제한
                            int _rewardType,
                            int _rewardCode,
                            int _rewardCount)
        {
            AssetDeliveryItem itemData = new AssetDeliveryItem( ID, 
                                                                _code, 
                                                                _index, 
                                                                _type, 
                                                                _grade,
                                                                _lifeType,
						                                        _sprName,	
                                                                _coin,
                                                                _cash,
                                                                _max,
								                                _point,            
								                                _limitExp,        
								                                _rewardType,        
								                                _rewardCode,        
								                                _rewardCount        
						                                    );

	        return base.Add( ID, _code, _index, itemData );
        }

        /// <summary>
        /// Registers 30 rows in six blocks of five, grades 1 to 5 in each. Across a block only the
        /// grade-driven columns change: _coin is 10, 50, 250, 1000, 5000; _cash rises from 10 to 50
        /// in steps of 10; _point is 10, 50, 100, 300, 1000. _max 999, _limitExp 100 and
        /// _rewardCount 1 never change. RegistData's return values are not checked.
        /// </summary>
        public override void RegistryDefaultData()
        {
            //                                                ID  , _code   _index __type,_grade,_lifeType，_sprName _coin _cash _max _point,_limitExp，_rewardType，_rewardCode，_rewardCount
            RegistData(  1, 10001101, 1, 1, 1, 0,   "item_11",  10,   10,  999,    10, 100, (int)ITriggerRewardType.ITRT_EXP, 20021001           , 1          );
            RegistData(  2, 10001201, 1, 1, 2, 0,   "item_12",  50,   20,  999,    50, 100, (int)ITriggerRewardType.ITRT_EXP, 20021002           , 1          );
            RegistData(  3, 10001301, 1, 1, 3, 0,   "item_13", 250,   30,  999,    100, 100, (int)ITriggerRewardType.ITRT_EXP, 20021003           , 1          );
            RegistData(  4, 10001401, 1, 1, 4, 0,   "item_14",1000,   40,  999,    300, 100, (int)ITriggerRewardType.ITRT_EXP, 20021004           , 1          );
            RegistData(  5, 10001501, 1, 1, 5, 0,   "item_15",5000,   50,  999,   1000, 100, (int)ITriggerRewardType.ITRT_EXP, 20021005           , 1          );
            //                                                ID  , _code   _index __type,_grade,_lifeType_sprName _coin _cash _max _point,_limitExp，_rewardType，_rewardCode，_rewardCount
            RegistData(  6, 10001102, 2, 1, 1, 1,   "item_21",   10,  10,  999,    10, 100, (int)ITriggerRewardType.ITRT_EXP, 20022001           , 1          );
            RegistData(  7, 10001202, 2, 1, 2, 1,   "item_22",   50,  20,  999,    50, 100, (int)ITriggerRewardType.ITRT_EXP, 20022002           , 1          );
            RegistData(  8, 10001302, 2, 1, 3, 1,   "item_23",  250,  30,  999,   100, 100, (int)ITriggerRewardType.ITRT_EXP, 20022003           , 1          );
            RegistData(  9, 10001402, 2, 1, 4, 1,   "item_24", 1000,  40,  999,   300, 100, (int)ITriggerRewardType.ITRT_EXP, 20022004           , 1          );
            RegistData( 10, 10001502, 2, 1, 5, 1,   "item_25", 5000,  50,  999,  1000, 100, (int)ITriggerRewardType.ITRT_EXP, 20022005           , 1          );
            //                                                ID  , _code   _index __type,_grade,_lifeType_sprName _coin _cash _max _point,_limitExp，_rewardType，_rewardCode，_rewardCount
            RegistData( 11, 10001103, 3, 1, 1, 2,   "item_31",   10,  10,  999,    10, 100, (int)ITriggerRewardType.ITRT_EXP, 20023001           , 1          );
            RegistData( 12, 10001203, 3, 1, 2, 2,   "item_32",   50,  20,  999,    50, 100, (int)ITriggerRewardType.ITRT_EXP, 20023002           , 1          );
            RegistData( 13, 10001303, 3, 1, 3, 2,   "item_33",  250,  30,  999,   100, 100, (int)ITriggerRewardType.ITRT_EXP, 20023003           , 1          );
            RegistData( 14, 10001403, 3, 1, 4, 2,   "item_34", 1000,  40,  999,   300, 100, (int)ITriggerRewardType.ITRT_EXP, 20023004           , 1          );
            RegistData( 15, 10001503, 3, 1, 5, 2,   "item_35", 5000,  50,  999,  1000, 100, (int)ITriggerRewardType.ITRT_EXP, 20023005           , 1          );
            //                                                ID  , _code   _index __type,_grade,_lifeType_sprName _coin _cash _max _point,_limitExp，_rewardType，_rewardCode，_rewardCount
            RegistData( 16, 10001104, 4, 1, 1, 3,   "item_41",   10,  10,  999,    10, 100, (int)ITriggerRewardType.ITRT_ITEM,     70000000     , 1          );
            RegistData( 17, 10001204, 4, 1, 2, 3,   "item_42",   50,  20,  999,    50, 100, (int)ITriggerRewardType.ITRT_ITEM,     70000001     , 1          );
            RegistData( 18, 10001304, 4, 1, 3, 3,   "item_43",  250,  30,  999,   100, 100, (int)ITriggerRewardType.ITRT_ITEM,     70000002     , 1          );
            RegistData( 19, 10001404, 4, 1, 4, 3,   "item_44", 1000,  40,  999,   300, 100, (int)ITriggerRewardType.ITRT_ITEM,     70000003     , 1          );
            RegistData( 20, 10001504, 4, 1, 5, 3,   "item_45", 5000,  50,  999,  1000, 100, (int)ITriggerRewardType.ITRT_ITEM,     70000004     , 1          );
            //                                                ID  , _code   _index __type,_grade,_lifeType_sprName _coin _cash _max _point,_limitExp，_rewardType，_rewardCode，_rewardCount
            RegistData( 21, 10001105, 5, 1, 1, 4,   "item_51",   10,  10,  999,    10, 100, (int)ITriggerRewardType.ITRT_EXP, 20021001           , 1          );
            RegistData( 22, 10001205, 5, 1, 2, 4,   "item_52",   50,  20,  999,    50, 100, (int)ITriggerRewardType.ITRT_EXP, 20021002           , 1          );
            RegistData( 23, 10001305, 5, 1, 3, 4,   "item_53",  250,  30,  999,   100, 100, (int)ITriggerRewardType.ITRT_EXP, 20021003           , 1          );
            RegistData( 24, 10001405, 5, 1, 4, 4,   "item_54", 1000,  40,  999,   300, 100, (int)ITriggerRewardType.ITRT_EXP, 20021004           , 1          );
            RegistData( 25, 10001505, 5, 1, 5, 4,   "item_55", 5000,  50,  999,  1000, 100, (int)ITriggerRewardType.ITRT_EXP, 20021005           , 1          );
            //                                                ID  , _code   _index __type,_grade,_lifeType_sprName _coin _cash _max _point,_limitExp，_rewardType，_rewardCode，_rewardCount
            RegistData( 26, 10001106, 6, 1, 1, 5,   "item_61",   10,  10,  999,    10, 100, (int)ITriggerRewardType.ITRT_EXP, 20022001           , 1          );
            RegistData( 27, 10001206, 6, 1, 2, 5,   "item_62",   50,  20,  999,    50, 100, (int)ITriggerRewardType.ITRT_EXP, 20022002           , 1          );
            RegistData( 28, 10001306, 6, 1, 3, 5,   "item_63",  250,  30,  999,   100, 100, (int)ITriggerRewardType.ITRT_EXP, 20022003           , 1          );
            RegistData( 29, 10001406, 6, 1, 4, 5,   "item_64", 1000,  40,  999,   300, 100, (int)ITriggerRewardType.ITRT_EXP, 20022004           , 1          );
            RegistData( 30, 10001506, 6, 1, 5, 5,   "item_65", 5000,  50,  999,  1000, 100, (int)ITriggerRewardType.ITRT_EXP, 20022005           , 1          );
        }
        
        /// <summary>
        /// Always assigns outList, and FindAll gives an empty list when nothing matches; with the
        /// defaults, lifeType 2 yields the five rows with IDs 11 to 15.
        /// </summary>
        public void FindLifeTypeList(short lifeType , out List<AssetDeliveryItem> outList )
        {
            outList = m_assetDataList.FindAll( item => item._lifeType == lifeType );
        }

	    /// <summary>
	    /// Returns the first row that has both values, or null when none does. Each grade and
	    /// lifeType pair occurs once in the defaults, so grade 3 with lifeType 2 returns ID 13,
	    /// code 10001303.
	    /// </summary>
	    public AssetDeliveryItem FindGradeAndLifeType(short grade, short lifeType)
	    {
            return m_assetDataList.Find( item => ( item._grade == grade) && (item._lifeType == lifeType) );
	    }
        // TYPE이랑 INDEX를 가지고 항목을 찾는다.
        public AssetDeliveryItem FindTypeAndIndex(short type, short index)
        {
            // Stops at the first match in list order. With the defaults, five rows share each type
            // and index pair, one per grade, so the result is whichever of them comes first in
            // m_assetDataList; it is null when nothing matches.
            return m_assetDataList.Find(item => (item._type == type) && (item._index == index));
        }
    }
}
