/// <summary>
/// Stage categories; daily takes the implicit value 1, following stage 0.
/// </summary>
public enum StageKind
{
	test = -1,
	stage = 0,
	daily,
	riding = 5,
	dungeon = 8,
}
