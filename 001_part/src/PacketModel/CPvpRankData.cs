/*
 * Holds one row of the ranking as plain public fields with no logic; CPvpRankPacket carries a list
 * of them beside the caller's own rank.
 */
namespace PacketModel {
    /// <summary>
    /// One row of the PvP ranking.
    /// </summary>
    public class CPvpRankData {
        public int RankIdx;
        public int UserId;
        public int PvpPoint;
        public int GuildLevel;
        public string Nickname;
        public int BestJobType;
        public int BestKnightLevel;
        public int GuildFlag;
        public int KnightCount;
        public int KnightTotalAttack;
    }
}
