namespace PacketModel {
    /// <summary>
    /// Heart (stamina) count and the time of its next charge.
    /// </summary>
    public class CHeartData {
        public int Count;
        public long ChargeTime;
    }
}
