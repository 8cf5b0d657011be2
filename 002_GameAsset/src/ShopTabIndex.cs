/// <summary>
/// The tabs of the shop screen, as UI_Shop.SelectTab_Init takes them: 0 event, 1 gold, 2 gems.
/// </summary>
public enum ShopTabIndex
{
	Event = 0,
	Gold = 1,
	Cash = 2,
}
