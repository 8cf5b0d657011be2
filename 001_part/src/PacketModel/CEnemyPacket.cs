using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// An opponent: the friend entry that describes the user and the knights that user fights with.
    /// </summary>
    public class CEnemyPacket {
        public CFriendData friendData;
        public List<CEnemyData> knightList = new List<CEnemyData>();
    }
}
