using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The request that starts a stage: mode, stage, team and parameters.
    /// </summary>
    public class CStageStartPacket {
        public int _modeType;
        public int _stageId;
        public List<int> _knightCodeList = new List<int>();
        public List<int> _paramList = new List<int>();
        public int _weeklyLevel;
        public int _vipLevel;
        public int _directClear;
    }
}
