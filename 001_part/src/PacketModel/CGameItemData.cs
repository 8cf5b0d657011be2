namespace PacketModel {
    /// <summary>
    /// One stack of a game item: code and count.
    /// </summary>
    public class CGameItemData {
        public int Code;
        public int Count;
    }
}
