/// <summary>
/// Tutorial steps (AssetTutorial._index, GameManager.GetTutorialIndex) that the knight info and
/// equipment screens lead through. In the equip step the pet is put on (dress completes it).
/// </summary>
public enum eTutorial
{
	knightLevelup = 4,
	equip = 6,
	dress = equip,
	weaponUpgrade = 9,
	forge = 12,
	drink = 18,
}
