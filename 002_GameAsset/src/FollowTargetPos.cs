using UnityEngine;

/// <summary>
/// Copies the target's world position every frame; does nothing while target is null.
/// </summary>
public class FollowTargetPos : MonoBehaviour {
	
	Transform myTransform;
	public Transform target;
	
	
	void Awake() {
		myTransform = transform;
	}
	
	
	

	// Update is called once per frame
	void Update () {
		if ( target != null ) {
			myTransform.position = target.position;
		}
	}
}
