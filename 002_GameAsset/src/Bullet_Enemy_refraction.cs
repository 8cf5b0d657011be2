/*
 * Enemy bullet that starts at double size and travels around the pivot about its spawn axis until
 * z reaches 10. There it bends sideways once, returns to normal size and moves three times faster
 * for 3 seconds. It deactivates after that, or once z falls to -14.
 */
using UnityEngine;
using System.Collections;

public class Bullet_Enemy_refraction : MonoBehaviour
{

	public float speed = 15;
	
	private Transform myTransform;
	private float duration;
	private bool refraction;
	private bool erase;
	private Vector3 axis;
	
	private void Awake()
	{
		myTransform = transform;
	}
	void OnEnable()
	{
		refraction = false;
		erase = false;
		Vector3 ax = Vector3.Cross(myTransform.position + Vector3.up * MAX.WORLDRADIUS, -myTransform.right);
		if (ax.z > 0)
			ax.z *= -1;
		myTransform.forward = ax;
		this.collider.enabled = true;

		duration = 0;
		axis = myTransform.right;
		myTransform.localScale = Vector3.one * 2;
	}
	public void Erase()
	{
		erase = true;
		this.collider.enabled = false;
		StartCoroutine(EraseStart());
	}
	IEnumerator EraseStart()
	{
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

		// Above z = 10 the timer does not run, so the 3-second life starts at the bend.
		if (myTransform.position.z > 10)
		{
			myTransform.RotateAround(-Vector3.up * MAX.WORLDRADIUS, axis, speed * Time.deltaTime);
		}
		else if (myTransform.position.z > -14)
		{
			if (!refraction)
			{
				refraction = true;
				// The sideways shift mixes a random value with -0.1 * x, which biases it toward x
				// = 0. At x = 10 with a random 0.5 it adds -0.5 * right, and the forward setter
				// renormalises the sum.
				myTransform.forward += Vector3.right * (Random.Range(-1f, 1f) - myTransform.position.x * 0.1f);
				myTransform.localScale = Vector3.one;
				axis = myTransform.right;
			}
			if (duration < 3f)
			{
				duration += Time.deltaTime;
				myTransform.RotateAround(-Vector3.up * MAX.WORLDRADIUS, axis, speed * 3 * Time.deltaTime);
			}
			else
				DestroyObj();
		}
		else
			DestroyObj();
	}
}
