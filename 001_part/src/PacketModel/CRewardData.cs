namespace PacketModel {
    /// <summary>
    /// One item of a reward: asset type, code, count, the item's serial and the result the server gives back.
    /// </summary>
    public class CRewardData {
        public int type;
        public long assetCode;
        public int count;
        public long itemId;
        public string resultStr;
    }
}
