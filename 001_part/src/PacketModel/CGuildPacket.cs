/*
 * Carries the account state as public fields plus two lists created empty, so heartDataList and
 * paramDataList can be iterated without a null check unless something assigns null to them.
 */
using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The user's guild (account) state: level, money, tickets, event and raid state, with hearts and extra parameters.
    /// </summary>
    public class CGuildPacket {
        public int _saveType;
        public int _level;
        public int _exp;
        public int _gold;
        public int _cash;
        public int _coin;
        public int _dungeonTicket;
        /// <summary>
        /// This time value, _optionData, _exploreTime and _guildFlag are 64-bit longs, while the
        /// other scalars are ints.
        /// </summary>
        public long _houseEventTime;
        public int _houseEventObj;
        public int _dailyStageHeart;
        public long _optionData;
        public int _pvpStageInfo;
        public int _raidBossHP;
        public int _raidBossIndex;
        public int _raidBossLevel;
        public int _rideLevel;
        public int _rideExp;
        public long _exploreTime;
        public int _exploreType;
        public int _questClearCount;
        public int _iconIndex;
        public long _guildFlag;
        public int _redCube;
        /// <summary>
        /// Each CHeartData holds a count with its next charge time.
        /// </summary>
        public List<CHeartData> heartDataList = new List<CHeartData>();
        public List<int> paramDataList = new List<int>();
    }
}
