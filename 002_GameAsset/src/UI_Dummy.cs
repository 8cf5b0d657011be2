/*
 * Loading screen that loads GameManager's nextSceneName asynchronously with activation held back,
 * mirrors the load progress in gauge_loading, and shows a noon or midnight icon.
 */
using UnityEngine;

using TalvoLio;


public class UI_Dummy : MonoBehaviour {

	public	UIProgressBar		gauge_loading;

	private	AsyncOperation		async;


	void Start () {


		string sceneName = GameManager.Instance.nextSceneName;

		async = Application.LoadLevelAsync(sceneName );

		async.allowSceneActivation = false;




		if(GameManager.Instance.IsNightTime())
			GameObject.Find("time").GetComponent< UISprite >().spriteName = "icon_midnight";
		else
			GameObject.Find("time").GetComponent< UISprite >().spriteName = "icon_noon";
	}

	private void ChangeScene () {
		if (async != null) {
			async.allowSceneActivation = true;

			Debug.Log("loadingObj_change scene done!");

			GameManager.Instance.LoadSceneFinish();
		}
	}

	void Update () {
		
		if (async != null) {

			gauge_loading.value = async.progress;

			// Unity's progress stops at 0.9 while activation is held, so reaching it means the
			// load is done and ChangeScene activates the scene.
			if (async.progress >= 0.9f) {
				ChangeScene();
			}

		}
	}
}
