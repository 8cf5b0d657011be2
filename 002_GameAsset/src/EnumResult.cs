/// <summary>
/// How a stage ended; Cha_Control hands it to Respawn.FinishStage.
/// </summary>
public enum EnumResult
{
	Lose = 0,
	Win = 1,
}
