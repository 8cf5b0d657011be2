/// <summary>
/// Names of the scenes the code moves to.
/// </summary>
public static class NamingList
{
	public const string HOUSE = "House";
}
