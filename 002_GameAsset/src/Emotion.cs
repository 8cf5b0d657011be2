using System.Collections;
using UnityEngine;

/// <summary>
/// A knight's face: shows an emotion for a while and then goes back to the default one, turns the
/// eyes left or right, and moves the mouth while the knight speaks. Each face is a texture
/// "face/&lt;kind&gt;" on the face's renderer; the mouth uses "face/&lt;kind&gt;_talk".
/// </summary>
public class Emotion : MonoBehaviour
{
	const float LOOK_ANGLE = 20f;
	const float MOUTH_STEP = 0.1f;

	public eEmotionKind defaultKind = eEmotionKind.noface;
	public eEmotionKind currentKind { get; private set; }

	float emotionTime;		// time left on the current emotion; 0 or less keeps it
	float speechTime;		// time left of mouth movement
	float mouthTime;
	bool mouthOpen;
	Quaternion baseRotation;

	void Awake()
	{
		baseRotation = transform.localRotation;
		currentKind = defaultKind;
	}

	void Update()
	{
		if (emotionTime > 0)
		{
			emotionTime -= Time.deltaTime;
			if (emotionTime <= 0)
			{
				ShowFace(defaultKind);
			}
		}
		if (speechTime > 0)
		{
			speechTime -= Time.deltaTime;
			mouthTime -= Time.deltaTime;
			if (speechTime <= 0)
			{
				mouthOpen = false;
				ShowFace(currentKind);
			}
			else if (mouthTime <= 0)
			{
				mouthTime = MOUTH_STEP;
				mouthOpen = !mouthOpen;
				ShowFace(currentKind);
			}
		}
	}

	void ShowFace(eEmotionKind kind)
	{
		currentKind = kind;
		Renderer faceRenderer = GetComponent<Renderer>();
		if (faceRenderer == null)
			return;
		string texName = "face/" + kind.ToString() + (mouthOpen ? "_talk" : string.Empty);
		faceRenderer.material.mainTexture = Resources.Load(texName) as Texture;
	}

	public void SetDefaultEmotion(eEmotionKind kind)
	{
		defaultKind = kind;
		if (emotionTime <= 0)
		{
			ShowFace(kind);
		}
	}

	/// <summary> Shows kind for duration seconds; without a duration the face stays. </summary>
	public void EmotionOn(eEmotionKind kind, float duration = 0f)
	{
		emotionTime = duration;
		ShowFace(kind);
	}

	/// <summary> The cut-in's face: shown at once for duration seconds, as EmotionOn does. </summary>
	public void EmotionOnDirect(eEmotionKind kind, float duration)
	{
		EmotionOn(kind, duration);
	}

	public void ResetEmotion()
	{
		emotionTime = 0;
		ShowFace(defaultKind);
	}

	public IEnumerator LookLeft(float duration)
	{
		return Look(-LOOK_ANGLE, duration);
	}

	public IEnumerator LookRight(float duration)
	{
		return Look(LOOK_ANGLE, duration);
	}

	IEnumerator Look(float angle, float duration)
	{
		transform.localRotation = baseRotation * Quaternion.Euler(0, angle, 0);
		yield return new WaitForSeconds(duration);
		ResetLook();
	}

	public void ResetLook()
	{
		transform.localRotation = baseRotation;
	}

	/// <summary> Moves the mouth for duration seconds (a short line without one). </summary>
	public void SpeechOn(float duration = 1f)
	{
		speechTime = duration;
		mouthTime = 0;
	}
}
