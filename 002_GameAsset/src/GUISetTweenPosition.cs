using UnityEngine;

/// <summary> Slides a UI in from an offset to its own position and back. </summary>
public class GUISetTweenPosition : GUISetTween
{
	public Vector3 hideOffset = new Vector3(0, 200f, 0);

	Vector3 shownPosition;

	void Awake()
	{
		shownPosition = transform.localPosition;
	}

	protected override void Apply(float t)
	{
		transform.localPosition = shownPosition + hideOffset * (1f - t);
	}
}
