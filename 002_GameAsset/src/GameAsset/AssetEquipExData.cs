/*
 * Plain data record for one extended equipment entry, holding identity codes, classification,
 * prices, ability codes and resource links as public fields. The parameterless constructor zeroes
 * every number and sets _resName to string.Empty. The other constructor copies each argument into
 * the field of the same name, with no checks. Nothing else is held or computed, so any validation
 * belongs to whoever fills the record.
 */
using UnityEngine;

namespace GameAsset
{
    //장비 아이템 기본 에셋 클래스
    public class AssetEquipExData
    {
        public int ID;                                  //시스템 ID

        public int _code;                               //식별 코드
        public int _index;                              //관리 인덱스
        public int _subindex;                           //장비 파츠 인덱스           
        public int _uniqueID;                           //장비 종류 인덱스

        /// <summary>
        /// _type, _grade and _sexType are short while the other classification fields are int.
        /// Callers passing int variables into the constructor need an explicit cast for these
        /// three.
        /// </summary>
        public short _type;
        public short _grade;
        public int _setType;
        public short _sexType;
        public int _jobType;
        public int _jobLevel;

        public int _magicStone;                         //변환시 얻을수 있는 금액
        public int _sellGold;                           //판매시 얻을수 있는 골드
        public int _buyCash;                            //구매시 필요한 캐쉬(유료 아이템)

        public int _abilCode1;                          //능력 코드 1
        public int _abilCode2;                          //능력 코드 2
        public int _abilCode3;                          //능력 코드 3
        /// <summary>
        /// _abilCode5 is declared, assigned and taken as a constructor argument before _abilCode4.
        /// Positional calls must follow this order, or the two values swap silently.
        /// </summary>
        public int _abilCode5;
        public int _abilCode4;
        public int _abilExCode1;                        //확률로 결정할 능력 코드 1
        public int _abilExCode2;                        //확률로 결정할 능력 코드 2
        public string _resName;                         //리소스 이름

        public int _startItem;                          //연동 장비 코드
        public int _rarity;
        public int _eventType;                          //필드의 이벤트 타입


        //기본 생성자
        public AssetEquipExData()
        {
            this.ID = 0;
            this._code = 0;
            this._index = 0;
            this._subindex = 0;
            this._uniqueID = 0;

            this._type = 0;
            this._grade = 0;
            this._setType = 0;
            this._sexType = 0;
            this._jobType = 0;
            this._jobLevel = 0;

            this._magicStone = 0;
            this._sellGold = 0;
            this._buyCash = 0;

            this._abilCode1 = 0;
            this._abilCode2 = 0;
            this._abilCode3 = 0;
            this._abilCode5 = 0;
            this._abilCode4 = 0;
            this._abilExCode1 = 0;
            this._abilExCode2 = 0;

            // _resName starts as string.Empty rather than null, so code that concatenates or
            // compares it on a default instance does not meet a null.
            this._resName = string.Empty;
            this._startItem = 0;
            this._rarity = 0;
            this._eventType = 0;
        }

        //기본 생성자
        public AssetEquipExData(int ID, int _code, int _index, int _subindex, int _uniqueID,
            short _type, short _grade, int _setType, short _sexType, int _jobType, int _jobLevel,
            int _magicStone, int _sellGold, int _buyCash, int _abilCode1, int _abilCode2, int _abilCode3, int _abilCode5,
            int _abilCode4, int _abilExCode1, int _abilExCode2, string _resName, int _startItem, int _rarity, int _eventType
            )
        {
            // Every parameter shares its field's name, so the this. prefix is what routes each
            // value to the field. Without it, each parameter would be assigned to itself.
            this.ID = ID;
            this._code = _code;
            this._index = _index;
            this._subindex = _subindex;
            this._uniqueID = _uniqueID;

            this._type = _type;
            this._grade = _grade;
            this._setType = _setType;
            this._sexType = _sexType;
            this._jobType = _jobType;
            this._jobLevel = _jobLevel;

            this._magicStone = _magicStone;
            this._sellGold = _sellGold;
            this._buyCash = _buyCash;

            this._abilCode1 = _abilCode1;
            this._abilCode2 = _abilCode2;
            this._abilCode3 = _abilCode3;
            // The 18th argument fills _abilCode5 and the 19th fills _abilCode4.
            this._abilCode5 = _abilCode5;
            this._abilCode4 = _abilCode4;
            this._abilExCode1 = _abilExCode1;
            this._abilExCode2 = _abilExCode2;

            this._resName = _resName;
            this._startItem = _startItem;
            this._rarity = _rarity;
            this._eventType = _eventType;
        }

        ~AssetEquipExData()
        {
        }
    }
}
