// Stand-in for the NGUI user-interface kit: the button, the toggle, the progress bar and slider, and the
// text input. A click reaches a control as the "OnClick" message (as the kit's camera sends it); each runs
// its EventDelegate lists with its static `current` set to itself while they run.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (!enabled) return;
		UIButton prev = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = prev;
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			UIToggle prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			UIProgressBar prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			UIInput prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	public bool isSelected { get; set; }

	// The user pressed return: runs onSubmit.
	public void Submit()
	{
		UIInput prev = current;
		current = this;
		EventDelegate.Execute(onSubmit);
		current = prev;
	}
}
