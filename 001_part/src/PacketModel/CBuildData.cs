namespace PacketModel {
    /// <summary>
    /// One building of the house: code, level, points and charge time.
    /// </summary>
    public class CBuildData {
        public int Code;
        public int Level;
        public int Point;
        public long ChargeTime;
    }
}
