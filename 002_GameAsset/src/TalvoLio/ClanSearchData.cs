/*
 * Plain data holder for one clan search result. The constructor starts Level at 1 and SlotCount at
 * 30, zeroes every other number, and sets ClanName and MasterName to string.Empty, so neither is
 * null after construction unless a setter assigns null.
 */
using DordeRex;
using UnityEngine;
using GameAsset;

namespace TalvoLio
{
    public class ClanSearchData
    {
        public ClanSearchData()
        {
            ClanID = 0;
            ClanName = string.Empty;
            Level = 1;
            Exp = 0;
            Point = 0;
            UserCount = 0;
            SlotCount = 30;
            MasterName = string.Empty;
            RequestFlag = 0;
            FlagIndex = 0;
            PvpPoint = 0;
        }

        public int ClanID { get; set; }
        public string ClanName { get; set; }
        public int Level { get; set; }
        public int Exp { get; set; }
        public int Point { get; set; }
        public int UserCount { get; set; }
        public int SlotCount { get; set; }
        public string MasterName { get; set; }
        public int RequestFlag { get; set; }
        public int FlagIndex { get; set; }
        public int PvpPoint { get; set; }
    }
}
