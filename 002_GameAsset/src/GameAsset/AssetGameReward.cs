/*
 * Plain data record for one game reward entry, holding identity, grade, probability and reward
 * fields plus ten numbered code slots. The parameterless constructor zeroes every field. The other
 * constructor copies each argument into the field of the same name, in order. No helper or
 * behavior is defined here.
 */
using UnityEngine;

namespace GameAsset
{
    //게임 보상 에셋
    public class AssetGameReward
    {
        public int ID;                          //시스템 ID

        public int _rewardCode;             //식별 코드

        /// <summary>
        /// _index and _rewardType are short while the rest are int, so int variables need a cast
        /// when passed to the constructor.
        /// </summary>
        public short _index;                //등록 인덱스
        public int _grade;                  //보상 지급 단계

        public int _probability; 

        public short _rewardType;           //보상 타입
        public int _rewardValue;            //보상 수치
        /// <summary>
        /// These are ten separate slots, not an array. The constructor fills _code1 to _code10 from
        /// its last ten arguments, in order.
        /// </summary>
        public int _code1;
        public int _code2;
        public int _code3;
        public int _code4;
        public int _code5;
        public int _code6;
        public int _code7;
        public int _code8;
        public int _code9;
        public int _code10;

        //기본 생성자
        public AssetGameReward()
        {
            this.ID = 0;

            this._rewardCode = 0;

            this._index = 0;
            this._grade = 0;

            this._probability = 0;

            this._rewardType = 0;
            this._rewardValue = 0;
            this._code1 = 0;
            this._code2 = 0;
            this._code3 = 0;
            this._code4 = 0;
            this._code5 = 0;
            this._code6 = 0;
            this._code7 = 0;
            this._code8 = 0;
            this._code9 = 0;
            this._code10 = 0;
        }

        //기본 생성자
        public AssetGameReward(int ID, int _rewardCode, short _index, int _grade, int _probability, short _rewardType, int _rewardValue,
            int _code1,
            int _code2,
            int _code3,
            int _code4,
            int _code5,
            int _code6,
            int _code7,
            int _code8,
            int _code9,
            int _code10)
        {
            this.ID = ID;
            this._rewardCode = _rewardCode;
            this._index = _index;
            this._grade = _grade;
            this._probability = _probability;
            this._rewardType = _rewardType;
            this._rewardValue = _rewardValue;
            this._code1 = _code1;
            this._code2 = _code2;
            this._code3 = _code3;
            this._code4 = _code4;
            this._code5 = _code5;
            this._code6 = _code6;
            this._code7 = _code7;
            this._code8 = _code8;
            this._code9 = _code9;
            this._code10 = _code10;
        }

        ~AssetGameReward()
        {
        }
    }
}
