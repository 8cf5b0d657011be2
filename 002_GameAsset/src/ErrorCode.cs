/// <summary>
/// Result codes of a reply as the recommender screen reads them.
/// </summary>
public enum ErrorCode
{
	Success = 0,
}
