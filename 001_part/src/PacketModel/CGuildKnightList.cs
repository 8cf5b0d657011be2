using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// Another user's guild with its knights.
    /// </summary>
    public class CGuildKnightList {
        public int userId;
        public int guildLevel;
        public string guildName;
        public List<CKnightInfo> knightList = new List<CKnightInfo>();
    }
}
