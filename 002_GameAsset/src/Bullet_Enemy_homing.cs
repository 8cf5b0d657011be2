/*
 * Enemy bullet that aims at the Player-tagged object for 1.5 seconds, then swings around the pivot
 * -Vector3.up * MAX.WORLDRADIUS about that aim's right axis until 3.5 seconds pass or z falls to
 * -30. It is deactivated rather than destroyed, so OnEnable resets it for reuse.
 */
using UnityEngine;
using System.Collections;

public class Bullet_Enemy_homing : MonoBehaviour
{

	public float speed = 15;

	private Transform myTransform;
	private float duration;
	private bool erase;
	private Vector3 axis;

	public float distance;

	Transform cha;

	private void Awake()
	{
		myTransform = transform;
	}
	void OnEnable()
	{
		// Position plus up * WORLDRADIUS is the offset from the pivot, and crossing it with -right
		// gives a tangent heading.
		Vector3 ax = Vector3.Cross(myTransform.position + Vector3.up * MAX.WORLDRADIUS, -myTransform.right);
		myTransform.forward = ax;
		axis = myTransform.right;
		erase = false;

		this.collider.enabled = true;

		duration = 0;
		myTransform.localScale = Vector3.one;
		myTransform.RotateAround(-Vector3.up * MAX.WORLDRADIUS, -Vector3.right, distance);
		cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>().transform;
	}
	public void Erase()
	{
		erase = true;
		this.collider.enabled = false;
		StartCoroutine(EraseStart());
	}
	IEnumerator EraseStart()
	{
		// The bullet shrinks by 3 units per second, so from scale 1 it is gone after about a third
		// of a second.
		while (myTransform.localScale.x > 0)
		{
			yield return null;
			myTransform.localScale -= Vector3.one * Time.deltaTime * 3f;
		}
		DestroyObj();
	}

	public void DestroyObj()
	{
		this.gameObject.SetActive(false);
	}
	
	void Update()
	{
		if (erase)
			return;

		if (myTransform.position.z > -30)
		{
			if (duration < 1.5f)
			{
				duration += Time.deltaTime;
				if (cha != null)
				{
					myTransform.forward = cha.position - myTransform.position;
					axis = myTransform.right;
				}
			}
			else if (duration < 3.5f)
			{
				duration += Time.deltaTime;
				myTransform.RotateAround(-Vector3.up * MAX.WORLDRADIUS, axis, speed * Time.deltaTime);
			}
			else
				DestroyObj();
		}
		else
			DestroyObj();
	}
}
