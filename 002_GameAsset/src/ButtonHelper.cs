using UnityEngine;

/// <summary>
/// Number carried by a button (slot, tab, mode or code), read back in its click handler through
/// UIButton.current.
/// </summary>
public class ButtonHelper : MonoBehaviour
{
	public int index;
}
