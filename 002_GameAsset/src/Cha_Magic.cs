using UnityEngine;

/// <summary>
/// Holds the ultimate skill of each knight on stage; sits on the object tagged "magic". A skill
/// is the prefab "Magic/magic_&lt;resName&gt;" carrying the skill's bullet stat: it is made when the
/// knight is set, shown at the knight's target while the skill is cast, and fired at the knight's
/// place on the impact.
/// </summary>
public class Cha_Magic : MonoBehaviour {
	const string MAGIC_PATH = "Magic/magic_";
	const int MAXCHA = 10;

	Transform[] magic = new Transform[MAXCHA];
	bulletStat[] command = new bulletStat[MAXCHA];

	public void SetUltimateSkill (int _chaIndex, string _resName, bulletStat _command) {
		RemoveUltimateSkill(_chaIndex);
		command[_chaIndex] = _command;
		GameObject res = Resources.Load(MAGIC_PATH + _resName) as GameObject;
		if (res == null)
			return;
		magic[_chaIndex] = (Transform)Instantiate(res.transform, Vector3.up * 60, Quaternion.identity);
		magic[_chaIndex].parent = transform;
		magic[_chaIndex].gameObject.SetActive(false);
	}

	/// <summary> The cast: the skill's mark is shown at _targetPos (the enemy side's facing is turned). </summary>
	public void UltimateSkillReady (int _chaIndex, Vector3 _targetPos, bool _isEnemy) {
		if (magic[_chaIndex] == null)
			return;
		magic[_chaIndex].position = _targetPos;
		magic[_chaIndex].rotation = _isEnemy ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;
	}

	/// <summary> The impact: the skill starts from _pos with its stat. </summary>
	public void UltimateSkillOn (int _chaIndex, Vector3 _pos, bool _isEnemy) {
		if (magic[_chaIndex] == null)
			return;
		Transform skill = magic[_chaIndex];
		skill.position = _pos;
		skill.rotation = _isEnemy ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;
		skill.gameObject.SetActive(true);
		skill.SendMessage("SetBullet", command[_chaIndex], SendMessageOptions.DontRequireReceiver);
		skill.SendMessage("MagicStart", SendMessageOptions.DontRequireReceiver);
	}

	public void RemoveUltimateSkill (int _chaIndex) {
		if (magic[_chaIndex] != null)
			Destroy(magic[_chaIndex].gameObject);
		magic[_chaIndex] = null;
		command[_chaIndex] = null;
	}
}
