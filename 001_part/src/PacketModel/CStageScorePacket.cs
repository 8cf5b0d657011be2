using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The user's stage scores, sent with a save type.
    /// </summary>
    public class CStageScorePacket {
        public int _saveType;
        public List<CScoreData> stageList = new List<CScoreData>();
    }
}
