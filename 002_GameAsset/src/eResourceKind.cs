/// <summary>
/// Kinds of what the gacha shop hands out, numbered as RewardManager's reward types: a drawn
/// equipment piece (12).
/// </summary>
public enum eResourceKind
{
	PART = 12,
}
