/// <summary>
/// How a knight's normal shot leaves the weapon; Cha_Control.BulletShoot shapes each shot by it
/// (stageCharacter._bulletKind).
/// </summary>
public enum eBulletKind
{
	sword = 0,
	dagger,
	gun,
	machineGun,
	mine,
	magic,
}
