using UnityEngine;

/// <summary>
/// An upgrade effect that flies the given sprites (the materials put in) from their places into
/// this object and hides each one as it arrives.
/// </summary>
public class Emitter_spr : MonoBehaviour {
	public float speed = 6f;

	Transform[] spr = new Transform[0];

	public void SetSpr (Transform[] _spr) {
		spr = _spr;
		for (int i=0; i<spr.Length; ++i)
			spr[i].gameObject.SetActive(true);
	}

	void Update () {
		for (int i=0; i<spr.Length; ++i)
		{
			if (!spr[i].gameObject.activeSelf)
				continue;
			spr[i].position = Vector3.MoveTowards(spr[i].position, transform.position, Time.deltaTime * speed);
			if (spr[i].position == transform.position)
				spr[i].gameObject.SetActive(false);
		}
	}
}
