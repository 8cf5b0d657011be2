using UnityEngine;

/// <summary>
/// The sensor around a knight on stage (its child collider): an enemy bullet that reaches it
/// lets the knight evade (Cha_Control.ChildColliderHit), and anything else that enters it is
/// told to home in on the knight (items drawn in by Cha_Control.TriggerOn).
/// </summary>
public class ColliderTrigger : MonoBehaviour {
	int chaIndex;
	Cha_Control script_cha;

	void Awake () {
		script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
	}

	public void SetIndex (int _chaIndex) {
		chaIndex = _chaIndex;
	}

	public void BulletHit (bulletStat _bullet) {
		script_cha.ChildColliderHit(chaIndex, _bullet);
	}

	void OnTriggerEnter (Collider other) {
		script_cha.TriggerOn(chaIndex, other.transform);
	}
}
