using UnityEngine;

/// <summary>
/// ButtonHelper for numbers too large for an int (item serials and codes).
/// </summary>
public class ButtonHelper_Long : MonoBehaviour
{
	public long index;
}
