/// <summary>
/// How many knights a user may hold: MenuCharacterList shows the buy button only below Current.
/// </summary>
public enum eLimitedPlayerCount
{
	Current = 12,
}
