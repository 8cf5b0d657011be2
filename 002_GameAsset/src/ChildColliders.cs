using UnityEngine;

/// <summary>
/// Sits on a boss made of several hit parts: each collider in colliders is one part, and the
/// renderer at the same index is the mesh that flashes when that part is hit.
/// </summary>
public class ChildColliders : MonoBehaviour {
	public Collider[] colliders;
	public Renderer[] renderers;

	public Collider[] GetColliders () {
		return colliders;
	}

	/// <summary>
	/// The material of the part whose collider sits on _colliderTrans; the first part's when no
	/// collider matches.
	/// </summary>
	public Material GetColliderIndex (Transform _colliderTrans) {
		for (int i=0; i<colliders.Length; ++i) {
			if (colliders[i].transform == _colliderTrans && i < renderers.Length)
				return renderers[i].material;
		}
		return renderers.Length > 0 ? renderers[0].material : null;
	}

	public void DisableCollider () {
		for (int i=0; i<colliders.Length; ++i)
			colliders[i].enabled = false;
	}
}
