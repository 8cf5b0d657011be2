/// <summary>
/// Result codes of a reply as the shop screen reads them.
/// </summary>
public enum eERROR
{
	SUCCESS = 0,
}
