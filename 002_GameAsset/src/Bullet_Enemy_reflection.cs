/*
 * Enemy bullet that swings around the same pivot about its spawn right axis for 3 seconds and
 * bounces off side walls at x = ±12. It deactivates once time runs out or z falls to -14.
 */
using UnityEngine;
using System.Collections;

public class Bullet_Enemy_reflection : MonoBehaviour
{

	public float speed = 15;
	
	private Transform myTransform;
	private float duration;
	private bool erase;
	private Vector3 axis;
	
	private void Awake()
	{
		myTransform = transform;
	}
	void OnEnable()
	{
		erase = false;
		Vector3 ax = Vector3.Cross(myTransform.position + Vector3.up * MAX.WORLDRADIUS, -myTransform.right);
		// Flipping z makes the bullet start out travelling toward negative z.
		if (ax.z > 0)
			ax.z *= -1;
		myTransform.forward = ax;
		this.collider.enabled = true;
		duration = 0;
		axis = myTransform.right;
		myTransform.localScale = Vector3.one;
	}
	public void Erase()
	{
		erase = true;
		this.collider.enabled = false;
		StartCoroutine(EraseStart());
	}
	IEnumerator EraseStart()
	{
		// The collider is already off, so the shrinking bullet can no longer hit anything.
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

		if (myTransform.position.z > -14)
		{
			if (myTransform.position.x > 12)
			{
				Vector3 mv = myTransform.position;
				mv.x = 12;
				// Reflecting against the forward normal negates axis.z, which changes the way the
				// arc bends sideways. x is also clamped to the wall.
				axis = Vector3.Reflect(axis, Vector3.forward);
				myTransform.position = mv;
			}
			else if (myTransform.position.x < -12)
			{
				Vector3 mv = myTransform.position;
				mv.x = -12;
				axis = Vector3.Reflect(axis, Vector3.forward);
				myTransform.position = mv;
			}
			if (duration < 3f)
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
