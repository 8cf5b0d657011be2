using UnityEngine;

/// <summary>
/// Sits on every pooled enemy projectile (bullets, meteors, explosions, finish bullets) beside
/// the part that moves it. It knows its slot in BulletManager; whatever it touches is handed to
/// BulletManager.BulletHit, and when that says the shot is spent it hides. A hidden shot gives
/// its slot back (BulletFireOff) so the pool can hand it out again.
/// </summary>
public class Bullet_Stat : MonoBehaviour {
	/// <summary> A penetrating shot flies on through what it hits. </summary>
	public bool penetration;

	int bulletIndex = -1;
	BulletManager script_bullet;

	public void SetIndex (int _index, BulletManager _manager) {
		bulletIndex = _index;
		script_bullet = _manager;
	}

	void OnTriggerEnter (Collider other) {
		if (script_bullet == null)
			return;
		if (script_bullet.BulletHit(bulletIndex, other.transform))
			gameObject.SetActive(false);
	}

	void OnDisable () {
		if (script_bullet != null)
			script_bullet.BulletFireOff(bulletIndex);
	}
}
