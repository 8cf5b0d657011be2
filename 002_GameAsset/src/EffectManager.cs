using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effects of a stage; sits on the object tagged "ef". Each effect is a prefab "Effect/ef_&lt;n&gt;"
/// (n an EffectKind), made once and replayed at a new place each time; a bullet's hit splash is
/// the effect of its attribute, "Effect/splash_&lt;attribute&gt;".
/// </summary>
public class EffectManager : MonoBehaviour
{
	const string EFFECT_PATH = "Effect/";

	Dictionary<string, Transform> effects = new Dictionary<string, Transform>();

	public void EffectOn(int index, Vector3 pos)
	{
		Play("ef_" + index, pos);
	}

	public void SplashOn(bulletStat bullet, Vector3 pos)
	{
		Play("splash_" + bullet._attribute, pos);
	}

	void Play(string effectName, Vector3 pos)
	{
		Transform effect;
		if (!effects.TryGetValue(effectName, out effect))
		{
			GameObject prefab = Resources.Load(EFFECT_PATH + effectName) as GameObject;
			if (prefab == null)
				return;
			effect = (Instantiate(prefab) as GameObject).transform;
			effect.parent = transform;
			effects.Add(effectName, effect);
		}
		// Switched off and on so the effect plays again from its start.
		effect.gameObject.SetActive(false);
		effect.position = pos;
		effect.gameObject.SetActive(true);
	}
}
