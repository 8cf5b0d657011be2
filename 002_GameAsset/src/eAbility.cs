/// <summary>
/// Ability lines of the item detail popup. NONE is their count: an equipment piece's five
/// abilities (AssetEquipData._abilCode1.._abilCode5) and its costume ability (_abilExCode1).
/// </summary>
public enum eAbility
{
	NONE = 6,
}
