using UnityEngine;
using System.Collections.Generic;
using TalvoLio;

/// <summary>
/// The work tools of the house's knights; sits on the house's root (tagged "Player") beside
/// Cha_Control_House. A knight at work holds the tool its build names (the prefab
/// "WorkTool/&lt;toolName&gt;", in its hand) until it puts it away.
/// </summary>
public class KnightWorkControl : MonoBehaviour {
	const string TOOL_PATH = "WorkTool/";
	/// <summary> The tool of a level-grade-up: the potion the knight drinks. </summary>
	const string LEVELUP_TOOL = "potion";

	Dictionary<Transform, Transform> tools = new Dictionary<Transform, Transform>();
	KnightPlayer workingKnight;

	/// <summary> _knight takes tool _toolName in its hand; an empty name or a missing prefab gives none. </summary>
	public void PickWorkTool (Transform _knight, string _toolName) {
		PickWorkToolOff(_knight);
		if (string.IsNullOrEmpty(_toolName))
			return;
		GameObject res = Resources.Load(TOOL_PATH + _toolName) as GameObject;
		if (res == null)
			return;
		Transform tool = (Transform)Instantiate(res.transform);
		tool.parent = _knight;
		tool.localPosition = Vector3.zero;
		tool.localRotation = Quaternion.identity;
		tools[_knight] = tool;
	}

	public void PickWorkToolOff (Transform _knight) {
		Transform tool;
		if (tools.TryGetValue(_knight, out tool))
		{
			if (tool != null)
				Destroy(tool.gameObject);
			tools.Remove(_knight);
		}
	}

	/// <summary>
	/// _knight is sent to work at _build; with _working it is already there at work, so its work
	/// motion starts at once instead of on arrival (WorkImpact).
	/// </summary>
	public void StartWorkingKnight (KnightPlayer _knight, HiBuildData _build, bool _working) {
		workingKnight = _knight;
		if (_working)
			WorkImpact(_build);
	}

	/// <summary>
	/// The working knight reached _build: it plays the work motion of the build's spot (the
	/// Obj_Inhouse at the build's point under the house's action points).
	/// </summary>
	public void WorkImpact (HiBuildData _build) {
		Transform point = GetComponent<Cha_Control_House>().actionPoint.Find(_build.m_Assset._pointName);
		workingKnight.body.GetComponent<Animator>().CrossFade(point.GetComponent<Obj_Inhouse>().aniName, 0.1f);
	}

	/// <summary> The main knight drinks the level-grade-up potion. </summary>
	public void PickLevelUpTool () {
		PickWorkTool(KnightManager.Instance.selectPlayer.body, LEVELUP_TOOL);
	}
}
