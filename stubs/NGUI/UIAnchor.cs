// Stand-in for the NGUI user-interface kit's anchor: it keeps this object at the centre of its container.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	// Set by the code (not made blank in a placeholder, where it would be a child of the anchor).
	[System.NonSerialized] public GameObject container;

	void Update()
	{
		if (container != null) transform.position = container.transform.position;
	}
}
