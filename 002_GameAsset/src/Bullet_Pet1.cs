using UnityEngine;

/// <summary>
/// A pet's shot (PetMove_Stage fires it like a knight's): it flies straight on and hits the
/// first target of the other side through Cha_Control.BulletShootImpact.
/// </summary>
public class Bullet_Pet1 : Bullet_ally {
}
