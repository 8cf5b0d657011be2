/*
 * Holds one build record as public fields. The empty constructor sets numbers to 0 and strings to
 * string.Empty. The full constructor copies eleven arguments in declaration order.
 * AssetBuildData_Helper creates these records and also searches them by _knightAction.
 */
namespace GameAsset
{
    public class AssetBuildData
    {
      public int ID;
      public int _code;
      /// <summary>
      /// _index and _knightAction are short while ID and _code are int; in the default rows
      /// _knightAction is -1 wherever _buildType is 11 or higher.
      /// </summary>
      public short _index;
      public int _buildType;
      public short _knightAction;
      public int _upgradeCost;
      public string _objName;
      public string _pointName;
      public string _spriteName;
      public string _toolName;
      public int _requireEnergy;

      /*
       * use this method when you want to create void data
       */
      public AssetBuildData()
      {
        ID = 0;
        _code = 0;
        _index = 0;
        _buildType = 0;
        _knightAction = 0;
        _upgradeCost = 0;
        _objName = string.Empty;
        _pointName = string.Empty;
        _spriteName = string.Empty;
        _toolName = string.Empty;
        _requireEnergy = 0;
      } 
            
      /// <summary>
      /// The order is ID, _code, _index, then the remaining fields, and the helper's RegistData and
      /// every default row rely on it positionally.
      /// </summary>
      public AssetBuildData(
        int ID,
        int _code,
        short _index,
        int _buildType,
        short _knightAction,
        int _upgradeCost,
        string _objName,
        string _pointName,
        string _spriteName,
        string _toolName,
        int _requireEnergy
        )
      {
        this.ID = ID;
        this._code = _code;
        this._index = _index;
        this._buildType = _buildType;
        this._knightAction = _knightAction;
        this._upgradeCost = _upgradeCost;
        this._objName = _objName;
        this._pointName = _pointName;
        this._spriteName = _spriteName;
        this._toolName = _toolName;
        this._requireEnergy = _requireEnergy;
      }
      ~AssetBuildData()
      {
      }
    }
}
