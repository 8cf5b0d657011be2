/// <summary>
/// The stage's game mode (StageManager.m_gameMode), as Cha_Control and the option screen test it.
/// The numbers are the ones Cha_Control's mode switch uses (0 a normal stage, 2 and 3 the
/// tutorials, 7 the carriage, 10 PvP, 13 defence, 20 the clan raid).
/// </summary>
public enum eGameMode
{
	Normal = 0,
	Game_Normal = 0,
	Tutorial3Char = 2,
	Tutorial = 3,
	Carriage = 7,
	Pvp = 10,
	Defence = 13,
	ClanRaid = 20,
}
