// Stand-in for the NGUI user-interface kit: its object helpers.
using UnityEngine;

public static class NGUITools
{
	// A new child of the parent: a copy of the prefab (or an empty object without one), placed at the parent's
	// origin with no rotation and unit scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
