using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The user's game items, sent with a save type.
    /// </summary>
    public class CGameItemPacket {
        public int _saveType;
        public List<CGameItemData> itemList = new List<CGameItemData>();
    }
}
