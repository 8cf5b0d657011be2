namespace PacketModel {
    /// <summary>
    /// One saved game value: a code with a key and its value.
    /// </summary>
    public class CUserGameData {
        public int Code;
        public string Key;
        public string Value;
    }
}
