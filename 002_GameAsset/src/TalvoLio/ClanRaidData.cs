/*
 * Plain data holder for one clan raid entry, with no logic beyond its constructor defaults: MonLV
 * starts at 1, RegDate at DateTime.MinValue, and every other numeric field at zero, ClanID
 * included, since the constructor leaves it at the int default.
 */
using System;
using DordeRex;
using UnityEngine;
using GameAsset;

namespace TalvoLio
{
    public class ClanRaidData
    {
        public ClanRaidData()
        {
            MonCode = 0;    
            MonLV = 1;      
            MonHP = 0;	
			
			RegDate = DateTime.MinValue;
			RegUserID = 0;	
			ClearType = 0;

            MonUniqID = 0;
            LongParam1 = 0;
            LongParam2 = 0;
            LongParam3 = 0;
        }

        public int ClanID { get; set; }
        public int MonCode { get; set; }
        public int MonLV { get; set; }
        public int MonHP { get; set; }
        public DateTime RegDate { get; set; }
        public int RegUserID { get; set; }
        public int ClearType { get; set; }

        public long MonUniqID { get; set; }
        public long LongParam1 { get; set; }
        public long LongParam2 { get; set; }
        public long LongParam3 { get; set; }

    }

}
