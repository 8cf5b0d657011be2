namespace PacketModel {
    /// <summary>
    /// One equipment item: its serial, code, slot, wearer and upgrade.
    /// </summary>
    public class CEquipItemData {
        public long EquipID;
        public int Code;
        public int SlotType;
        public int KnightCode;
        public int Upgrade;
        public int Param1;
    }
}
