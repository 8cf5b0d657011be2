using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The result of a played stage.
    /// </summary>
    public class CStageClearPacket {
        public int _stageSeed;
        public bool _isClear;
        public int _goldCount;
        public int _starGrade;
        public int _clearScore;
        public List<int> _paramList = new List<int>();
        public int _vipLevel;
    }
}
