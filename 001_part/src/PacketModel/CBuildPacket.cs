using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The user's buildings, sent with a save type.
    /// </summary>
    public class CBuildPacket {
        public int _saveType;
        public List<CBuildData> buildList = new List<CBuildData>();
    }
}
