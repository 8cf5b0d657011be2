/*
 * Drives the house-scene camera the same way as the clan camera: setters store pan, height and
 * depth offsets, and LateUpdate eases position and look point toward them, with FixCam swapping in
 * a follow target. Here the leftmost area (x below -44) is a battle area: SetPosX snaps dx to -80
 * or -40 at its edge, and entering or leaving it toggles battleReady and notifies the UI. The left
 * pan limit, limitX_right, comes from the knight count in ExpandArea. Area buttons and left/right
 * steps move dx in 80-unit jumps. Area changes also switch the ambient clip and, at night, the
 * light colour.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

using UnityEngine;
using DordeRex;

public class Camera_Main_House : MonoBehaviour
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

	private Cha_Control_House script_cha;
	private UI_House script_ui;

	private bool extraCamMove;

	private bool battleReady;
	
	private bool nightTime;
	public	Light light;

	private	Vector3 plus_lookPos;
	private	Vector3 plus_camPos;

	private bool downCam;

	private float camspeed = 4f;

	/// <summary>
	/// Area boundaries on x: below -44 is area 0 (battle area), from -44 up to 37 is area 1, and 37
	/// or more is area 2.
	/// </summary>
	private int[] areaPos = new int[2] {-44, 37};

	private int areaIndex = 1;

	/// <summary>
	/// Lower bound of every dx clamp, so it limits panning toward negative x despite its name.
	/// </summary>
	private int limitX_right = -80;

	AudioClip[] envSfx = new AudioClip[2];

	void Awake()
	{
		myTransform = transform;
		target = GameObject.FindWithTag("Player").transform;
		script_cha = target.GetComponent<Cha_Control_House>();
		script_ui = GameObject.FindWithTag("ui").GetComponent<UI_House>();

		// Called before originPos is read, so the first clamp already uses the right limit.
		ExpandArea();

		originPos = myTransform.position;
		originLookPos = originPos;
		originLookPos.z = 0;
		originLookPos.y += -2;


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
	public void ExpandArea()
	{
		// With fewer than 3 knights the pan stops at -40, outside the battle area, which begins
		// below -44; otherwise it reaches -80.
		if(KnightManager.Instance.GetCount() < 3)
			limitX_right = -40;
		else
			limitX_right = -80;
	}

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
		dz = -1.5f;
	}

	public void SetPosX_Direct(float _factor, bool _moveNow)
	{
		dx = _factor;
		dx_og = dx;

		// Clamped to limitX_right..108 without the battle-area snapping that SetPosX applies.
		dx = Mathf.Clamp(dx, limitX_right, 108);

		if(_moveNow)
		{
			plus_lookPos.x = dx;
			plus_camPos.x = dx;
			plus_camPos.y = dy;
			plus_camPos.z = dz;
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
		if(fixCam)
			return;

		dx = dx_og - _factorX;
		dx = Mathf.Clamp(dx, limitX_right, 108);
		// Snapping keeps the camera from resting between the areas: out of battle, passing -46
		// jumps to -80; in battle, moving above -78 jumps back to -40. Each snap also rebases
		// dx_og so the rest of the drag starts from there.
		if(!battleReady)
		{
			if(dx < -46)
			{
				dx = -80;
				dx_og = dx;
			}
		}
		else
		{
			if(dx > -78)
			{
				dx = -40;
				dx_og = dx;
			}
		}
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
		dx = lookPos.x;
	}

	public void AreaMoveDirect()
	{
		// The area comes from the ButtonHelper on the button that fired the current UI event, so
		// this is meant as a button callback.
		int index = UIButton.current.transform.GetComponent<ButtonHelper>().index;

		switch(index)
		{
		case 0:
			dx = -80;
			break;
		case 1:
			dx = 0;
			break;
		case 2:
			dx = 80;
			break;
		}

		// Only dx is set here; the character is moved to match, and the camera eases over in
		// LateUpdate.
		script_cha.MoveDirect(dx);
	}

	public void AreaMoveLeft()
	{
		// Steps one area width and clamps to limitX_right..108; e.g. dx 0 becomes 80, dx 80
		// becomes 108.
		SetPosX_Direct(dx + 80, false);
	}

	public void AreaMoveRight()
	{
		SetPosX_Direct(dx - 80, false);
	}
	
	private void SetAreaPos(int _index)
	{
		if(_index != areaIndex)
		{
			if(_index == 0)
			{
				// Entering area 0 also forces dx to the battle position -80.
				battleReady = true;
				dx = -80;
				dx_og = dx;
			}
			else
			{
				battleReady = false;
			}

			script_ui.SetArea(_index);

			// The product is zero only when the old or new area is 0, so the battle UI changes
			// only on entering or leaving the battle area (1 to 0 yes, 1 to 2 no).
			if(areaIndex * _index == 0)
				script_ui.BattleReady(battleReady, false);
			
			areaIndex = _index;

			if(nightTime)
			{
				NightLight();
			}

			audio.clip = envSfx[(areaIndex + 1) % 2];
			audio.Play();
		}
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

	
	public void NightLight()
	{
		// At night, area 1 is lit white and areas 0 and 2 gray; called after each area change.
		if(areaIndex == 1)
		{
			light.color = Color.white;
		}
		else if(areaIndex == 0)
		{
			light.color = Color.gray;
		}
		else if(areaIndex == 2)
		{
			light.color = Color.gray;
		}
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

		myTransform.position = Vector3.Lerp(myTransform.position, originPos + plus_camPos + zoomPos, Time.deltaTime * camspeed);
		lookPos = Vector3.Lerp(lookPos, originLookPos + plus_lookPos + zoomPos, Time.deltaTime * camspeed);
		myTransform.LookAt(lookPos);

		// Area changes, and with them battleReady, happen only while no follow target is set.
		if(!fixCam)
			SetAreaPos(GetAreaIndex());
	}

	public void DownCam(bool _on)
	{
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
			
			// Rising snaps the camera back to the restored origin, then ResetCam clears height,
			// depth and speed.
			myTransform.position = originPos + Vector3.right * dx;
			lookPos.y = originLookPos.y;
			
			ResetCam();
		}
		
		SetEnvSound(!_on);
	}

	/// <summary>
	/// Uses dx_og, the destination baseline, rather than the current eased position used by
	/// GetAreaIndex.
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
