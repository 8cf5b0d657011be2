using UnityEngine;

/// <summary>
/// Sits on the "BGM" object beside its AudioSource: plays the background music at the volume
/// saved in the options ("volume_bgm") and changes or stops it for the stage.
/// </summary>
public class GetVolmue : MonoBehaviour {
	const string BGM_PATH = "sound/bgm_";

	void Awake () {
		audio.volume = Crypto.GetPrefsFloat("volume_bgm", 0.5f);
	}

	/// <summary>
	/// Plays the music "sound/bgm_&lt;_index&gt;" in a loop; a missing clip keeps the one playing.
	/// </summary>
	public void ChangeBgm (int _index) {
		AudioClip clip = Resources.Load(BGM_PATH + _index) as AudioClip;
		if (clip == null)
			return;
		audio.clip = clip;
		audio.loop = true;
		audio.Play();
	}

	public void StopBgm () {
		audio.Stop();
	}
}
