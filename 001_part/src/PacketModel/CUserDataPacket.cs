using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// Saved game values, sent with a save type.
    /// </summary>
    public class CUserDataPacket {
        public int _saveType;
        public List<CUserGameData> dataList = new List<CUserGameData>();
    }
}
