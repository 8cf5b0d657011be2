/*
 * Plays the startup logo. It paints the camera background black and shows the global logo, then
 * after 1.5 seconds fades the logo's child materials out and loads the LogIn scene. The Indonesia
 * sequence, which swaps logo children after 1.2 seconds, is not started by Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_CI : MonoBehaviour
{
	public GameObject ci_global;
	public GameObject ci_chn;
	public GameObject ci_indonesia;

	void	Start()
	{
		float extraDelayTime = 0f;
		GameObject effectTr = null;

		effectTr = ci_global;

		Camera.main.backgroundColor = Color.black;
		effectTr.SetActive(true);
		StartCoroutine(NextScene(extraDelayTime, effectTr.transform));
	}


	IEnumerator NextScene_Indonesia()
	{
		ci_indonesia.transform.GetChild(0).gameObject.SetActive(true);
		ci_indonesia.transform.GetChild(1).gameObject.SetActive(false);
		ci_indonesia.transform.GetChild(2).gameObject.SetActive(false);

		yield return new WaitForSeconds(1.2f);

		ci_indonesia.transform.GetChild(0).gameObject.SetActive(false);
		ci_indonesia.transform.GetChild(1).gameObject.SetActive(true);
		ci_indonesia.transform.GetChild(2).gameObject.SetActive(true);
	}

	IEnumerator NextScene(float _addDelay, Transform _parent)
	{
		yield return new WaitForSeconds(1.5f + _addDelay);

		// A null parent skips the fade and loads the scene straight away.
		if (_parent != null)
		{
			float a = 1;
			// Alpha drops by 5 per second, so the fade lasts about 0.2 seconds.
			while (a > 0)
			{
				a -= Time.deltaTime * 5;
				for (int i = 0; i < _parent.childCount; i++)
				{
					_parent.GetChild(i).renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, a));
				}
				yield return null;
			}
		}
		Application.LoadLevel("LogIn");
	}

}
