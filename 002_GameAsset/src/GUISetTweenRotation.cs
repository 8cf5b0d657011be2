using UnityEngine;

/// <summary> Flips a UI in around its y axis (edge-on when hidden) and back. </summary>
public class GUISetTweenRotation : GUISetTween
{
	Quaternion shownRotation;

	void Awake()
	{
		shownRotation = transform.localRotation;
	}

	protected override void Apply(float t)
	{
		transform.localRotation = shownRotation * Quaternion.Euler(0, 90f * (1f - t), 0);
	}
}
