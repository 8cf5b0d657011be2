/*
 * Holds one billing product record: a store product ID; normal, bonus and first-purchase prices;
 * reward values; and region, platform, event, icon and display text. It is plain data with public
 * fields and no behaviour. The parameterless constructor sets every string field to string.Empty
 * and every number to zero. The other constructor copies its twenty-one arguments into the fields
 * of the same names.
 */
namespace GameAsset
{
    public class AssetBillingItem
    {
        public int ID;                     /// 인덱스
        public int _code;
        public int _index;
        public int _innateNumber;
        public string _ProductID;
        public int _BuyCash;               /// 상점 일반 가격
        public int _BonusCash;             /// 상점 보너스 가격  
        public string _name;
        /// <summary>
        /// _cost is a float while the cash amounts above are ints, so only this field can hold a
        /// fractional amount.
        /// </summary>
        public float _cost;
        public int _itemIndex;
        public int _itemCount;
        public int _rewardType;
        public int _firstTimeCash;         /// 첫 구매상품 가격
        public int _type;           /// 구매아이템 형태
        public int _vipPoint;
        public int _diamond;
        public string _CountryCode;        /// 지역 코드
        public string _platform;
        public int _eventType;             /// 판매 이벤트 종류
        public string _icon;
        public string _subName;

        /// <summary>
        /// Strings start as string.Empty rather than null, so code can read or compare the text
        /// fields of a default-built item without a null check. The numeric assignments equal the
        /// values the fields would have anyway.
        /// </summary>
        public AssetBillingItem()
        {
            ID = 0;
            _code = 0;
            _index = 0;
            _innateNumber = 0;
            _ProductID = string.Empty;
            _BuyCash = 0;
            _BonusCash = 0;
            _name = string.Empty;
            _cost = 0f;
            _itemIndex = 0;
            _itemCount = 0;
            _rewardType = 0;
            _firstTimeCash = 0;
            _type = 0;
            _vipPoint = 0;
            _diamond = 0;
            _CountryCode = string.Empty;
            _platform = string.Empty;
            _eventType = 0;
            _icon = string.Empty;
            _subName = string.Empty;
        }

        /// <summary>
        /// Each parameter hides the field of the same name, which is why every assignment below
        /// goes through this. A bare ID = ID would write the parameter back to itself and leave the
        /// field at its default. Strings are stored as passed, so a null argument stays null,
        /// unlike with the parameterless constructor.
        /// </summary>
        public AssetBillingItem(int ID,
                               int _code,
                               int _index,
                               int _innateNumber,
                               string _ProductID,
                               int _BuyCash,
                               int _BonusCash,
                               string _name,
                               float _cost,
                               int _itemIndex,
                               int _itemCount,
                               int _rewardType,
                               int _firstTimeCash,
                               int _type,
                               int _vipPoint,
                               int _diamond,
                               string _CountryCode,
                               string _platform,
                               int _eventType,
                               string _icon,
                               string _subName)
        {
            this.ID = ID;
            this._code = _code;
            this._index = _index;
            this._innateNumber = _innateNumber;
            this._ProductID = _ProductID;
            this._BuyCash = _BuyCash;
            this._BonusCash = _BonusCash;
            this._name = _name;
            this._cost = _cost;
            this._itemIndex = _itemIndex;
            this._itemCount = _itemCount;
            this._rewardType = _rewardType;
            this._firstTimeCash = _firstTimeCash;
            this._type = _type;
            this._vipPoint = _vipPoint;
            this._diamond = _diamond;
            this._CountryCode = _CountryCode;
            this._platform = _platform;
            this._eventType = _eventType;
            this._icon = _icon;
            this._subName = _subName;
        }
        ~AssetBillingItem()
        {
        }
    }
}
