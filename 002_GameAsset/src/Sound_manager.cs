using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound effects and voices of a scene; sits on the object tagged "sound". Effect clips load by
/// name from Resources "soundEf/". Effects play at the "volume_sfx" setting, voices at
/// "volume_voice" (both saved through Crypto by the option screen).
/// </summary>
public class Sound_manager : MonoBehaviour
{
	const string SOUND_PATH = "soundEf/";

	AudioSource sfxSource;
	AudioSource voiceSource;
	Dictionary<int, AudioClip[]> chaVoices = new Dictionary<int, AudioClip[]>();
	float sfxVolume;
	float voiceVolume;

	void Awake()
	{
		sfxSource = gameObject.AddComponent<AudioSource>();
		voiceSource = gameObject.AddComponent<AudioSource>();
		sfxVolume = Crypto.GetPrefsFloat("volume_sfx", 0.5f);
		voiceVolume = Crypto.GetPrefsFloat("volume_voice", 0.5f);
		sfxSource.volume = sfxVolume;
		voiceSource.volume = voiceVolume;
	}

	public void SetVolume(float volume)
	{
		sfxVolume = volume;
		sfxSource.volume = volume;
	}

	public void SetVoiceVolume(float volume)
	{
		voiceVolume = volume;
		voiceSource.volume = volume;
	}

	/// <summary> Plays a clip once; a voice clip goes to the voice channel. A looped clip keeps
	/// playing on its channel until another looped clip replaces it. </summary>
	public void TempSound(AudioClip clip, bool loop = false, bool voice = false)
	{
		if (clip == null)
			return;
		AudioSource source = voice ? voiceSource : sfxSource;
		if (loop)
		{
			source.clip = clip;
			source.loop = true;
			source.Play();
		}
		else
		{
			source.PlayOneShot(clip, voice ? voiceVolume : sfxVolume);
		}
	}

	public void TempSoundLoad(string clipName, bool loop = false)
	{
		TempSound(Resources.Load(SOUND_PATH + clipName) as AudioClip, loop, false);
	}

	/// <summary> A clip at its own volume scale (work sounds fading with distance). </summary>
	public void TempSoundVolume(AudioClip clip, float volume)
	{
		if (clip == null)
			return;
		sfxSource.PlayOneShot(clip, sfxVolume * volume);
	}

	public IEnumerator TempSound_Delay(AudioClip clip, bool loop, bool voice, float delay)
	{
		yield return new WaitForSeconds(delay);
		TempSound(clip, loop, voice);
	}

	/// <summary> A character's speech: the voice plays for the given time, then stops. </summary>
	public IEnumerator SpeechOn(float length, AudioClip voice)
	{
		if (voice == null)
			yield break;
		voiceSource.clip = voice;
		voiceSource.loop = false;
		voiceSource.Play();
		yield return new WaitForSeconds(length);
		if (voiceSource.clip == voice)
		{
			voiceSource.Stop();
		}
	}

	/// <summary> Shouts of the character in a stage slot, played by Yell. </summary>
	public void SetVoice(int chaIndex, AudioClip[] voices)
	{
		chaVoices[chaIndex] = voices;
	}

	public void Yell(int chaIndex)
	{
		AudioClip[] voices;
		if (!chaVoices.TryGetValue(chaIndex, out voices) || voices == null || voices.Length == 0)
			return;
		TempSound(voices[Random.Range(0, voices.Length)], false, true);
	}

	public void WoodBreak(int type)
	{
		TempSoundLoad("wood_break_" + type);
	}

	public void OpenUI()		{ TempSoundLoad("ui_open"); }
	public void CloseUI()		{ TempSoundLoad("ui_close"); }
	public void Click()			{ TempSoundLoad("ui_click"); }
	public void DragOn()		{ TempSoundLoad("ui_dragOn"); }
	public void DragOff()		{ TempSoundLoad("ui_dragOff"); }
	public void Explode()		{ TempSoundLoad("explode"); }
	public void FootStep()		{ TempSoundLoad("footstep"); }
	public void SkillStart()	{ TempSoundLoad("skill_start"); }
	public void SkillImpact()	{ TempSoundLoad("skill_impact"); }
	public void BulletHit()		{ TempSoundLoad("bullet_hit"); }
	public void Dodge()			{ TempSoundLoad("dodge"); }
	public void EnemyDestroy()	{ TempSoundLoad("enemy_destroy"); }
	public void GetCoin()		{ TempSoundLoad("get_coin"); }
	public void GetItem()		{ TempSoundLoad("get_item"); }
}
