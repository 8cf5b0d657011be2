/// <summary>
/// How many knights a user may hold (MAX.KNIGHTS): MenuCharacterList shows the buy button only below
/// Current.
/// </summary>
public enum eLimitedPlayerCount
{
	Current = MAX.KNIGHTS,
}
