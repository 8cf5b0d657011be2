using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The user's knights, sent with a save type.
    /// </summary>
    public class CKnightPacket {
        public int _saveType;
        public List<CKnightData> knightList = new List<CKnightData>();
    }
}
