using UnityEngine;
using System.Collections;

/// <summary>
/// The mount of the riding stage ("dino_ride"). The knight sits on its seat (the first child);
/// Cha_Control steers the pet sideways while it runs, and it stops when the stage ends.
/// </summary>
public class RidePet : MonoBehaviour {
	public float jumpHeight = 6f;
	public float jumpTime = 0.5f;

	Transform myTransform;
	Animation myAnimation;
	Coroutine jump;

	void Awake () {
		myTransform = transform;
		myAnimation = animation;
	}

	/// <summary> The seat the rider is put on. </summary>
	public Transform RideOn () {
		return myTransform.GetChild(0);
	}

	/// <summary> The opening jump with the rider on; the pet runs once it lands. </summary>
	public void Jump () {
		jump = StartCoroutine(JumpMove());
	}

	IEnumerator JumpMove () {
		myAnimation.Play("jump");
		Vector3 ground = myTransform.position;
		float time = 0;
		while (time < jumpTime)
		{
			yield return null;
			time += Time.deltaTime;
			float rate = Mathf.Clamp01(time / jumpTime);
			// One arc: up to jumpHeight halfway and back down to the ground.
			myTransform.position = ground + Vector3.up * jumpHeight * 4f * rate * (1f - rate);
		}
		myTransform.position = ground;
		myAnimation.Play("run");
	}

	public void MoveStop () {
		if (jump != null)
			StopCoroutine(jump);
		myAnimation.Play("idle");
	}
}
