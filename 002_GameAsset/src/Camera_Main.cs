using UnityEngine;
using System.Collections;

/// <summary>
/// Stage camera; sits on the main camera. It follows the knights' group sideways (SetPosX), zooms
/// in on a character or a spot for cut-ins (ZoomCam) and shakes on hits. Every frame it eases
/// toward the goal that the last call set.
/// </summary>
public class Camera_Main : MonoBehaviour
{
	private Transform myTransform;

	// The shot's camera place and look point, as offsets from the followed targets (or the world).
	private Vector3 camPos = new Vector3(0, 25f, -12);
	private Vector3 lookPos = new Vector3(0, 0, 11);
	private Transform lookTarget;
	private Transform posTarget;
	private bool follow;
	private float speed = 3f;
	/// <summary> Scales the easing of a shot: 1 moves at its speed, 0.01 all but holds the shot still. </summary>
	private float followRate = 1f;

	private Vector3 posX;
	private Vector3 curLook;
	private Vector3 shake;
	private float hitFactor;
	private bool finish;
	private Coroutine vibration;

	void Awake()
	{
		myTransform = transform;
		curLook = lookPos;
	}

	/// <summary>
	/// Starts a shot: the camera goes to _camPos and looks at _lookPos. With _follow both are taken
	/// relative to _posTarget and _lookTarget, which the camera keeps following; otherwise targets
	/// given only set where the shot starts.
	/// </summary>
	public void ZoomCam(bool _follow, Vector3 _camPos, Vector3 _lookPos, Transform _lookTarget, Transform _posTarget, float _speed, float _followRate)
	{
		follow = _follow;
		camPos = _camPos;
		lookPos = _lookPos;
		lookTarget = _lookTarget;
		posTarget = _posTarget;
		speed = _speed;
		followRate = _followRate;
		if (!follow)
		{
			if (_posTarget != null)
				camPos += _posTarget.position;
			if (_lookTarget != null)
				lookPos += _lookTarget.position;
			lookTarget = null;
			posTarget = null;
		}
	}

	/// <summary> Puts the camera at once at _pos, looking at _lookPos. </summary>
	public void SetCamDirect(Vector3 _pos, Vector3 _lookPos)
	{
		myTransform.position = _pos;
		curLook = _lookPos;
		myTransform.LookAt(curLook);
	}

	/// <summary> The group's sideways place, which the wide shot follows. </summary>
	public void SetPosX(Vector3 _pos)
	{
		posX = _pos;
	}

	public void Hitcam(float _factor)
	{
		hitFactor = _factor;
	}

	/// <summary> One jolt of the camera by _pos; during a held shot (rate below 1) only when _ignoreDramatic. </summary>
	public void VibrationCam(Vector3 _pos, bool _ignoreDramatic)
	{
		if (followRate < 1f && !_ignoreDramatic)
			return;
		shake = _pos;
	}

	public void VibrationCamContinue(float _delay, Vector3 _pos, bool _ignoreDramatic)
	{
		if (vibration != null)
			StopCoroutine(vibration);
		vibration = StartCoroutine(VibrationRepeat(_delay, _pos, _ignoreDramatic));
	}

	IEnumerator VibrationRepeat(float _delay, Vector3 _pos, bool _ignoreDramatic)
	{
		while (_delay > 0)
		{
			VibrationCam(_pos, _ignoreDramatic);
			yield return new WaitForSeconds(0.1f);
			_delay -= 0.1f;
		}
	}

	public void ResetVibration()
	{
		if (vibration != null)
			StopCoroutine(vibration);
		vibration = null;
		shake = Vector3.zero;
		hitFactor = 0;
	}

	/// <summary> The stage is over: the camera stops following the group and holds its last shot. </summary>
	public void StageFinish()
	{
		finish = true;
		ResetVibration();
	}

	void LateUpdate()
	{
		Vector3 goalPos = camPos;
		Vector3 goalLook = lookPos;
		if (follow)
		{
			if (posTarget != null)
				goalPos += posTarget.position;
			if (lookTarget != null)
				goalLook += lookTarget.position;
		}
		else if (!finish)
		{
			goalPos += posX;
			goalLook += posX;
		}

		float t = Mathf.Clamp01(Time.deltaTime * speed * followRate);
		myTransform.position = Vector3.Lerp(myTransform.position, goalPos, t) + shake * (1f + hitFactor);
		curLook = Vector3.Lerp(curLook, goalLook, t);
		myTransform.LookAt(curLook);

		// A jolt lasts one frame and the hit strength fades out.
		shake = Vector3.zero;
		hitFactor = Mathf.MoveTowards(hitFactor, 0, Time.deltaTime);
	}
}
