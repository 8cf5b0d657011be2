/// <summary>
/// KnightDataType of the user search: which knight data comes back with the user; None asks for
/// the user's base profile only.
/// </summary>
public enum eFriendKnight
{
	None = 0,
}
