using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The knights of one week of the weekly stage.
    /// </summary>
    public class CWeeklyKnight {
        public int week;
        public List<int> knightCodeList = new List<int>();
    }
}
