/// <summary>
/// Equipment slot types as InvenEquip compares them with an equipment row's _type and with
/// InvenKnightEquip's selected slot type (the same numbers as TalvoLio.eSLOT_TYPE: 11 weapon,
/// 12 body, 13 hair, 15 pet).
/// </summary>
public enum eItemSlotType
{
	Weapon = 11,
	Costume = 12,
	Head = 13,
	Pet = 15,
}
