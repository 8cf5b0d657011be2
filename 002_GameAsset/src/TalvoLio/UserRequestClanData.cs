/*
 * Plain data holder for a clan request entry. The constructor zeroes ClanID and FlagIndex, empties
 * ClanName and stamps RegDate with the local DateTime.Now.
 */
using System;
using DordeRex;
using UnityEngine;
using GameAsset;

namespace TalvoLio
{
    public class UserRequestClanData
    {
        public UserRequestClanData()
        {
            ClanID = 0;
            ClanName = string.Empty;
            RegDate = DateTime.Now;
            FlagIndex = 0;
        }

        public int ClanID { get; set; }
        public string ClanName { get; set; }
        public DateTime RegDate { get; set; }
        public int FlagIndex { get; set; }
	}
}
