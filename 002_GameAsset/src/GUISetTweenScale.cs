using UnityEngine;

/// <summary> Pops a UI in from scale 0 to its own scale and back. </summary>
public class GUISetTweenScale : GUISetTween
{
	Vector3 shownScale;

	void Awake()
	{
		shownScale = transform.localScale;
	}

	protected override void Apply(float t)
	{
		transform.localScale = shownScale * t;
	}
}
