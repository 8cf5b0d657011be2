// Stand-in for the NGUI user-interface kit's follower (a name card or gauge kept over a character): each frame
// it puts this object at its target (or at `targetPos` when it has no target), raised by `extraPos`.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
	// Set by the code (not made blank in a placeholder, where it would be a child of the follower).
	[System.NonSerialized] public Transform target;
	public Vector3 targetPos;
	public Vector3 extraPos;

	void LateUpdate()
	{
		Vector3 pos = target != null ? target.position : targetPos;
		transform.position = pos + extraPos;
	}
}
