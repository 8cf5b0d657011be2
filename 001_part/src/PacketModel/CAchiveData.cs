/*
 * Holds one entry as plain public fields with no methods, so an unset field keeps its default:
 * zero for the ints, null for the two strings and DateTime.MinValue for the two dates.
 */
using System;

namespace PacketModel {
    /// <summary>
    /// An achievement or event entry: its period, reward, conditions and the user's progress.
    /// </summary>
    public class CAchiveData {
        public int AchiveID;
        public int EventType;
        /// <summary>
        /// The period is two DateTime values, while the Apply times below are ints.
        /// </summary>
        public DateTime StartDate;
        public DateTime EndDate;
        public int RewardType;
        public int RewardCode;
        public int RewardCount;
        public string RewardMsg;
        public string EventName;
        public int ApplyTimeType;
        public int ApplyStartTime;
        public int ApplyEndTime;
        public int ApplyWeek;
        public int AchiveType;
        public int ClearType;
        public int ConditionValue1;
        public int ConditionValue2;
        public int AlramType;
        public int UserCompleteType;
        public int UserAchiveValue1;
        public int UserAchiveValue2;
    }
}
