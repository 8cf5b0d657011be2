using UnityEngine;

/// <summary>
/// Shoot points of a big boss: attackPosTrans[0] fires its first bullet set, attackPosTrans[1]
/// the extra attack's set (Enemy_Control.Shoot).
/// </summary>
public class EnemyShootPos : MonoBehaviour {
	public Transform[] attackPosTrans = new Transform[2];
}
