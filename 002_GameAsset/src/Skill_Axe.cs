/*
 * Places an axe effect ahead of the caster, enables its collider only from SetEvent on, and hides
 * itself after delayFinish seconds.
 */
using UnityEngine;
using System.Collections;

public class Skill_Axe : MonoBehaviour {
	Transform myTransform;
	Cha_Control script_cha;
	public float delayFinish=1;
	void Awake()
	{
		myTransform = this.transform;
		script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
	}
	public void MagicStart()
	{
		StartCoroutine( CastOff() );
		myTransform.position += myTransform.forward*9;
		collider.enabled = false;
	}
	public void SetEvent()
	{
		Vector3 v = myTransform.position;
		// After MagicStart's 9-unit shift, this puts the effect 27 units ahead of the starting
		// point.
		v += myTransform.forward*18;
		script_cha.Vibration(false);
		script_cha.EffectOn(5,v);
		collider.enabled = true;
	}
	IEnumerator CastOff()
	{
		yield return new WaitForSeconds(delayFinish);
		this.gameObject.SetActive(false);
		collider.enabled = false;
	}
}
