// Stand-in for the NGUI user-interface kit: the tweens. A tween moves its value from `from` to `to` over
// `duration` seconds of the frame loop (linearly), forward or in reverse; at the end it stops, disables
// itself and runs onFinished. It plays while it is enabled, as the kit's tweens do.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	int mDirection = 1;

	// How far the tween is, 0 at `from` and 1 at `to`; setting it shows the value there.
	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); OnUpdate(mFactor); }
	}

	public void Play()
	{
		PlayForward();
	}

	public void PlayForward()
	{
		mDirection = 1;
		enabled = true;
	}

	public void PlayReverse()
	{
		mDirection = -1;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = mDirection < 0 ? 1f : 0f;
	}

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + step * mDirection);
		OnUpdate(mFactor);

		if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void OnUpdate(float factor);

	// The first widget on the object, without adding one.
	protected UIWidget FindWidget()
	{
		UIWidget[] widgets = GetComponents<UIWidget>();
		return widgets.Length > 0 ? widgets[0] : null;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float a = Mathf.Lerp(from, to, factor);
		UIWidget widget = FindWidget();
		if (widget != null)
		{
			widget.alpha = a;
			return;
		}
		UIPanel[] panels = GetComponents<UIPanel>();
		if (panels.Length > 0) panels[0].alpha = a;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = FindWidget();
		if (widget != null) widget.color = Color.Lerp(from, to, factor);
	}
}

public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = FindWidget();
		if (widget != null) widget.width = (int)Mathf.Round(Mathf.Lerp(from, to, factor));
	}
}
