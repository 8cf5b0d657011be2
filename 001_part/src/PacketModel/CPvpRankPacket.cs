using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The PvP ranking with the user's own rank.
    /// </summary>
    public class CPvpRankPacket {
        public int myRank;
        public List<CPvpRankData> rankList = new List<CPvpRankData>();
    }
}
