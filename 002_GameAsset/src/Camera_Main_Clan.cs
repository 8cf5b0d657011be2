/*
 * Drives the clan-scene camera: public setters store pan (dx), height (dy) and depth (dz) offsets,
 * and LateUpdate eases the camera and its look point toward originPos/originLookPos plus those
 * offsets each frame. dx_og and dy_og hold the baseline that relative drags (SetPosX, SetPosY) are
 * measured from, so Direct and Focus calls reset that baseline. FixCam swaps in a follow target
 * that overrides dx and adds a z zoom until it is cleared, directly or after a delay. Outside
 * follow mode, the camera's x is bucketed into three areas, and a change tells the scene UI and
 * switches the ambient clip.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

using UnityEngine;
using DordeRex;

public class Camera_Main_Clan : MonoBehaviour
{
	public Transform uiCam;

	private Transform myTransform;
	private Transform target;

	private Vector3 originPos;
	private Vector3 originLookPos;
	private Vector3 lookPos;
	public float dx;
	private float dx_og;

	private float dy_og;
	private float dy;
	private float dz;
	
	private float zoomFactor;
	private bool fixCam;

	private Vector3 zoomPos = Vector3.zero;

	private Cha_Control_Clan script_cha;
	private UI_ClanScene script_ui;

	private bool extraCamMove;
	
	private bool nightTime;
	public	Light light;

	private	Vector3 plus_lookPos;
	private	Vector3 plus_camPos;

	private bool downCam;

	private float camspeed = 4f;

	/// <summary>
	/// Area boundaries on x: below -42 is area 0, from -42 up to 42 is area 1, and 42 or more is
	/// area 2.
	/// </summary>
	private int[] areaPos = new int[2] {-42, 42};

	private int areaIndex = 1;

	private AudioClip[] envSfx = new AudioClip[2];

	void Awake()
	{
		myTransform = transform;
		target = GameObject.FindWithTag("Player").transform;
		script_cha = target.GetComponent<Cha_Control_Clan>();
		script_ui = GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>();
		
		originPos = myTransform.position;
		originLookPos = originPos;
		originLookPos.z = 0;
		originLookPos.y += -2;


		// Starts offset by the inspector value of dx, and the look point starts at the camera
		// itself; LateUpdate then eases it toward originLookPos.
		myTransform.position = originPos + Vector3.right*dx;
		lookPos = myTransform.position;
	}

	void Start()
	{
		SetVolume(Crypto.GetPrefsFloat("volume_sfx", .5f));
		if(GameManager.Instance.IsNightTime())
		{
			nightTime = true;
			NightLight();
			// Only slot 1 is loaded here; SetAreaPos plays slot 1 in areas 0 and 2 and slot 0 in
			// area 1.
			envSfx[1] = Resources.Load("soundEf/outDoor_night") as AudioClip;
		}
		else
		{
			envSfx[1] = Resources.Load("soundEf/outDoor_daylight") as AudioClip;
		}
	}
	public void SetVolume(float _vol)
	{
		audio.volume = _vol ;
	}

	/// <summary>
	/// Runs until the target is deactivated or StopExtraCamPos is called, keeping it 50 units above
	/// the camera at x = 0 with the same rotation, one frame after each yield.
	/// </summary>
	public IEnumerator SetExtraCamPos(Transform _target)
	{
		extraCamMove = true;
		while(_target.gameObject.activeInHierarchy && extraCamMove)
		{
			yield return null;

			Vector3 myPos = myTransform.position;
			myPos.x = 0;
			myPos.y += 50;

			_target.position = myPos;
			_target.rotation = myTransform.rotation;
		}
	}

	public void StopExtraCamPos()
	{
		extraCamMove = false;
	}

	public void ResetCam()
	{
		dy = 0;
		dz = 0;

		camspeed = 4f;
	}

	public void SetPosX_Focus(float _factor)
	{
		dx = _factor;
		dx_og = dx;
		// Focus pulls the camera forward a little without changing dy.
		dz = -1.5f;
	}

	public void SetPosX_Direct(float _factor, bool _moveNow)
	{
		dx = _factor;
		dx_og = dx;

		// dx_og keeps the unclamped value, so later SetPosX drags are measured from it even when
		// it lies outside -49..50.
		dx = Mathf.Clamp(dx, -49, 50);

		if(_moveNow)
		{
			plus_lookPos.x = dx;
			plus_camPos.x = dx;
			plus_camPos.y = dy;
			plus_camPos.z = dz;
			// With _moveNow the camera snaps instead of easing; LateUpdate resumes easing from
			// this pose.
			myTransform.position = originPos + plus_camPos + zoomPos;
			lookPos = originLookPos + plus_lookPos + zoomPos;
			myTransform.LookAt(lookPos);
		}
	}

	public void SetPosY_Direct(float _factor)
	{
		dy = _factor;
		dy_og = dy;
		dy = Mathf.Clamp(dy, -3, 5);

		dz = dy * -0.4f;
		dz = Mathf.Clamp(dz, -5, 0);
	}

	/// <summary>
	/// A zero factor marks the start of a drag by capturing the current dy as the baseline.
	/// Example: dy_og = 2 and factor 4 gives 6, clamped to 5, so dz = -2; dy = -3 gives dz = 1.2,
	/// clamped to 0.
	/// </summary>
	public void SetPosY(float _factorY)
	{
		if(_factorY == 0)
		{
			dy_og = dy;
		}

		dy = dy_og + _factorY;
		dy = Mathf.Clamp(dy, -3, 5);

		dz = dy * -0.4f;
		dz = Mathf.Clamp(dz, -5, 0);
	}

	public void SetPosX(float _factorX)
	{
		// While following a target, LateUpdate owns dx, so drags are ignored.
		if(fixCam)
			return;

		// Subtracting makes the pan opposite to the drag; e.g. dx_og = 10, factor 15 gives -5.
		dx = dx_og - _factorX;
		dx = Mathf.Clamp(dx, -49, 50);
	}

	public void FixCam(Transform _target, float _height, float _zoomFactor, float _duration, bool _uioff)
	{
		target = _target;
		zoomFactor = _zoomFactor;

		if(target != null)
		{
			fixCam = true;
			if(_height != 0)
				plus_lookPos.y = _height;

			// Higher speed makes the Lerp in LateUpdate track the target more tightly than the
			// normal 4.
			camspeed = 20f;
		}
		else
		{
			fixCam = false;
			
			zoomPos = Vector3.zero;
			
			plus_lookPos = Vector3.zero;

			camspeed = 4f;
		}

		if(_duration > 0)
			StartCoroutine(FixCamOff(_duration, _uioff));
	}

	IEnumerator FixCamOff(float _delay, bool _uioff)
	{
		yield return new WaitForSeconds(_delay);
		FixCam(null, 0, 0, 0, false);
	}

	public void StopCam()
	{
		// Freezes panning at the current eased look point, dropping any remaining distance to the
		// old dx.
		dx = lookPos.x;
	}
	
	private void SetAreaPos(int _index)
	{
		if(_index != areaIndex)
		{
			script_ui.SetArea(_index);
			
			areaIndex = _index;

			if(nightTime)
			{
				NightLight();
			}

			// Area 1 uses clip slot 0 and areas 0 and 2 use slot 1.
			audio.clip = envSfx[(areaIndex + 1) % 2];
			audio.Play();
		}
	}

	public void NightLight()
	{
	}

	public void SetAreaIndex(int _index)
	{
		areaIndex = _index;
	}

	void LateUpdate()
	{
		if(fixCam)
		{
			dx = target.position.x;
			dx_og = dx;

			zoomPos = Vector3.forward * target.position.z * zoomFactor;
		}

		plus_lookPos.x = dx;
		plus_camPos.x = dx;
		plus_camPos.y = dy;
		plus_camPos.z = dz;

		// Time.deltaTime * camspeed is the fraction of the remaining gap closed this frame, so
		// movement slows as it nears the goal.
		myTransform.position = Vector3.Lerp(myTransform.position, originPos + plus_camPos + zoomPos, Time.deltaTime * camspeed);
		lookPos = Vector3.Lerp(lookPos, originLookPos + plus_lookPos + zoomPos, Time.deltaTime * camspeed);
		myTransform.LookAt(lookPos);

		// Area checks are skipped in follow mode, so area changes happen only under free camera
		// control.
		if(!fixCam)
			SetAreaPos(GetAreaIndex());
	}

	public void DownCam(bool _on)
	{
		// Repeated calls with the same state are ignored, so the 20-unit shift is never applied
		// twice.
		if(downCam == _on)
			return;
		
		downCam = _on;
		
		script_cha.SetStopControl(_on);
		
		if(downCam)
		{
			originPos.y -= 20;
			originLookPos.y -= 20;
		}
		else
		{
			originPos.y += 20;
			originLookPos.y += 20;
			
			// Snaps back up instead of easing, and ResetCam clears height, depth and speed.
			myTransform.position = originPos + Vector3.right * dx;
			lookPos.y = originLookPos.y;
			
			ResetCam();
		}
		
		SetEnvSound(!_on);
	}

	private void SetEnvSound(bool _on)
	{
		if(_on)
		{
			audio.Play();
		}
		else
		{
			audio.Stop();
		}
	}

	/// <summary>
	/// Uses the destination baseline dx_og, so it reports the area the camera is heading to, while
	/// GetAreaIndex uses the current eased position.
	/// </summary>
	public int GetTargetAreaIndex()
	{
		int index = 2;

		for(int i = 0; i < 2; i++)
		{
			if(dx_og < areaPos[i])
			{
				index = i;
				break;
			}
		}

		return index;
	}

	private int GetAreaIndex()
	{
		int index = 2;
		
		for(int i = 0; i < 2; i++)
		{
			if(myTransform.position.x < areaPos[i])
			{
				index = i;
				break;
			}
		}

		return index;
	}
}
