/// <summary>
/// Fixed game values.
/// </summary>
public static class ConstantValue
{
	// Knights fighting in a stage at once; more in the team wait for a tag-in.
	public const int MAX_TEAM = 3;
}
