/*
 * Holds one build-reward record as public fields. The empty constructor zeroes every field, and
 * the full constructor copies ten arguments in declaration order.
 */
namespace GameAsset
{
    public class AssetBuildReward
    {
      public int ID;
      /// <summary>
      /// Here _index is declared and passed before _code, the reverse of AssetBluepay and
      /// AssetBuildData, so positional calls copied from those classes would fill the wrong fields.
      /// </summary>
      public short _index;
      public int _code;
      public int _buildCode;
      public short _rewardLevel;
      public int _probability;
      public short _rewardType;
      public int _rewardItemCode;
      public int _rewardItemCount;
      public int _subType;

      /*
       * use this method when you want to create void data
       */
      public AssetBuildReward()
      {
        ID = 0;
        _index = 0;
        _code = 0;
        _buildCode = 0;
        _rewardLevel = 0;
        _probability = 0;
        _rewardType = 0;
        _rewardItemCode = 0;
        _rewardItemCount = 0;
        _subType = 0;
      } 
            
      /// <summary>
      /// Three parameters, _index, _rewardLevel and _rewardType, are short, so int arguments for
      /// them need a cast unless they are in-range constants.
      /// </summary>
      public AssetBuildReward(
        int ID,
        short _index,
        int _code,
        int _buildCode,
        short _rewardLevel,
        int _probability,
        short _rewardType,
        int _rewardItemCode,
        int _rewardItemCount,
        int _subType
        )
      {
        this.ID = ID;
        this._index = _index;
        this._code = _code;
        this._buildCode = _buildCode;
        this._rewardLevel = _rewardLevel;
        this._probability = _probability;
        this._rewardType = _rewardType;
        this._rewardItemCode = _rewardItemCode;
        this._rewardItemCount = _rewardItemCount;
        this._subType = _subType;
      }
      ~AssetBuildReward()
      {
      }
    }
}
