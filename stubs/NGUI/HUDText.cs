// Stand-in for the NGUI user-interface kit's floating text (the damage numbers): each Add shows a label under
// this object at the given place, which stays for its time, fades out over a second and is then removed.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	const float fadeTime = 1f;

	class Entry
	{
		public UILabel label;
		public float time;
		public float stay;
	}

	List<Entry> mList = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration, Vector3 pos)
	{
		GameObject go = NGUITools.AddChild(gameObject, null);
		go.transform.position = pos;
		UILabel label = go.AddComponent<UILabel>();
		label.text = obj != null ? obj.ToString() : "";
		label.color = c;
		mList.Add(new Entry { label = label, time = Time.time, stay = stayDuration });
	}

	void Update()
	{
		for (int i = mList.Count - 1; i >= 0; --i)
		{
			Entry e = mList[i];
			float fade = (Time.time - e.time - e.stay) / fadeTime;
			if (fade >= 1f)
			{
				mList.RemoveAt(i);
				if (e.label != null) Object.Destroy(e.label.gameObject);
			}
			else if (fade > 0f && e.label != null)
			{
				e.label.alpha = 1f - fade;
			}
		}
	}
}
