/*
 * Five consecutive item codes that BALANCE.GetItemCodeToMagicStone returns for types 0 to 4.
 */
using UnityEngine;

public static class ITEMCODE_MAGICSTONE
{
	public const int EQUIP_1			= 10006101;
	public const int EQUIP_2			= 10006102;
    public const int EQUIP_3 = 10006103;
    public const int EQUIP_4 = 10006104;
    public const int EQUIP_5 = 10006105;
}
