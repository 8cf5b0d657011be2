namespace PacketModel {
    /// <summary>
    /// One mail: sender type, body, attached reward and keep time.
    /// </summary>
    public class CMailData {
        public long uID;
        public int sendType;
        public int mailType;
        public string strBody;
        public long receiveTime;
        public int rewardType;
        public int itemCode;
        public int itemCount;
        public long keepTime;
    }
}
