using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// A reward request and its answer: the kind of request, its items and the parameter and result
    /// strings, whose meaning depends on reqType.
    /// </summary>
    public class CUserRewardPacket {
        /// <summary>
        /// Request kinds that callers name through this class.
        /// </summary>
        public enum ReqType {
            SHOP_GOLD = 38,
        }
        /// <summary>
        /// Clan treasure request kinds, kept as int constants so they go into reqType as written.
        /// </summary>
        public static class eCTRewardType {
            public const int ClanTreasureKey = 72;
            public const int ClanTreasureReward = 73;
        }

        public int reqType;
        public bool isSave;
        public bool showUI;
        public List<CRewardData> rewardList = new List<CRewardData>();
        public string paramStr;
        public string resultStr1;
        public string resultStr2;
        public string resultStr3;

        public CUserRewardPacket() {
        }

        public CUserRewardPacket(int _reqType, bool _isSave, bool _showUI) {
            reqType = _reqType;
            isSave = _isSave;
            showUI = _showUI;
        }

        /// <summary>
        /// Adds one item to the request. A negative count takes the item away.
        /// </summary>
        public void AddReward(int _type, long _assetCode, int _count, long _itemId = 0L, string _resultStr = "") {
            CRewardData rewardData = new CRewardData();
            rewardData.type = _type;
            rewardData.assetCode = _assetCode;
            rewardData.count = _count;
            rewardData.itemId = _itemId;
            rewardData.resultStr = _resultStr;
            rewardList.Add(rewardData);
        }
    }
}
