using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the GUISetTween* parts: TweenStart(true, stay) switches the object on and tweens it in,
/// and with a stay time above zero tweens it out again after that time; TweenStart(false, ...)
/// tweens it out and switches it off.
/// </summary>
public abstract class GUISetTween : MonoBehaviour
{
	public float duration = 0.2f;

	Coroutine running;

	/// <summary> Sets the look at t (0 = hidden, 1 = shown). </summary>
	protected abstract void Apply(float t);

	public void TweenStart(bool show, float stayTime)
	{
		if (!show && !gameObject.activeSelf)
			return;
		gameObject.SetActive(true);
		if (running != null)
		{
			StopCoroutine(running);
		}
		running = StartCoroutine(Run(show, stayTime));
	}

	IEnumerator Run(bool show, float stayTime)
	{
		if (show)
		{
			yield return Tween(0f, 1f);
			if (stayTime <= 0)
				yield break;
			yield return new WaitForSeconds(stayTime);
		}
		yield return Tween(1f, 0f);
		gameObject.SetActive(false);
	}

	IEnumerator Tween(float from, float to)
	{
		float time = 0f;
		Apply(from);
		while (time < duration)
		{
			yield return null;
			time += Time.deltaTime;
			Apply(Mathf.Lerp(from, to, Mathf.Clamp01(time / duration)));
		}
		Apply(to);
	}
}
