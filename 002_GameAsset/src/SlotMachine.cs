/*
 * Runs a gacha capsule machine: StartMachine arms it, a click that hits a collider pulls the
 * lever, and LeverOn_CB then spawns ballCount balls, with ball i showing item_gacha[i] of the shop
 * script and a texture chosen by that item's grade. The balls jump out and then glide, one after
 * another, to a grid, and each arrival counts toward showing the shop's get button. Clicking a
 * ball, or running GetAll for every ball, hides it with particles and sound and queues an item
 * popup. StartMachine must run first, because every later step uses the shop script it stores.
 */
using UnityEngine;
using System.Collections;

public class SlotMachine : MonoBehaviour {
	private Transform myTransform;
	private Animation myAnimation;
	private UI_Shop script_shop;
	private UI_House script_UI_House;
	private Transform balls;

	public Transform ball;
	/// <summary>
	/// Number of balls to spawn and reveal, set by StartMachine; it also indexes item_gacha, so
	/// that list needs at least this many entries.
	/// </summary>
	private int ballCount = 1;
	/// <summary>
	/// Gates the lever click in Update: it is set by StartMachine and cleared by the first hit or
	/// by OnDisable, so the lever fires once per start.
	/// </summary>
	private bool inputReady;

	public Transform pt_click;

	/// <summary>
	/// Counts balls that have reached their grid spot; when it equals ballCount the get button is
	/// shown.
	/// </summary>
	private int moveFinishCount;
	private Sound_manager script_sound;
	/// <summary>
	/// True while GetAll runs, which makes InputReadyBall stop taking clicks.
	/// </summary>
	private bool getAll;

	/// <summary>
	/// Indexed by the grade bucket from RegenBall (0 to 3), so four textures are needed.
	/// </summary>
	public Texture[] ballTex = new Texture[4];

	void Awake () {
		myTransform = transform;
		script_UI_House = GameObject.FindWithTag ("ui").GetComponent<UI_House> ();
		myAnimation = myTransform.GetChild (0).animation;
		// Lever and door clips play slowed down, and the idle clip is nearly frozen.
		myAnimation [  "slot_lever"		].speed = 0.25f;
		myAnimation [  "slot_openDoor"	].speed = 0.3f;
		myAnimation [  "slot_idle"		].speed = 0.005f;	
		// Child 1 is the pool of ball instances, which RegenBall reuses by index.
		balls = myTransform.GetChild (1);
		script_sound = GameObject.FindWithTag("sound").GetComponent<Sound_manager>();
	}

	public void StartMachine(UI_Shop _script, int _ballCount, string _title) {
		moveFinishCount = 0;
		script_shop = _script;

		Transform _transTitle = myTransform.GetChild(0).Find("bone_core/title");
		// An empty title hides the title object instead of showing blank text.
		if(_title != string.Empty) {
			_transTitle.gameObject.SetActive(true);
			_transTitle.GetComponent<TextMesh>().text = _title;
			_transTitle.GetChild(0).GetComponent<TextMesh>().text = _title;
		} else {
			_transTitle.gameObject.SetActive(false);
		}

		gameObject.SetActive (true);
		ballCount = _ballCount;
		myTransform.localScale = Vector3.one;
		myAnimation.Play ("slot_idle");
		inputReady = true;
	}

	/// <summary>
	/// Disabling the machine drops pending input and hides every pooled ball, whether or not it was
	/// used.
	/// </summary>
	void OnDisable() {
		inputReady = false;
		DisableBallDirect ();
	}

	void Update () {
		if(!inputReady) return;

		if (Input.anyKeyDown) {
			Ray _ray = script_UI_House.cam_extra.camera.ScreenPointToRay (Input.mousePosition);
			RaycastHit _hit;
			// Any collider within 50 units along the ray pulls the lever, not only the machine's
			// own.
			if(Physics.Raycast(_ray, out _hit, 50.0f)) {
				LeverOn();
				inputReady = false;
			}
		}
	}

	public void LeverOn() {
		myAnimation.Stop ();
		myTransform.GetChild (0).localScale = Vector3.one;
		myAnimation.Play ("slot_lever");

		script_UI_House.ShowCloseButton(false);
		GameObject.FindWithTag("sound").GetComponent<Sound_manager>().TempSoundLoad("ui_rattle", false);
		script_shop.GuideOn(false);
		script_shop.ShowItem();
	}

	public void LeverOn_CB() {
		StartCoroutine (RegenBall_Start ());
	}

	IEnumerator RegenBall_Start() {
		// The door clip plays, with a 0.1s wait, only when the lever clip has already ended;
		// otherwise the balls come out straight away.
		if (!myAnimation.IsPlaying ("slot_lever")) {
			myAnimation.Play ("slot_openDoor");
			yield return new WaitForSeconds (0.1f);
		}
		myTransform.GetChild (0).GetComponent<MoveTargetPos> ().MoveOn (true);
		RegenBall ();
	}

	private void RegenBall() {
		for (int _i = 0; _i < ballCount; _i++) {
			Transform _ball = null;
			// A ball is instantiated only when the pool has fewer than _i + 1 children; otherwise
			// the existing one gets a fresh random yaw.
			if (balls.childCount <= _i) {
				_ball = (Transform)Instantiate (ball, myTransform.position, Quaternion.Euler (0, Random.Range (0, 360), 0));
				_ball.parent = balls;
			} else {
				_ball = balls.GetChild (_i);
				_ball.rotation = Quaternion.Euler (0, Random.Range (0, 360), 0);
			}

			GameAsset.AssetEquipData _equipData = DordeRex.Singleton<GameAsset.AssetManager>.Instance.EquipList.FindCode (script_shop.item_gacha [_i]);
			int _grade = 0;
			_ball.GetChild (0).GetChild (0).gameObject.SetActive(false);
			if(_equipData != null) {
				// Grade 3, 4 and 5 map to textures 1, 2 and 3, and grade 5 also enables the ball's
				// extra child; any other grade, or an unknown code, uses texture 0.
				switch(_equipData._grade) {
				case 3:
					_grade = 1;
					break;
				case 4:
					_grade = 2;
					break;
				case 5:
					_grade = 3;
					_ball.GetChild (0).GetChild (0).gameObject.SetActive(true);
					break;
				}
			}
			_ball.GetChild (0).renderer.material.mainTexture = ballTex[_grade];

			Vector3 _pos = Vector3.zero;
			// More than five balls are packed at 0.6 spacing with random y and z jitter; up to
			// five sit in one row at 1.6 spacing.
			if(ballCount > 5) {
				_pos = GameManager.Instance.SetIconArrayPosX(ballCount, _i, 0.6f);
				_pos.y = Random.Range(-1.0f, 1.0f);
				_pos.z = Random.Range(-1.0f, 1.0f);
			} else {
				_pos = GameManager.Instance.SetIconArrayPosX(ballCount, _i, 1.6f);
			}

			_ball.localPosition = _pos;
			_ball.gameObject.SetActive (true);
			// A random start time keeps the balls from bouncing in sync.
			_ball.GetChild(0).animation["jumpMove_decrease_rotation"].time = Random.Range(0.0f, 0.6f);
			_ball.GetChild(0).animation.Play ("jumpMove_decrease_rotation");
			// With its collider off, a ball cannot be hit by the pick raycast until MoveBall turns
			// it back on.
			_ball.collider.enabled = false;
		}
		StartCoroutine (MoveBallAll ());
	}

	private void DisableBallDirect() {
		for (int _i = 0; _i < balls.childCount; _i++) {
			balls.GetChild(_i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Starts one MoveBall every 0.1s; with 3 balls they are launched at 0, 0.1 and 0.2s, and the
	/// machine animation stops after 0.3s, when click handling starts.
	/// </summary>
	IEnumerator MoveBallAll() {
		moveFinishCount = 0;
		for (int _i = 0; _i < ballCount; _i++) {
			Vector3 _pos = GameManager.Instance.SetIconArrayPosXY(ballCount, 5, _i, -1.4f, 2.1f);
			_pos.y += 1.5f;
			_pos.z += 2.0f;
			StartCoroutine(MoveBall(balls.GetChild(_i), _pos));
			yield return new WaitForSeconds(0.1f);
		}
		myAnimation.Stop();
		StartCoroutine (InputReadyBall ());
	}

	IEnumerator MoveBall(Transform _ball, Vector3 _pos) {
		// The 2.2s wait lets the jump clip play before the glide; ball i therefore starts moving
		// 2.2 + 0.1*i seconds after MoveBallAll began.
		yield return new WaitForSeconds(2.2f);
		_ball.GetChild(0).animation.Play ("idle_floating");
		_ball.GetChild(0).animation["idle_floating"].time = Random.Range(0.0f, 1.0f);
		// The exact comparison ends the loop, because MoveTowards lands exactly on the target once
		// it is within one step (25 units per second).
		while(_ball.localPosition != _pos) {
			_ball.localPosition = Vector3.MoveTowards(_ball.localPosition, _pos, Time.deltaTime * 25.0f);
			_ball.rotation = Quaternion.Lerp(_ball.rotation, Quaternion.Euler(-90.0f, 0.0f, 0.0f), Time.deltaTime * 6.0f);
			yield return null;
		}
		_ball.collider.enabled = true;
		_ball.rotation = Quaternion.Euler(-90.0f, 0.0f, 0.0f);

		moveFinishCount++;
		if (moveFinishCount == ballCount) script_shop.ShowGetButton (true);
	}

	IEnumerator InputReadyBall() {
		// A local copy counts the balls still to be picked, so the loop ends after ballCount hits.
		int _ballCount = ballCount;
		while (_ballCount > 0) {
			yield return null;
			if(getAll) yield break;
			if (Input.anyKeyDown) {
				// If the item list and ball count disagree, the click is only logged and ignored.
				if(script_shop.item_gacha.Count != ballCount) {
					Debug.Log("itemCount = " + script_shop.item_gacha.Count);
					Debug.Log("ballCount = " + ballCount);
				}
				else {
					Ray _ray = script_UI_House.cam_extra.camera.ScreenPointToRay (Input.mousePosition);
					RaycastHit _hit;
					if(Physics.Raycast(_ray, out _hit, 50.0f)) {
						for (int _i = 0; _i < ballCount; _i++) {
							if(_hit.transform == balls.GetChild(_i)) {
								script_shop.ShowGetButton(false);
								balls.GetChild(_i).gameObject.SetActive(false);
								pt_click.position = balls.GetChild(_i).position;
								pt_click.particleEmitter.Emit();
								pt_click.GetChild(0).particleSystem.Play ();
								script_sound.DragOn();

								// A popup is reused when the manager has one; otherwise a new one
								// is made.
								TalvoLio.ItemPopupData _popupData = TalvoLio.ItemPopupManager.Instance.GetItemPopup();
								if(_popupData != null) _popupData.SetAutoDestroy(false);
								else _popupData = new TalvoLio.ItemPopupData();
								_popupData.SetAutoDestroy(false);
								_popupData.SetPosY(200);
								_popupData.SetDirectOpen(true);
								_popupData.AddItem(12, script_shop.item_gacha[_i], string.Empty);
								TalvoLio.ItemPopupManager.Instance.NewItemPopup(_popupData);
								// Each hit ball is hidden, so it can't be hit again and counted
								// twice.
								_ballCount -= 1;
								break;
							}
						}
					}
				}
			}
		}
		// One extra frame passes after the last pick before the popup manager is told it can
		// finish.
		yield return null;
		TalvoLio.ItemPopupManager.Instance.FinishReady ();
	}

	/// <summary>
	/// Queues every item in a single popup at once, then hides the balls one by one 0.2s apart with
	/// the same particle and sound as a click.
	/// </summary>
	public IEnumerator GetAll() {
		getAll = true;
		TalvoLio.ItemPopupData _popupData = new TalvoLio.ItemPopupData ();
		_popupData.SetAutoDestroy (false);
		_popupData.SetPosY (200);
		for (int _i = 0; _i < ballCount; _i++) {
			_popupData.AddItem (12, script_shop.item_gacha [_i], string.Empty);
		}
		TalvoLio.ItemPopupManager.Instance.NewItemPopup (_popupData);

		script_shop.ShowGetButton (false);
		for (int _i = 0; _i < ballCount; _i++) {
			yield return new WaitForSeconds(0.2f);
			balls.GetChild(_i).gameObject.SetActive(false);
			pt_click.position = balls.GetChild(_i).position;
			pt_click.particleEmitter.Emit();
			pt_click.GetChild(0).particleSystem.Play ();
			script_sound.DragOn();
		}
		getAll = false;
	}

	/// <summary>
	/// Waits until no reward packet is being sent and no popup data remains, then has the shop
	/// refresh its goods.
	/// </summary>
	IEnumerator BackToShop() {
		while (DordeRex.Singleton<TalvoLio.RewardManager>.Instance.IsSendPacket ()) {
			yield return null;
		}
		
		while (TalvoLio.ItemPopupManager.Instance.IsExistPopupData()) {
			yield return null;
		}
		
		script_shop.SetGoodsKind ();
	}
}
