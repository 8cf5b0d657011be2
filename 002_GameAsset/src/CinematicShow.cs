using UnityEngine;
using System.Collections;

/// <summary>
/// The cinema cover (the black bars above and below) of the house and clan scenes, shown while a
/// story or a cut scene plays.
/// </summary>
public class CinematicShow : MonoBehaviour {
	public Transform cover;
	/// <summary> Story scenes the house has; the last one seen is kept in PlayerPrefs "story". </summary>
	public int storyCount;

	bool cinemaOn;

	public void SetCoverOn (bool _on) {
		cinemaOn = _on;
		cover.gameObject.SetActive(_on);
	}

	public bool IsCinemaOn () {
		return cinemaOn;
	}

	/// <summary>
	/// Shows the cover after _delay seconds and takes it off again when _owner (the screen that
	/// asked for it) is switched off.
	/// </summary>
	public void SetCoverOn_Delay (float _delay, GameObject _owner) {
		StartCoroutine(CoverOnDelay(_delay, _owner));
	}

	IEnumerator CoverOnDelay (float _delay, GameObject _owner) {
		yield return new WaitForSeconds(_delay);
		SetCoverOn(true);
		OnDisableCallback callback = _owner.GetComponent<OnDisableCallback>();
		if (callback == null)
			callback = _owner.AddComponent<OnDisableCallback>();
		callback.SetCallback(() => SetCoverOn(false));
	}

	/// <summary> True, with the cover on, when a story scene has not been seen yet. </summary>
	public bool CheckStory () {
		bool storyOn = PlayerPrefs.GetInt("story", 0) < storyCount;
		SetCoverOn(storyOn);
		return storyOn;
	}
}
