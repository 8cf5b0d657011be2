/// <summary>
/// The clan chest keys in chest order (UI_ClanTreasure: chest i counts its keys with
/// GetClanBoxItemCode(i + 1) and reads its key timer by key value i).
/// </summary>
public static partial class BALANCE
{
	public enum ECLANKEYITEM
	{
		CLANKEY_BRONZE = 0,
		CLANKEY_SILVER = 1,
		CLANKEY_GOLD = 2,
	}
}
