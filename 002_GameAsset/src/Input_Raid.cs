/*
 * Drives the main character during a raid and periodically retargets onto the raid boss. Each
 * Update runs ActionControl and then the retarget countdown. Presses on UI colliders, presses that
 * close a UI and presses made while time is stopped are ignored. An accepted press records the
 * screen start point and the character's position. Dragging moves the X through
 * SetMainAllyPosX_Round, which receives a rotation value and an edge flag. Releasing resets that
 * rotation to 0, and a release under 0.1 s also triggers the next ultimate skill.
 */
using UnityEngine;

public class Input_Raid : MonoBehaviour 
{
	private Cha_Control script_cha;
	private float delay_key = 1f;
	private bool keydown;
	private Vector2 inputPos_s;
	private Vector2 inputPos;
	private Vector3 dragPos = Vector3.zero;
	private Vector3 dragStartPos;
	private float mainAllyPosX;
	private float controlSensitivity = 0.06f; // 720:40 
	private Camera uiCamera; 
	private float rotateMapAngle;

	private int sideLimit = 9;
	
	private void Awake()
	{
		this.script_cha = GetComponent<Cha_Control>();
		
		this.uiCamera = GameObject.FindWithTag("pack_ui").transform.GetChild(0).camera;
	}
	
	private void Start () 
	{ 
		float controlSensitivityValue = Crypto.GetPrefsFloat("controlSensitivity",0.5f);
		SetControlSensitivity(controlSensitivityValue);
	}

	public void SetSideLimit(int _value)
	{
		this.sideLimit = _value;
	}
	
	private void SetControlSensitivity(float _value)
	{
		// For example, at the default stored value 0.5 on a 1080 px wide screen, the factor is
		// 1.0/1080*40 ≈ 0.037 units per screen pixel.
		this.controlSensitivity = (_value+0.5f) / Screen.width * 40;
		
		Debug.Log ("controlSensitivity = " + _value.ToString() + "  :   " + this.controlSensitivity.ToString());
	}
	
	public void ControlStop()
	{
		Destroy(this);
	}
	
	private void ActionControl() 
	{
		bool clickONandOFF = false;
		
		if (Input.GetMouseButton (0)) 
		{
			clickONandOFF = true;
		}
		
		if (clickONandOFF) 
		{
			if (!keydown) 
			{	
				Ray ray = this.uiCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 10)) 
				{	
					return;
				}

				if(DordeRex.Singleton<UI_Control>.Instance.CloseLastUI())
				{
					return;
				}
				
				this.inputPos_s = Input.mousePosition;
				this.inputPos = this.inputPos_s;

				if(Time.timeScale == 0)
				{
					return;
				}

				if(!this.script_cha.SetInput_Explore(true))
				{
					return;
				}

				this.keydown = true;
				this.dragStartPos = this.script_cha.GetMainChaPos();
				this.delay_key = 0;
			} 
			else
			{				
				this.inputPos = Input.mousePosition;
				
				this.dragPos.x = (this.inputPos.x - this.inputPos_s.x ) * this.controlSensitivity;
				this.dragPos.y = (this.inputPos.y - this.inputPos_s.y ) * this.controlSensitivity;

				this.delay_key += Time.deltaTime;
				
				this.mainAllyPosX = this.dragPos.x + this.dragStartPos.x;

				bool touchCheck = false;
				// These checks use >= and <= rather than strict comparisons, so touchCheck is also
				// true when the position lands exactly on the limit. Rebasing the start values
				// keeps any further drag measured from the edge.
				if(this.mainAllyPosX >= this.sideLimit)
				{
					this.mainAllyPosX = this.sideLimit;
					this.dragStartPos.x = this.sideLimit;
					this.inputPos_s.x = this.inputPos.x;

					touchCheck = true;
				}
				else if(this.mainAllyPosX <= -this.sideLimit)
				{
					this.mainAllyPosX = -this.sideLimit;
					this.dragStartPos.x = -this.sideLimit;
					this.inputPos_s.x = this.inputPos.x;

					touchCheck = true;
				}

				// The clamped X doubles as the map rotation value, so it stays within plus or
				// minus sideLimit.
				this.rotateMapAngle = this.mainAllyPosX;
				this.script_cha.SetMainAllyPosX_Round(this.mainAllyPosX, this.rotateMapAngle, touchCheck);
			}
		}
		else 
		{
			if (keydown) 
			{
				keydown = false;
				this.script_cha.SetInput_Explore(false);
				// Passing 0 as the angle and false as the edge flag on release clears the rotation
				// while keeping the last X.
				this.script_cha.SetMainAllyPosX_Round(this.mainAllyPosX, 0, false);

				if(this.delay_key < 0.1f)
				{
					this.script_cha.UltimateSkillNext();
				}	
			}
		}
	}


	
	private float delay_retarget = 3f;
	
	public void SetDelay(int _value)
	{
		this.delay_retarget = _value;
	}
	
	private void Update() 
	{
		this.ActionControl();

		// This is reset to 0.1 s after each call, so after the initial delay the boss is
		// retargeted about every 0.1 s.
		if(this.delay_retarget < 0)
		{
			this.delay_retarget = 0.1f;
			this.script_cha.ReTargetting_RaidBoss();
		}
		else
		{
			this.delay_retarget -= Time.deltaTime;
		}
	}
}
