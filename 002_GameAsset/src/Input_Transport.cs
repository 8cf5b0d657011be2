using UnityEngine;

/// <summary>
/// Drag input for the carriage stage: a horizontal drag moves the knights on the cart within plus
/// or minus sideLimit (Cha_Control sets it); the cart runs on its own, so there is no tap skill and
/// no retarget timer.
/// </summary>
public class Input_Transport : MonoBehaviour 
{
	private Cha_Control script_cha;
	private bool keydown;
	private Vector2 inputPos_s;
	private Vector2 inputPos;
	private Vector3 dragPos = Vector3.zero;
	private Vector3 dragStartPos;
	private float mainAllyPosX;
	private float controlSensitivity = 0.06f;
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
		this.controlSensitivity = (controlSensitivityValue+0.5f) / Screen.width * 40;
	}

	public void SetSideLimit(int _value)
	{
		this.sideLimit = _value;
	}

	public void ControlStop()
	{
		Destroy(this);
	}

	private void ActionControl() 
	{
		if (Input.GetMouseButton (0)) 
		{
			if (!keydown) 
			{
				Ray ray = this.uiCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				// A press on a UI collider is left to the UI.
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

				if(Time.timeScale == 0 || !this.script_cha.SetInput_Transport(true))
				{
					return;
				}

				this.keydown = true;
				this.dragStartPos = this.script_cha.GetMainChaPos();
			} 
			else
			{
				this.inputPos = Input.mousePosition;
				this.dragPos.x = (this.inputPos.x - this.inputPos_s.x) * this.controlSensitivity;
				this.mainAllyPosX = this.dragPos.x + this.dragStartPos.x;

				// At the limit the drag origin follows the finger, so dragging back answers at once.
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
		else if (keydown) 
		{
			keydown = false;
			this.script_cha.SetInput_Transport(false);
		}
	}

	private void Update() 
	{
		this.ActionControl();
	}
}
