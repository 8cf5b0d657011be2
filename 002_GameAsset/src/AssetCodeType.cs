/// <summary>
/// Item codes of the dispatch boost items (etc items like the clan keys of
/// BALANCE.GetClanBoxItemCode): item 1 cuts the dispatch time to 60%, item 2 to 30%.
/// </summary>
public enum AssetCodeType : long
{
	DispatchItem1 = 10013001,
	DispatchItem2 = 10013002,
}
