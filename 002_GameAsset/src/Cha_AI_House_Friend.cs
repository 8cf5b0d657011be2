/*
 * Drives a companion character walking around the house scene. Start snaps it onto a first random
 * x target taken from the player's Cha_Control_House. After that, Update walks it there, stopping
 * at each x in edgePos that lies between it and the target. It settles when it arrives and, once a
 * random 10 to 49 second wait runs out, picks a new target. Update does nothing until
 * SetKnightPlayer supplies the KnightPlayer. Alongside walking, Update steers a look dummy that
 * OnAnimatorIK uses as the head target, keeps a ground shadow under the character and, at night,
 * swaps matcap textures as the character crosses the indoor x range.
 */
using UnityEngine;
using System.Collections;

public class Cha_AI_House_Friend : MonoBehaviour {

	private string targetAni = string.Empty;
	private Transform myTransform;
	private Vector3 mypos;
	private Vector3 targetPos;
	private Vector3 targetPosEdge;
	public Transform targetObj;

	private float moveSpeed = 5f;
	private Animator myAnim;

	private float cur_lookWeight = 0f;
	private float lookWeight = 0f;

	private bool objImpact = false;
	private float sidePosZ = 0f;
	/// <summary>
	/// Seconds left to idle at the reached target; Update counts it down only while arriveTarget is
	/// set, and a negative value starts a new walk.
	/// </summary>
	private float delay_AI = 30f;
	/// <summary>
	/// Countdown between MoveOn checks; below zero it is reset to 0.5, so the route is recomputed
	/// twice a second.
	/// </summary>
	private float delay_move;
	private bool isFirstTime = true;
	/// <summary>
	/// X positions the walk must stop at on its way to a target; SetEdgePos reorders this array in
	/// place so MoveOn meets them in travel order.
	/// </summary>
	private float[] edgePos = new float[] { -85f, -42.2f, -11.3f, 7.5f, 36f, 45f, 57f ,86.5f };

	private Quaternion rndRot = Quaternion.identity;

	private Transform d_look;
	private Transform c_shadow;
	private Transform cha;
	private Cha_Control_House script_cha;
	private Emotion script_emotion;
	private TalvoLio.KnightPlayer pKnightPlayer;

	private Transform face;
	private bool nightTime = false;
	private bool arriveTarget = false;

	private bool moveStop = false;

	void Awake()
	{
		myTransform = transform;
		myAnim = GetComponent<Animator>();
		cha = GameObject.FindWithTag("Player").transform;
		script_cha = cha.GetComponent<Cha_Control_House>();
	}

	private Transform lookObj;
	void Start()
	{
		delay_move = 0f;
		mypos = myTransform.position;
		// mypos is the walk position on y = 0; Update adds sidePosZ on top of it for the displayed
		// position.
		mypos.y = 0f;
		if (d_look == null)
		{
			d_look = script_cha.CreatLookDummy();
		}
		if (c_shadow == null)
		{
			c_shadow = (Instantiate(script_cha.shadow, mypos, Quaternion.identity) as Transform);
		}

		CapsuleCollider supCollider = (CapsuleCollider)GetComponent<Collider>();
		supCollider.radius = 0.7f;
		myAnim.CrossFade("MoveAction", 0);
		// EmotionAction uses script_emotion, which only SetKnightPlayer assigns, so that call has
		// to come before Start.
		EmotionAction(eEmotionKind.noface, 0);
		// isFirstTime is still true here unless SetAIFirstTime cleared it, so the first RandomWalk
		// places the character on its target at once.
		JudgeRandomAction();
	}

	private bool outDoor = false;

	/// <summary>
	/// Hooks the character to its KnightPlayer, resets its knight state to NONE and finds the
	/// Emotion on its face; until this runs, Update returns at once.
	/// </summary>
	public void SetKnightPlayer(TalvoLio.KnightPlayer _knightPlayer, bool _nightTime)
	{
		pKnightPlayer = _knightPlayer;
		DordeRex.Singleton<KnightManager>.Instance.ChangeKnightState(pKnightPlayer, TalvoLio.eKnightActionType.NONE);
		face = _knightPlayer.face;
		script_emotion = face.GetComponent<Emotion>();
		if (_nightTime)
		{
			// nightTime turns on two frames later, and from then on Update checks the outdoor
			// range every frame.
			StartCoroutine(SetNightTime());
		}
	}

	/// <summary>
	/// While _on, moveStop makes Update only turn toward the player; releasing restarts move mode
	/// unless the character had already arrived, in which case it keeps idling.
	/// </summary>
	public void MeetFriend(bool _on)
	{
		moveStop = _on;
		if (_on)
		{
			MoveModeOn(false);
		}
		else
		{
			if (!objImpact)
			{
				MoveModeOn(true);
			}
		}
	}

	public TalvoLio.KnightPlayer GetKnightPlayer()
	{
		return pKnightPlayer;
	}

	IEnumerator SetNightTime()
	{
		yield return null;
		yield return null;
		nightTime = true;
	}

	public void SetAIFirstTime(bool first)
	{
		isFirstTime = first;
	}

	public void SetDefaultEmotion(eEmotionKind _kind)
	{
		script_emotion.SetDefaultEmotion(_kind);
	}

	public void EmotionAction(eEmotionKind strKind, float _delay)
	{
		script_emotion.EmotionOn(strKind, _delay);
	}

	/// <summary>
	/// A negative x plays LookRight and any other non-zero direction plays LookLeft; a zero vector
	/// clears the look.
	/// </summary>
	public void LookSide(Vector3 _dir, float _duration)
	{
		if (_dir == Vector3.zero)
		{
			script_emotion.ResetLook();
		}
		else if (_dir.x < 0)
		{
			StartCoroutine(script_emotion.LookRight(_duration));
		}
		else
		{
			StartCoroutine(script_emotion.LookLeft(_duration));
		}
	}

	public void SpeechOn(float _duration)
	{
		script_emotion.SpeechOn(_duration);
	}

	/// <summary>
	/// Removes the look dummy, the shadow and the pet, if there is one, along with this object;
	/// OnDestroy repeats the dummy and shadow cleanup, so both go whichever way the object is
	/// destroyed.
	/// </summary>
	public void DestroyChaAll()
	{
		if (d_look != null)
		{
			Destroy(d_look.gameObject);
		}
		if (c_shadow != null)
		{
			Destroy(c_shadow.gameObject);
		}
		if (pKnightPlayer.pet != null)
		{
			pKnightPlayer.pet.GetComponent<PetMove_House>().DestroyObj();
		}
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if (c_shadow != null)
		{
			Destroy(c_shadow.gameObject);
		}
		if (d_look != null)
		{
			Destroy(d_look.gameObject);
		}
	}

	/// <summary>
	/// Sorts edgePos ascending, then reverses it when the character stands right of _dx, so the
	/// scan in MoveOn stops at the nearest edge ahead.
	/// </summary>
	private void SetEdgePos(float _dx)
	{
		System.Array.Sort<float>(edgePos);
		if (mypos.x > _dx)
		{
			System.Array.Reverse(edgePos);
		}
	}

	public Transform GetTargetObj()
	{
		return targetObj;
	}

	/// <summary>
	/// delay_move = 0 means the first MoveOn runs one frame later, once the countdown drops below
	/// zero.
	/// </summary>
	public void JudgeRandomAction()
	{
		MoveModeOn(true);
		arriveTarget = false;
		objImpact = false;
		delay_move = 0f;
		RandomWalk();
	}

	/// <summary>
	/// Marks arrival: delay_AI starts counting down, Move_speed drops to 0 and objImpact switches
	/// Update to its settling branch. Move mode stays on unless targetAni names an animation to
	/// cross-fade into.
	/// </summary>
	public void ActiveObjImpact()
	{
		if (pKnightPlayer == null)
		{
			return;
		}
		arriveTarget = true;
		if (targetAni != string.Empty)
		{
			MoveModeOn(false);
			myAnim.CrossFade(targetAni, 0.1f);
		}
		myAnim.SetFloat("Move_speed", 0);
		objImpact = true;
	}

	private void SendLeavingObject()
	{
		if (targetObj != null)
		{
			targetObj.SendMessage("LeavingObject", myTransform);
			targetObj = null;
		}
	}

	private void SendInteractObject()
	{
		if (targetObj != null)
		{
			Obj_Inhouse tempObj = targetObj.GetComponent<Obj_Inhouse>();
			if (tempObj != null)
			{
				tempObj.SetInteracted(myTransform);
			}
		}
	}

	private void RandomWalk()
	{
		moveSpeed = 5f;
		myAnim.SetFloat("Move_speed", 0.1f);
		float _pos = script_cha.GetRandomWalkPos();
		float _posz = 0f;
		_posz = Random.Range(-2.5f, -2f);
		SetTargetPos(new Vector3(_pos, 0f, _posz));

		// The int overload of Random.Range excludes its upper bound, so the idle lasts 10 to 49
		// seconds.
		delay_AI = Random.Range(10, 50);
		if (isFirstTime)
		{
			SetDirectPosition(targetPos);
		}
		SetEdgePos(targetPos.x);
	}

	private void SetTargetPos(Vector3 _pos)
	{
		targetPos = _pos;
	}

	public void SetDirectPosition(Vector3 _pos)
	{
		SetTargetPos(_pos);
		myTransform.position = _pos;
		mypos = _pos;
		isFirstTime = false;
	}

	public void MoveModeOn(bool _on)
	{
		myAnim.SetBool("move_mode", _on);
		if (_on)
		{
			myAnim.SetFloat("Move_speed", 0.1f);
		}
		else
		{
			myAnim.SetFloat("Move_speed", 0f);
		}
	}

	/// <summary>
	/// Sets targetPosEdge to the first edge x lying strictly between the current and target x, or
	/// to the target if none does. Example: from x = 0 toward x = 40 with edgePos ascending, -85,
	/// -42.2 and -11.3 give positive products, while 7.5 gives 32.5 * -7.5 &lt; 0, so the character
	/// first walks to x = 7.5.
	/// </summary>
	void MoveOn(float _distance, Vector3 _targetPos)
	{
		int _leng = edgePos.Length;
		targetPosEdge = _targetPos;
		for (int s = 0; s < _leng; s++)
		{
			if ((_targetPos.x - edgePos[s]) * (mypos.x - edgePos[s]) < 0)
			{
				// Vector3.right * x puts the edge point at y = 0 and z = 0, so the walk also
				// drifts to z = 0 on the way to an edge.
				targetPosEdge = Vector3.right * edgePos[s];
				break;
			}
		}
		// Distance is checked only every half second here; Update also ends the walk when the
		// position reaches targetPos.
		if (_distance <= 0f)
		{
			ActiveObjImpact();
		}
	}

	private void LookDummyRotation(Vector3 _pos)
	{
		// The dummy turns toward _pos at rate 5 per second, so the head target trails fast
		// movement; a zero direction is skipped because LookRotation needs a non-zero vector.
		Vector3 toEnemyDirection = _pos - d_look.position;
		if (toEnemyDirection != Vector3.zero)
		{
			d_look.rotation = Quaternion.Lerp(d_look.rotation, Quaternion.LookRotation(toEnemyDirection), Time.deltaTime * 5f);
		}
	}

	public Transform GetLookObj()
	{
		return lookObj;
	}

	public void SetLookObj(Transform _obj)
	{
		lookObj = _obj;
	}

	/// <summary>
	/// While lookObj is null, Update rewrites lookWeight every frame, so this value holds only
	/// while a lookObj is set.
	/// </summary>
	public void SetLookWeight(int _weight)
	{
		lookWeight = _weight;
	}

	/// <summary>
	/// Zeroes the eased weight so the head look drops at once instead of fading; Update then eases
	/// it back toward lookWeight.
	/// </summary>
	public void SetLookWeightDirect()
	{
		cur_lookWeight = 0f;
	}

	/// <summary>
	/// Acts only on a change. Outdoors applies nightToonTex to the _MatCap of the body's second
	/// child, the hair, the face's first child, the glasses and both weapons. The glasses use their
	/// own renderer, or else each child that has one. Indoors applies dayLightToonTex to the same
	/// parts.
	/// </summary>
	public void SetOutDoor(bool _out)
	{
		if (outDoor != _out)
		{
			outDoor = _out;
			if (outDoor)
			{
				Texture tempTex = script_cha.nightToonTex;
				pKnightPlayer.body.GetChild(1).renderer.material.SetTexture("_MatCap", tempTex);
				pKnightPlayer.hair.renderer.material.SetTexture("_MatCap", tempTex);
				pKnightPlayer.face.GetChild(0).renderer.material.SetTexture("_MatCap", tempTex);
				if (pKnightPlayer.glass != null)
				{
					if (pKnightPlayer.glass.renderer != null)
					{
						pKnightPlayer.glass.renderer.material.SetTexture("_MatCap", tempTex);
					}
					else
					{
						for (int i = 0; i < pKnightPlayer.glass.childCount; i++)
						{
							if (pKnightPlayer.glass.GetChild(i).renderer != null)
							{
								pKnightPlayer.glass.GetChild(i).renderer.material.SetTexture("_MatCap", tempTex);
							}
						}
					}
				}
				if (pKnightPlayer.weapon_L != null)
				{
					pKnightPlayer.weapon_L.renderer.material.SetTexture("_MatCap", tempTex);
				}
				if (pKnightPlayer.weapon_R != null)
				{
					pKnightPlayer.weapon_R.renderer.material.SetTexture("_MatCap", tempTex);
				}
			}
			else
			{
				Texture tempTex = script_cha.dayLightToonTex;
				pKnightPlayer.body.GetChild(1).renderer.material.SetTexture("_MatCap", tempTex);
				pKnightPlayer.hair.renderer.material.SetTexture("_MatCap", tempTex);
				pKnightPlayer.face.GetChild(0).renderer.material.SetTexture("_MatCap", tempTex);
				if (pKnightPlayer.glass != null)
				{
					if (pKnightPlayer.glass.renderer != null)
					{
						pKnightPlayer.glass.renderer.material.SetTexture("_MatCap", tempTex);
					}
					else
					{
						for (int i = 0; i < pKnightPlayer.glass.childCount; i++)
						{
							if (pKnightPlayer.glass.GetChild(i).renderer != null)
							{
								pKnightPlayer.glass.GetChild(i).renderer.material.SetTexture("_MatCap", tempTex);
							}
						}
					}
				}
				if (pKnightPlayer.weapon_L != null)
				{
					pKnightPlayer.weapon_L.renderer.material.SetTexture("_MatCap", tempTex);
				}
				if (pKnightPlayer.weapon_R != null)
				{
					pKnightPlayer.weapon_R.renderer.material.SetTexture("_MatCap", tempTex);
				}
			}
		}
	}

	void OnAnimatorIK(int layerIndex)
	{
		// Weights at or below 0.01 skip IK entirely; the target is the dummy's first child, which
		// turns with the dummy.
		if (d_look != null && cur_lookWeight > 0.01f)
		{
			myAnim.SetLookAtPosition(d_look.GetChild(0).position);
			myAnim.SetLookAtWeight(cur_lookWeight, 0.0f, 1.0f, 0.0f, 0.5f);
		}
	}

	void Update()
	{
		if (pKnightPlayer == null)
		{
			return;
		}
		// While meeting, only the facing toward the player is updated; shadow, look and walking
		// all pause.
		if (moveStop)
		{
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(cha.position - myTransform.position), Time.deltaTime * 15f);
			return;
		}

		if (nightTime)
		{
			// Anything outside x from -44 to 37 counts as outdoors; SetOutDoor ignores repeats, so
			// calling it each frame costs only a compare.
			if (myTransform.position.x < -44 || myTransform.position.x > 37)
			{
				SetOutDoor(true);
			}
			else
			{
				SetOutDoor(false);
			}
		}
		if (c_shadow != null)
		{
			Vector3 tempPos = myTransform.position;
			tempPos.y = 0.02f;
			c_shadow.position = tempPos;
		}

		if (face != null)
		{
			d_look.position = face.position;
		}
		// This stays 20 when lookObj is set, which makes re_posZ below come out 0.
		float nearLookLnegth = 20f;
		
		cur_lookWeight = Mathf.Lerp(cur_lookWeight, lookWeight, Time.deltaTime * 5f);

		// 보고있는 방향
		Vector3 lookDir = Vector3.zero;
		if (lookObj != null)
		{
			lookDir = lookObj.position;
		}
		else
		{
			Vector3 _chapos = cha.position;
			_chapos.y = face.position.y;
			nearLookLnegth = Mathf.Abs(mypos.x - _chapos.x);
			// Example: the player 4 units away in x with mypos.z = -2 gives lookWeight 1; at 7
			// units, or with z at or below -6, it is 0.
			if (nearLookLnegth < 6f && mypos.z > -6.0f)
			{
				lookWeight = 1f;
			}
			else
			{
				lookWeight = 0f;
			}
			lookDir = _chapos;
			
			if (delay_AI < 0f)
			{
				JudgeRandomAction();
			}
			else
			{
				if (arriveTarget)
				{
					delay_AI -= Time.deltaTime;
				}
			}
		}
		LookDummyRotation(lookDir);

		if (!objImpact)
		{
			if (delay_move < 0f)
			{
				delay_move = 0.5f;
				float dis = Vector3.Distance(mypos, targetPos);
				MoveOn(dis, targetPos);
			}
			else
			{
				delay_move -= Time.deltaTime;
			}

			// Vector3 == is approximate equality. Reaching an edge hands the walk on to targetPos,
			// and the next MoveOn finds the following edge, because the edge just reached gives a
			// zero product and is skipped.
			if (targetPosEdge == mypos)
			{
				if (targetPosEdge == targetPos)
				{
					ActiveObjImpact();
				}
				else
				{
					targetPosEdge = targetPos;
				}
			}

			mypos = Vector3.MoveTowards(mypos, targetPosEdge, Time.deltaTime * moveSpeed);

			// Steps the character toward negative z when the player is near in x. A nearLookLnegth
			// of 2 gives (10 - 2) * 0.2 = 1.6, so sidePosZ eases to -1.6; 10 or more gives 0, and
			// 0 gives the full -2.
			float re_posZ = (10f - nearLookLnegth) * 0.2f;
			re_posZ = Mathf.Clamp(re_posZ, 0, 2) * -1f;
			sidePosZ = Mathf.Lerp(sidePosZ, re_posZ, Time.deltaTime * 3);
			myTransform.position = mypos + (Vector3.forward * sidePosZ);

			Vector3 targetDir = targetPosEdge - mypos;
			if (targetDir != Vector3.zero)
			{
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(targetDir), Time.deltaTime * 5f);
			}
		}
		else
		{
			// After arrival the character turns to targetObj's rotation when targetAni is set,
			// otherwise to rndRot, and still finishes moving onto targetPos.
			if (targetObj != null)
			{
				if (targetAni != string.Empty)
				{
					myTransform.rotation = Quaternion.Lerp(myTransform.rotation, targetObj.rotation, Time.deltaTime * 15f);
				}
				else
				{
					myTransform.rotation = Quaternion.Lerp(myTransform.rotation, rndRot, Time.deltaTime * 10f);
				}
			}
			else
			{
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, rndRot, Time.deltaTime * 10f);
			}
			mypos = Vector3.MoveTowards(mypos, targetPos, Time.deltaTime * moveSpeed);
			myTransform.position = mypos;
		}
	}
}
