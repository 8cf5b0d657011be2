using UnityEngine;

/// <summary>
/// The bullet stat of a skill or explosion effect: every collider that enters the effect's
/// trigger while it is on takes the hit through Cha_Control.BulletShootImpact.
/// </summary>
public class Skill_stat : MonoBehaviour {
	bulletStat myBulletStat = new bulletStat();
	Cha_Control script_cha;

	void Awake () {
		script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
	}

	public void SetBullet (bulletStat _bullet) {
		myBulletStat = _bullet;
	}

	void OnTriggerEnter (Collider other) {
		script_cha.BulletShootImpact(other.transform, other.transform.position, myBulletStat);
	}
}
