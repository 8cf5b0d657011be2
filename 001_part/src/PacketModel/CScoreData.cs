namespace PacketModel {
    /// <summary>
    /// The user's best result on one stage.
    /// </summary>
    public class CScoreData {
        public int StageId;
        public int BestScore;
        public int BestStarCount;
        public int ClearCount;
    }
}
