namespace PacketModel {
    /// <summary>
    /// One knight of an opponent: level, weapon and equipment codes with their upgrades.
    /// </summary>
    public class CEnemyData {
        public long knightID;
        public int Code;
        public string Name;
        public int knightLevel;
        public int weaponLevel;
        public int equipCode1;
        public int equipCode2;
        public int equipCode3;
        public int equipCode4;
        public int equipUpgrade1;
        public int equipUpgrade2;
        public int equipUpgrade3;
        public int equipUpgrade4;
        public int equipCode5;
        public int equipCode6;
        public int equipCode7;
    }
}
