namespace PacketModel {
    /// <summary>
    /// One friend: profile, best knight and the gift flags.
    /// </summary>
    public class CFriendData {
        public int userID;
        public int friendType;
        public string nickName;
        public int iconIndex;
        public int guildLevel;
        public long loginDate;
        public int pvpPoint;
        public int knightJobType;
        public int knightLevel;
        public bool useFriend;
        public bool sendItem;
        public bool recvItem;
    }
}
