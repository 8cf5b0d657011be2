// Stand-in for the NGUI user-interface kit: the panel (a group of widgets with one alpha and a clip region),
// the scroll view that moves a panel's content, the spring that moves a panel to a target, and the drag
// forwarder. Nothing is drawn; the panel holds what the code sets.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	// Centre x, centre y, width, height.
	public Vector4 baseClipRegion;

	// The clip region from its left-bottom corner and size.
	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
	}
}

public class UIScrollView : MonoBehaviour
{
	Vector3 mStart;

	void Awake()
	{
		mStart = transform.localPosition;
	}

	// Moves the content back to where it started.
	public void ResetPosition()
	{
		transform.localPosition = mStart;
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		pos = Vector3.Lerp(pos, target, Mathf.Clamp01(strength * Time.deltaTime));
		if ((pos - target).sqrMagnitude < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}

public class UIDragScrollView : MonoBehaviour
{
}
