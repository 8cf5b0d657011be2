using UnityEngine;

/// <summary>
/// An item that an enemy drops on the stage's ground (Respawn.item). Told to home in (Homing, from
/// Respawn.AllItemAbsorb when a boss shows, or Cha_Control.TriggerOn when a knight's sensor meets it),
/// it flies to the target and, once there, is picked up: Cha_Control.GetItem counts its kind (0 to 3
/// coins, 10 to 13 stones) and it is gone.
/// </summary>
public class Item_Homing : MonoBehaviour {
	public int itemType;
	public float speed = 60f;

	Transform myTransform;
	Transform target;
	Cha_Control script_cha;

	void Awake () {
		myTransform = transform;
		script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
	}

	public void Homing (Transform _target) {
		target = _target;
	}

	void Update () {
		if (target == null)
			return;
		Vector3 way = target.position - myTransform.position;
		float step = speed * Time.deltaTime;
		if (way.magnitude > step) {
			myTransform.position += way.normalized * step;
			return;
		}
		// The item doesn't know which knight drew it in, so no knight's gold boost counts.
		script_cha.GetItem(itemType, target, -1);
		Destroy(gameObject);
	}
}
