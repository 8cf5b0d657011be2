namespace PacketModel {
    /// <summary>
    /// One knight of the user: level, action state, weapon and properties.
    /// </summary>
    public class CKnightData {
        public long knightID;
        public int Code;
        public string Name;
        public int ActionType;
        public short Level;
        public int ActionEnergy;
        public long ActionChargeTime;
        public int LevelGrade;
        public int WeaponLevel;
        public string PropertyList;
        public bool MissionReward;
        public bool EnterRaid;
        public long UpdateTime;
    }
}
