using UnityEngine;

/// <summary>
/// A knight's normal shot. Cha_Control.BulletShoot places it at the weapon, turns it toward the
/// target and switches it on; it flies straight on and the first target of the other side it
/// meets takes the hit through Cha_Control.BulletShootImpact. It hides on a hit (a penetrating
/// shot flies on) or after its life time.
/// </summary>
public class Bullet_ally : MonoBehaviour {
	public float speed = 60f;
	public float lifeTime = 1f;

	bulletStat myBulletStat = new bulletStat();
	Cha_Control script_cha;
	Transform myTransform;
	float duration;

	void Awake () {
		myTransform = transform;
		script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
	}

	public void SetBullet (bulletStat _bullet) {
		myBulletStat = _bullet;
		gameObject.SetActive(false);
	}

	void OnEnable () {
		duration = 0;
	}

	void Update () {
		duration += Time.deltaTime;
		if (duration > lifeTime)
		{
			gameObject.SetActive(false);
			return;
		}
		myTransform.position += myTransform.forward * speed * Time.deltaTime;
	}

	/// <summary>
	/// Enemy-side shots (PvP) hit the allies' bodies; the allies' shots hit enemies, bosses,
	/// hurdles and the other team's bodies.
	/// </summary>
	bool IsTarget (int _layer) {
		if (myBulletStat._isEnemyBullet)
			return _layer == (int)EnumLayer.ALLY;
		return _layer == (int)EnumLayer.Enemy || _layer == (int)EnumLayer.Boss || _layer == (int)EnumLayer.HURDLE || _layer == (int)EnumLayer.AllyTrigger;
	}

	void OnTriggerEnter (Collider other) {
		if (!IsTarget(other.gameObject.layer))
			return;
		script_cha.BulletShootImpact(other.transform, myTransform.position, myBulletStat);
		if (!myBulletStat._penetration)
			gameObject.SetActive(false);
	}
}
