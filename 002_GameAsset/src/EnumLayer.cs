/// <summary>
/// Layers of the stage's colliders, as Cha_Control.BulletShootImpact sorts a hit by them.
/// Enemy and hurdle hits land on a child collider of the object that takes the hit; the bodies
/// of the other team in PvP are moved to AllyTrigger (23) by Cha_Control.SetCharacter.
/// </summary>
public enum EnumLayer
{
	Enemy = 8,
	Boss = 9,
	HURDLE = 14,
	ALLY = 19,
	AllyTrigger = 23,
}
