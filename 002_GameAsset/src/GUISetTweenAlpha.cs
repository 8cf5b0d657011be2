using UnityEngine;

/// <summary>
/// A flash (white-out): each time it is switched on the widget starts fully visible and fades at
/// speedRatio per second; when it is gone its parent effect object is switched off again.
/// </summary>
public class GUISetTweenAlpha : MonoBehaviour
{
	public float speedRatio = 1f;

	float alpha;

	void OnEnable()
	{
		alpha = 1f;
		Apply();
	}

	void Update()
	{
		alpha -= Time.deltaTime * speedRatio;
		if (alpha <= 0f)
		{
			alpha = 0f;
			Apply();
			GameObject target = transform.parent != null ? transform.parent.gameObject : gameObject;
			target.SetActive(false);
			return;
		}
		Apply();
	}

	void Apply()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = alpha;
		}
	}
}
