using UnityEngine;

/// <summary>
/// An obstacle on the stage's road. Its hit part is a child collider (layer HURDLE), so bullets
/// reach it through the parent; it breaks when its hp is used up or a knight runs into it.
/// </summary>
public class Hurdle_Move : MonoBehaviour {
	public int hp = 100;

	/// <summary> Takes the bullet's damage and returns it, as damage dealt. </summary>
	public int BulletHit (bulletStat _bullet) {
		if (hp <= 0)
			return 0;
		hp -= _bullet._damage;
		if (hp <= 0)
			DestroyObj(_bullet._chaIndex);
		return _bullet._damage;
	}

	/// <summary> Sent by Cha_Animator_Receiver when a knight (_chaIndex) runs into it. </summary>
	public void DestroyObj (int _chaIndex) {
		hp = 0;
		Destroy(gameObject);
	}
}
