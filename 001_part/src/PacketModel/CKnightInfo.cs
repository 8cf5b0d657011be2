namespace PacketModel {
    /// <summary>
    /// A knight as another guild shows it: code, levels and equipment codes.
    /// </summary>
    public class CKnightInfo {
        public int Code;
        public int knightLevel;
        public int weaponLevel;
        public int equipCode1;
        public int equipCode2;
        public int equipCode3;
        public int equipCode4;
    }
}
