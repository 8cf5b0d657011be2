using UnityEngine;

/// <summary>
/// Slides its object (local position) between the place it started at and targetPos:
/// MoveOn(true) goes to targetPos, MoveOn(false) back to the origin.
/// </summary>
public class MoveTargetPos : MonoBehaviour {
	public Vector3 targetPos;
	public float speed = 8f;

	Transform myTransform;
	Vector3 originPos;
	bool moveOn;
	bool moving;

	void Awake () {
		myTransform = transform;
		originPos = myTransform.localPosition;
	}

	/// <summary> Sets where the object comes from and puts it there at once. </summary>
	public void SetOriginPos (Vector3 _pos) {
		originPos = _pos;
		myTransform.localPosition = _pos;
	}

	/// <summary> Sets one axis (0 x, 1 y, 2 z) of the target. </summary>
	public void SetTargetPosAxis (int _axis, float _value) {
		targetPos[_axis] = _value;
	}

	public void MoveOn (bool _on) {
		moveOn = _on;
		moving = true;
	}

	void Update () {
		if (!moving)
			return;
		Vector3 goal = moveOn ? targetPos : originPos;
		myTransform.localPosition = Vector3.Lerp(myTransform.localPosition, goal, Time.deltaTime * speed);
		if ((myTransform.localPosition - goal).sqrMagnitude < 0.01f)
		{
			myTransform.localPosition = goal;
			moving = false;
		}
	}
}
