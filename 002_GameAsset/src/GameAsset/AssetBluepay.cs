/*
 * Holds one product record as plain public fields. The empty constructor sets every number to 0
 * and every string to string.Empty. The full constructor copies twenty arguments into the fields
 * in declaration order. AssetBluepay_Helper builds each record through the full constructor and
 * passes it, with its ID, code and index, to its base class's Add.
 */
namespace GameAsset
{
    public class AssetBluepay
    {
      /// <summary>
      /// ID, _code and _index are also passed to Add as separate keys; in every default row ID and
      /// _code hold the same number.
      /// </summary>
      public int ID;
      public int _code;
      public int _index;
      public int _innateNumber;
      public string _ProductID;
      public int _BuyCash;
      public int _BonusCash;
      public string _name;
      public float _cost;
      public int _itemIndex;
      public int _itemCount;
      public int _rewardType;
      public int _firstTimeCash;
      /// <summary>
      /// _type is 0 in most default rows and 5, 1 or 2 in a few blocks; this class gives those
      /// values no meaning.
      /// </summary>
      public int _type;
      public int _vipPoint;
      public string _CountryCode;
      public string _platform;
      public int _eventType;
      public string _icon;
      public string _subName;

      /*
       * use this method when you want to create void data
       */
      public AssetBluepay()
      {
        // Strings start as string.Empty rather than null, so a default record's text fields can be
        // read without null checks.
        ID = 0;
        _code = 0;
        _index = 0;
        _innateNumber = 0;
        _ProductID = string.Empty;
        _BuyCash = 0;
        _BonusCash = 0;
        _name = string.Empty;
        _cost = 0;
        _itemIndex = 0;
        _itemCount = 0;
        _rewardType = 0;
        _firstTimeCash = 0;
        _type = 0;
        _vipPoint = 0;
        _CountryCode = string.Empty;
        _platform = string.Empty;
        _eventType = 0;
        _icon = string.Empty;
        _subName = string.Empty;
      } 
            
      /// <summary>
      /// The arguments are positional and many share a type, so swapping two neighbouring ints or
      /// strings still compiles; RegistData must keep exactly this order.
      /// </summary>
      public AssetBluepay(
        int ID,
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
        string _CountryCode,
        string _platform,
        int _eventType,
        string _icon,
        string _subName
        )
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
        this._CountryCode = _CountryCode;
        this._platform = _platform;
        this._eventType = _eventType;
        this._icon = _icon;
        this._subName = _subName;
      }
      ~AssetBluepay()
      {
      }
    }
}
