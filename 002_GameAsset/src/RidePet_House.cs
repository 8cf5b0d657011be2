using UnityEngine;
using System.Collections;

/// <summary>
/// The house's mount (Cha_Control_House.dino). It waits at its place; called, it jumps to the
/// main knight, who then mounts its seat (the first child). While ridden it runs as fast as
/// the house tells it, and after the knight gets off it jumps back home.
/// </summary>
public class RidePet_House : MonoBehaviour {
	public float jumpHeight = 6f;
	public float jumpTime = 0.5f;

	Transform myTransform;
	Animation myAnimation;
	Vector3 homePos;

	void Awake () {
		myTransform = transform;
		myAnimation = animation;
		homePos = myTransform.position;
	}

	Transform Seat () {
		return myTransform.GetChild(0);
	}

	/// <summary> The run animation's speed follows the distance still to go (like the knights': distance / 10). </summary>
	public void RunControl (float _distance) {
		if (_distance <= 0)
		{
			myAnimation.Play("idle");
			return;
		}
		myAnimation["run"].speed = _distance / 10f;
		myAnimation.Play("run");
	}

	/// <summary> Stands at _pos at once (a knight saved as riding) and gives the seat. </summary>
	public Transform DirectRide (Vector3 _pos) {
		_pos.y = 0;
		myTransform.position = _pos;
		return Seat();
	}

	/// <summary> Jumps to _targetPos; with _rideOn the main knight mounts once it lands. </summary>
	public IEnumerator Jump (Vector3 _targetPos, bool _rideOn) {
		_targetPos.y = 0;
		yield return StartCoroutine(JumpMove(_targetPos));
		if (_rideOn)
			GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>().RideOn(true, Seat());
	}

	/// <summary> The knight got off: back home with one jump. </summary>
	public void ReturnJump () {
		StartCoroutine(JumpMove(homePos));
	}

	IEnumerator JumpMove (Vector3 _targetPos) {
		myAnimation.Play("jump");
		Vector3 startPos = myTransform.position;
		float time = 0;
		while (time < jumpTime)
		{
			yield return null;
			time += Time.deltaTime;
			float rate = Mathf.Clamp01(time / jumpTime);
			// One arc from start to target, jumpHeight high in the middle.
			myTransform.position = Vector3.Lerp(startPos, _targetPos, rate) + Vector3.up * jumpHeight * 4f * rate * (1f - rate);
		}
		myTransform.position = _targetPos;
		myAnimation.Play("idle");
	}
}
