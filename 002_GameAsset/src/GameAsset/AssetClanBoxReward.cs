/*
 * Builds a fixed table of rewards for three clan box types and lets callers fetch the rows for one
 * box type. AssetClanBoxReward holds one row. AssetClanBoxReward_Helper wraps its arguments into a
 * row in RegistData and passes it to the AssetHelper base's Add, keyed by ID, code and index.
 * FindList filters the base's m_assetDataList by _type, so it returns rows only after
 * RegistryDefaultData or other RegistData calls have filled that list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameAsset
{
    public class AssetClanBoxReward
    {
        /// <summary>
        /// In the defaults the ID follows 710000000 + type × 1000 + row number, so type 2, row 3
        /// gives 710002003.
        /// </summary>
        public int  ID;
        /// <summary>
        /// Equal to ID in every default row, and one of the three keys passed to base.Add.
        /// </summary>
        public int _code;
        /// <summary>
        /// Set to 0 in every default row, so the rows differ only by ID and _code as Add keys.
        /// </summary>
        public int _index;
        public int _type;
        public int _rate;       // 당첨확률(10000이 최대 가능치, 실제 사용확률을 백분률로 환산한 확률)
        public int _rewardType; // 보상타입
        public int _rewardCode; // 보상코드
        public int _rewardCount;// 보상코드 개수

        public AssetClanBoxReward()
        {
            ID = 0;
            _code = 0;
            _index = 0;
            _type = 0;
            _rate = 0;
            _rewardType = 0;
            _rewardCode = 0;
            _rewardCount = 0;
        }
	    public AssetClanBoxReward( int ID,
				                int _code,
				                int _index,
				                int _type,
                                int _rate,
                                int _rewardType,
                                int _rewardCode,
                                int _rewardCount)
        {
            this.ID = ID;
		    this._code = _code;
		    this._index = _index;
		    this._type = _type;
            this._rate = _rate;
            this._rewardType = _rewardType;
            this._rewardCode = _rewardCode;
            this._rewardCount = _rewardCount;
        }
        ~AssetClanBoxReward()
        {
        }
    }

    public class AssetClanBoxReward_Helper : AssetHelper<AssetClanBoxReward>
    {
        public AssetClanBoxReward_Helper() { }

        /// <summary>
        /// Wraps the arguments in a new row and returns base.Add's result unchanged;
        /// RegistryDefaultData discards that value.
        /// </summary>
        public bool RegistData(int ID, 
                            int _code, 
                            int _index,
                            int _type, 
                            int _rate,
                            int _rewardType,
                            int _rewardCode,
                            int _rewardCount)
        {
            AssetClanBoxReward data = new AssetClanBoxReward(ID, _code, _index, _type, _rate, _rewardType, _rewardCode, _rewardCount);
            return base.Add(ID, _code, _index, data);
        }

        /// <summary>
        /// Registers six rows for each of _type 1, 2 and 3. Within a type, _rate falls 10000, 5000,
        /// 2500, 700, 700, 300. Only the _rewardType 99 rows have a non-zero _rewardCode, with a
        /// count of 1; the other rows keep code 0 and put the amount in _rewardCount.
        /// </summary>
        public override void RegistryDefaultData()
        {
            // 일반 상자품
            RegistData( 710001000, 710001000, 0, 1, 10000, 1, 0, 25000 );
            RegistData( 710001001, 710001001, 0, 1, 5000,  1, 0, 50000 );
            RegistData( 710001002, 710001002, 0, 1, 2500,  1, 0, 75000 );
            RegistData( 710001003, 710001003, 0, 1, 700,   1, 0, 250000);
            RegistData( 710001004, 710001004, 0, 1, 700,   9, 0, 60    );
            RegistData( 710001005, 710001005, 0, 1, 300,  99, 650001040, 1 );
                                                                   
            // 골드 상자품                                      
            RegistData( 710002000, 710002000, 0, 2, 10000, 3, 0, 50 );
            RegistData( 710002001, 710002001, 0, 2, 5000,  3, 0, 125);
            RegistData( 710002002, 710002002, 0, 2, 2500,  3, 0, 200);
            RegistData( 710002003, 710002003, 0, 2, 700,   3, 0, 500);
            RegistData( 710002004, 710002004, 0, 2, 700,   9, 0, 180);
            RegistData( 710002005, 710002005, 0, 2, 300,  99, 650001041, 1);
                                                                   
            // 플래티넘 상자                                    
            RegistData( 710003000, 710003000, 0, 3, 10000, 2, 0, 5 );
            RegistData( 710003001, 710003001, 0, 3, 5000,  2, 0, 10);
            RegistData( 710003002, 710003002, 0, 3, 2500,  2, 0, 15);
            RegistData( 710003003, 710003003, 0, 3, 700,   2, 0, 20);
            RegistData( 710003004, 710003004, 0, 3, 700,   9, 0, 250);
            RegistData( 710003005, 710003005, 0, 3, 300,  99, 650001046, 1);
        }

	    /// <summary>
	    /// Tests every row, so the result keeps list order. With the defaults, type 3 yields six
	    /// rows, and any type outside 1 to 3 yields an empty list rather than null.
	    /// </summary>
	    public List<AssetClanBoxReward> FindList(int _type)
	    {
            return m_assetDataList.FindAll( item => item._type == _type );
	    }
    }
}
