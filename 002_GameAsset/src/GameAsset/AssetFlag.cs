/*
 * Flag definitions: each AssetFlag row names an unlock condition as a kind and threshold, a reward
 * as a count, code and type, and a text index. AssetFlag_Helper builds rows from positional values
 * and hands them to the base AssetHelper through Add, together with ID, code and index.
 * RegistryDefaultData overrides the base hook to load a fixed table of 60 rows in one pass.
 */
using UnityEngine;

namespace GameAsset
{
    //플래그 데이터 클래스
    public class AssetFlag
    {
        public int ID;                          //시스템 ID

        public int _code;                       //식별 코드
        public int _index;                      //관리 인덱스
        /// <summary>
        /// _text holds an int, not a string. In the default table it always equals _index.
        /// </summary>
        public int _text;
        public int _unLockType;                         //해제 조건 종류
        public int _unLockValue;                        //해제 조건 수치
        public int _rewardCount;                        //보상개수
        public int _rewardCode;                          //보상 코드
        public int _rewardType;                 //보상 타입


        //기본 생성자
        public AssetFlag()
        {
            this.ID = 0;
            this._code = 0;
            this._index = 0;

            this._text = 0;
            this._unLockType = 0;
            this._unLockValue = 0;
            this._rewardCount = 0;
            this._rewardCode = 0;
            this._rewardType = 0;
        }

        //기본 생성자
        public AssetFlag(int ID, int _code, int _index, int _text, int _unLockType, int _unLockValue, int _rewardCount, int _rewardCode, int _rewardType)
        {
            this.ID = ID;
            this._code = _code;
            this._index = _index;

            this._text = _text;
            this._unLockType = _unLockType;
            this._unLockValue = _unLockValue;
            this._rewardCount = _rewardCount;
            this._rewardCode = _rewardCode;
            this._rewardType = _rewardType;
        }

        ~AssetFlag()
        {
        }
    }

    /// <summary>
    /// Registers AssetFlag rows into the shared AssetHelper store. The class adds no lookup of its
    /// own.
    /// </summary>
    public class AssetFlag_Helper : AssetHelper<AssetFlag>
    {
        //기본 생성자
        public AssetFlag_Helper() { }

        public bool RegistData(
            int ID, int _code, int _index, int _text, int _unLockType,
            int _unLockValue, int _rewardCount, int _rewardCode, int _rewardType
            )
        {
            // Arguments are forwarded in the same order as the AssetFlag constructor. A swapped
            // pair such as _rewardCount and _rewardCode changes the row without any error, since
            // all are int.
            AssetFlag data = new AssetFlag(ID, _code, _index,_text,_unLockType, _unLockValue, _rewardCount, _rewardCode, _rewardType);
            // ID, code and index are passed alongside the object. The bool from Add is returned
            // unchanged, and RegistryDefaultData ignores it.
            return base.Add(ID, _code, _index, data);
        }
         
        //기본 데이터 적재
        public override void RegistryDefaultData()
        {
            // In every row ID equals code, and index and _text both equal the row position counted
            // from zero. The first thirty rows form five blocks of six, each cycling _unLockType 1
            // to 6 with reward type 2 and no reward code. The reward count grows per block (1, 3,
            // 5, 10, 15), and each kind's threshold rises too; kind 6, for example, goes 10, 50,
            // 150, 300, 700.
            RegistData(660000001, 660000001, 0, 0, 1, 1, 1, 0, 2);
            RegistData(660000002, 660000002, 1, 1, 2, 2, 1, 0, 2);
            RegistData(660000003, 660000003, 2, 2, 3, 10, 1, 0, 2);
            RegistData(660000004, 660000004, 3, 3, 4, 10, 1, 0, 2);
            RegistData(660000005, 660000005, 4, 4, 5, 3, 1, 0, 2);
            RegistData(660000006, 660000006, 5, 5, 6, 10, 1, 0, 2);

            RegistData(660000007, 660000007, 6, 6, 1, 15, 3, 0, 2);
            RegistData(660000008, 660000008, 7, 7, 2, 5, 3, 0, 2);
            RegistData(660000009, 660000009, 8, 8, 3, 30, 3, 0, 2);
            RegistData(660000010, 660000010, 9, 9, 4, 20, 3, 0, 2);
            RegistData(660000011, 660000011, 10, 10, 5, 5, 3, 0, 2);
            RegistData(660000012, 660000012, 11, 11, 6, 50, 3, 0, 2);

            RegistData(660000013, 660000013, 12, 12, 1, 30, 5, 0, 2);
            RegistData(660000014, 660000014, 13, 13, 2, 12, 5, 0, 2);
            RegistData(660000015, 660000015, 14, 14, 3, 70, 5, 0, 2);
            RegistData(660000016, 660000016, 15, 15, 4, 35, 5, 0, 2);
            RegistData(660000017, 660000017, 16, 16, 5, 7, 5, 0, 2);
            RegistData(660000018, 660000018, 17, 17, 6, 150, 5, 0, 2);

            RegistData(660000019, 660000019, 18, 18, 1, 50, 10, 0, 2);
            RegistData(660000020, 660000020, 19, 19, 2, 20, 10, 0, 2);
            RegistData(660000021, 660000021, 20, 20, 3, 150, 10, 0, 2);
            RegistData(660000022, 660000022, 21, 21, 4, 50, 10, 0, 2);
            RegistData(660000023, 660000023, 22, 22, 5, 9, 10, 0, 2);
            RegistData(660000024, 660000024, 23, 23, 6, 300, 10, 0, 2);

            RegistData(660000025, 660000025, 24, 24, 1, 70, 15, 0, 2);
            RegistData(660000026, 660000026, 25, 25, 2, 25, 15, 0, 2);
            RegistData(660000027, 660000027, 26, 26, 3, 250, 15, 0, 2);
            RegistData(660000028, 660000028, 27, 27, 4, 80, 15, 0, 2);
            RegistData(660000029, 660000029, 28, 28, 5, 11, 15, 0, 2);
            RegistData(660000030, 660000030, 29, 29, 6, 700, 15, 0, 2);

            // Reward type 99 rows carry a nonzero _rewardCode that matches a _code from
            // AssetGachaData_Helper's default table, such as 650001007. The rows for 660000035 and
            // 660000036 share 650001039.
            RegistData(660000031, 660000031, 30, 30, 1, 10, 1, 650001007, 99);
            RegistData(660000032, 660000032, 31, 31, 2, 7, 1, 650001012, 99);
            RegistData(660000033, 660000033, 32, 32, 3, 20, 1, 650001017, 99);
            RegistData(660000034, 660000034, 33, 33, 6, 30, 1, 650001022, 99);
            RegistData(660000035, 660000035, 34, 34, 5, 8, 1, 650001039, 99);
            RegistData(660000036, 660000036, 35, 35, 4, 60, 1, 650001039, 99);

            RegistData(660000037, 660000037, 36, 36, 1, 35, 1, 650001008, 99);
            RegistData(660000038, 660000038, 37, 37, 2, 16, 1, 650001013, 99);
            RegistData(660000039, 660000039, 38, 38, 3, 300, 1, 650001018, 99);
            RegistData(660000040, 660000040, 39, 39, 6, 400, 1, 650001023, 99);
            // From here, reward type 1 rows use large reward counts (100000 to 300000) with no
            // reward code. Four type 2 rows follow them.
            RegistData(660000041, 660000041, 40, 40, 5, 4, 100000, 0, 1);
            RegistData(660000042, 660000042, 41, 41, 1, 20, 150000, 0, 1);
            RegistData(660000043, 660000043, 42, 42, 4, 40, 200000, 0, 1);
            RegistData(660000044, 660000044, 43, 43, 2, 9, 200000, 0, 1);
            RegistData(660000045, 660000045, 44, 44, 6, 100, 200000, 0, 1);
            RegistData(660000046, 660000046, 45, 45, 3, 50, 250000, 0, 1);
            RegistData(660000047, 660000047, 46, 46, 6, 200, 300000, 0, 1);
            RegistData(660000048, 660000048, 47, 47, 3, 400, 20, 0, 2);
            RegistData(660000049, 660000049, 48, 48, 6, 1000, 20, 0, 2);
            RegistData(660000050, 660000050, 49, 49, 4, 100, 30, 0, 2);
            RegistData(660000051, 660000051, 50, 50, 2, 32, 50, 0, 2);

            // Type 20 rows all point at reward code 10003102 and differ only in condition and
            // count. The last two rows return to type 99 with gacha code 650001004.
            RegistData(660000052, 660000052, 51, 51, 5, 6, 10, 10003102, 20);
            RegistData(660000053, 660000053, 52, 52, 1, 25, 10, 10003102, 20);
            RegistData(660000054, 660000054, 53, 53, 2, 15, 15, 10003102, 20);
            RegistData(660000055, 660000055, 54, 54, 4, 70, 20, 10003102, 20);
            RegistData(660000056, 660000056, 55, 55, 3, 100, 20, 10003102, 20);
            RegistData(660000057, 660000057, 56, 56, 5, 10, 20, 10003102, 20);
            RegistData(660000058, 660000058, 57, 57, 4, 90, 25, 10003102, 20);
            RegistData(660000059, 660000059, 58, 58, 5, 12, 1, 650001004, 99);
            RegistData(660000060, 660000060, 59, 59, 1, 100, 1, 650001004, 99);

        }
    }
}
