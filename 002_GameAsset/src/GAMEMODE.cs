/*
 * Integer game mode identifiers held as int constants. All values are distinct but not contiguous:
 * the basic modes run from 0 to 8, PVP and its related modes use 10 to 14 and 19, RAID_CLAN is 20
 * and DISPATCH is 99.
 */
using UnityEngine;

public static class GAMEMODE
{
    public const int EXPLORE        = 0;    //스테이지 
	public const int CORP			= 1;
	public const int TUTORIAL		= 2;
	public const int TEST			= 3;

	public const int RESCUE			= 4;
	public const int COLLECT		= 5;
	public const int ESCORT			= 6;
	public const int TRANSPORT		= 7;
	public const int DUNGEON		= 8;	//퀘스트에서 사용하고 있던 것을 던젼으로 항목을 변경함 

	public const int RAID_CLAN = 20;

    public const int PVP = 10;
    public const int PVPCONTROL=19;

    public const int RIDING = 11;
    public const int WEEKLY = 12;
    public const int DEFENSE = 13;          //사투 모드
    public const int UNDEAD = 14;           //언데드 모드
    

    public const int DISPATCH = 99;


}
