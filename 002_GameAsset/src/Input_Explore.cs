/*
 * Moves the main character sideways by left-button drag and periodically asks Cha_Control to
 * retarget. Each Update runs ActionControl and then counts down the retarget timer. A press is
 * accepted only if it misses colliders under the UI camera, does not close a UI and happens while
 * time runs. Once accepted, the press records the screen start point and the character's position.
 * While held, the horizontal screen offset is scaled, added to the start X and clamped to plus or
 * minus sideLimit. A release within 0.1 s of an accepted press counts as a tap.
 */
using UnityEngine;

public class Input_Explore : MonoBehaviour 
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
		// Scales by screen width so that a full-width drag moves the same distance on any device.
		// With the default stored value 0.5 and width 720, the factor is (0.5+0.5)/720*40 ≈ 0.0556
		// units per pixel, so a 180 px drag moves 10 units.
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
				// A hit within 10 units of the UI camera means the press landed on a UI collider,
				// so it is not used for steering.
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

				// If Cha_Control refuses the input, keydown stays false and the press is tried
				// again on the next frame.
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

				this.dragPos.x = (this.inputPos.x - this.inputPos_s.x) * this.controlSensitivity;
				this.dragPos.y = (this.inputPos.y - this.inputPos_s.y) * this.controlSensitivity;

				this.delay_key += Time.deltaTime;

				this.mainAllyPosX = this.dragPos.x + this.dragStartPos.x;

				// When the drag passes the limit, the start X and start pixel are moved to the
				// edge. Reversing direction then moves the character away at once. For example,
				// from 0 dragged to 12 clamps to 9, and dragging back 18 px then gives about 8.
				if(this.mainAllyPosX > this.sideLimit)
				{
					this.mainAllyPosX = this.sideLimit;
					this.dragStartPos.x = this.sideLimit;
					this.inputPos_s.x = this.inputPos.x;
				}
				else if(this.mainAllyPosX < -this.sideLimit)
				{
					this.mainAllyPosX = -this.sideLimit;
					this.dragStartPos.x = -this.sideLimit;
					this.inputPos_s.x = this.inputPos.x;
				}

				this.script_cha.SetMainAllyPosX(this.mainAllyPosX);
			}
		}
		else 
		{
			if (keydown) 
			{
				keydown = false;
				this.script_cha.SetInput_Explore(false);

				// 터치가 미미한 정도라면, 궁극기를 이용한다.
				if(this.delay_key < 0.1f)
				{
					this.script_cha.SetMainAllyPosX(this.mainAllyPosX);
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

		// The first retarget comes after about 3 s, or after the SetDelay value, and later ones
		// about every 0.1 s.
		if(this.delay_retarget < 0)
		{
			this.delay_retarget = 0.1f;
			this.script_cha.ReTargetting();
		}
		else
		{
			this.delay_retarget -= Time.deltaTime;
		}
	}

}
