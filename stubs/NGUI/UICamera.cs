// Stand-in for the NGUI user-interface kit's event camera: what it last hit (the place of the last touch).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
}
