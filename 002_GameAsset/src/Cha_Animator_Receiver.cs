/*
 * Forwards animation events and trigger hits from a character's animated model to the root object
 * given in Init, tagging most of them with chaIndex. Calls go straight to the root's Cha_Control
 * when it has one. Otherwise they go through SendMessage with DontRequireReceiver, so a root
 * lacking the handler ignores them. Init has to run before events arrive, and Erase cuts the link.
 */
using UnityEngine;

public class Cha_Animator_Receiver : MonoBehaviour {
	
	private Transform myroot;
	private Transform myTransform;
	public int chaIndex;
	private Cha_Control script_cha;

	void Awake()
	{
		myTransform = transform;
	}

	/// <summary>
	/// Layer 14 objects get DestroyObj and layer 8 objects get Crash on their parent, both with
	/// chaIndex; a layer 8 crash is also reported to this character's root. Other layers are
	/// ignored.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		int _layer = other.gameObject.layer;
		if (_layer == 14)
		{
			other.transform.parent.SendMessage("DestroyObj", chaIndex, SendMessageOptions.DontRequireReceiver);
		}
		else if (_layer == 8)			// 플레이어
		{
			other.transform.parent.SendMessage("Crash", chaIndex, SendMessageOptions.DontRequireReceiver);
			if (myroot != null)
			{
				myroot.SendMessage("Crash", chaIndex, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Returns false when Init found no Cha_Control on the root.
	/// </summary>
	public bool BulletHit(bulletStat _bullet)
	{
		if (script_cha != null)
		{
			return script_cha.BulletHit(_bullet, chaIndex);
		}
		return false;
	}

	/// <summary>
	/// script_cha is assigned only when the root has a Cha_Control, so a root without one leaves
	/// any earlier value in place.
	/// </summary>
	public void Init(Transform _root, int _chaIndex)
	{
		myroot = _root;
		if (myroot.GetComponent<Cha_Control>())
		{
			script_cha = myroot.GetComponent<Cha_Control>();
		}
		chaIndex = _chaIndex;
	}

	/// <summary>
	/// After Erase the null-checked handlers do nothing; the Work_ handlers and Sleep use myroot
	/// without a check and need the link in place.
	/// </summary>
	public void Erase()
	{
		script_cha = null;
		myroot = null;
	}

	public void ResetCam(int _speed)
	{
		if (myroot != null)
		{
			myroot.SendMessage("ResetCam", _speed, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void ResetTimeScale()
	{
		if (myroot != null)
		{
			myroot.SendMessage("ResetTimeScale", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void MoveSpinOff()
	{
	}

	public void ResetAction2()
	{
	}
	
	public void MagicCastImpact()
	{
		if (script_cha != null)
		{
			script_cha.UltimateSkillImPact(chaIndex);
		}
	}
	
	public void Ef_ImpactGround()
	{
		if (script_cha != null)
		{
			script_cha.Ef_ImpactGround(chaIndex);
		}
	}
	
	public void EatFinish()
	{
		if (myroot != null)
		{
			myroot.SendMessage("EatFinish", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void FootStep(int _side)
	{
	}

	public void ResetAction()
	{
		if (myroot != null)
		{
			myroot.SendMessage("ResetAction", chaIndex, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void AttackSwing(int _attackIndex)
	{
		TalvoLio.KnightPlayer _player = script_cha.GetPlayer(_attackIndex);
	}

	public void AttackThrowOn(int _attackIndex)
	{
		if (script_cha != null)
		{
			script_cha.AttackThrowOn(chaIndex, _attackIndex);
		}
	}

	public void AttackImpact()
	{
	}

	public void WorkImpact()
	{
		if (myroot != null)
		{
			myroot.SendMessage("WorkImpact", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SwitchWeapon()
	{
		if (myroot != null)
		{
			myroot.SendMessage("SwitchWeapon", chaIndex, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void BulletShoot(int _sideDir)
	{
		if (script_cha != null)
		{
			script_cha.BulletShoot(chaIndex, _sideDir);
		}
	}
	
	public void BulletShootExtra()
	{
		if (script_cha != null)
		{
			script_cha.BulletShootExtra(chaIndex);
		}
	}
	
	/// <summary>
	/// Passes this transform rather than chaIndex, so the receiver gets the model that raised the
	/// event.
	/// </summary>
	public void Work_mining()
	{
		myroot.SendMessage("Work_mining", myTransform, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Work_logging(int _on)
	{
		myroot.SendMessage("Work_logging", myTransform, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Work_fishing()
	{
		myroot.SendMessage("Work_fishing", myTransform, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Work_farming()
	{
		myroot.SendMessage("Work_farming", myTransform, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Work_craft()
	{
		myroot.SendMessage("Work_craft", myTransform, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Work_potion()
	{
		myroot.SendMessage("Work_potion", myTransform, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Sleep()
	{
		myroot.SendMessage("Sleep", myTransform, SendMessageOptions.DontRequireReceiver);
	}

	public void Work_bake()
	{
		myroot.SendMessage("Work_bake", myTransform, SendMessageOptions.DontRequireReceiver);
	}
}
