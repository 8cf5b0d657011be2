/*
 * Puts the main character on a ridden pet and steers it sideways while any key or mouse button is
 * held. Start loads the dino_ride prefab, gives a copy of its shadow child the character's shadow
 * material, seats the character and makes the pet jump. ActionControl turns drag distance into a
 * clamped X. Unlike the touch handlers, it pushes that X to Cha_Control every frame, whether or
 * not a press is active.
 */
using UnityEngine;

public class Input_Riding : MonoBehaviour 
{
	private Cha_Control script_cha;
	private bool keydown;
	private Vector2 inputPos_s;
	private Vector2 inputPos;
	private Vector3 dragPos = Vector3.zero;
	private Vector3 dragStartPos;
	private float mainAllyPosX;
	private float controlSensitivity = 0.06f; // 720:40 
	private Camera uiCamera; 

	private RidePet script_ridePet;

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

		// 라이딩 펫 캐릭터를 미리 생성해 둔다.
		Transform rideTransform = (Transform)Instantiate((Resources.Load("dino_ride") as GameObject).transform);

		this.script_ridePet = rideTransform.GetComponent<RidePet>();
		
		// Copies child index 1 of the pet and assigns the character's shared shadow material to
		// the copy.
		Transform shadowT = (Transform)Instantiate (rideTransform.GetChild (1));
		shadowT.renderer.sharedMaterial = script_cha.shadowMaterial;
		
		Transform rideOn = rideTransform.GetComponent<RidePet>().RideOn();



		// RideOn supplies the seat transform that the character is attached to on the pet.
		this.script_cha.RideTarget(rideTransform, rideOn, null);
		this.script_cha.MarkOn(true);


		this.script_ridePet.Jump();
	}

	public void ControlStop()
	{
		Destroy(this);
	}

	private void SetControlSensitivity(float _value)
	{
		this.controlSensitivity = (_value+0.5f) / Screen.width * 40;

		Debug.Log ("controlSensitivity = " + _value.ToString() + "  :   " + this.controlSensitivity.ToString());
	}

	private void ActionControl() 
	{
		bool clickONandOFF = false;

		// Input.anyKey is true for any held key or mouse button, not just the left button.
		if (Input.anyKey) 
		{
			clickONandOFF = true;
		}

		if (clickONandOFF) 
		{
			if (!keydown) 
			{	
				Ray ray = this.uiCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 30)) 
				{	
					return;
				}
				
				// The return value is ignored, so a press that closes a UI still starts a drag.
				DordeRex.Singleton<UI_Control>.Instance.CloseLastUI();

				this.inputPos_s = Input.mousePosition;
				this.inputPos = this.inputPos_s;

				if(Time.timeScale == 0)
				{
					return;
				}

				this.keydown = true;
				this.dragStartPos = this.script_cha.GetMainChaPos();
			} 
			else
			{				
				this.inputPos = Input.mousePosition;
				
				this.dragPos.x = (this.inputPos.x - this.inputPos_s.x ) * this.controlSensitivity;
				this.dragPos.y = (this.inputPos.y - this.inputPos_s.y ) * this.controlSensitivity;

				this.mainAllyPosX = this.dragPos.x + this.dragStartPos.x;
				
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
			}
		}
		else 
		{
			if (keydown) 
			{
				keydown = false;
            } 
		}

		// Runs every frame, so before the first drag it sends X 0, and after release it keeps
		// resending the last clamped X.
		this.script_cha.SetMainAllyPosX(this.mainAllyPosX);
	}

	public void StageFinish()
	{
		// The pet's movement is halted only through this call; nothing else in this component
		// stops it.
		this.script_ridePet.MoveStop();
	}
	
	private void Update() 
	{
		this.ActionControl();
	}	

}
