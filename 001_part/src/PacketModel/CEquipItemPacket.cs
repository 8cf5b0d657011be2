using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The user's equipment items, sent with a save type.
    /// </summary>
    public class CEquipItemPacket {
        public int _saveType;
        public List<CEquipItemData> itemList = new List<CEquipItemData>();
    }
}
