/*
 * Keeps up to five orbs circling a target. SetInit starts three, and AddOrb and Absorb show or
 * hide the last one. Update spins a set of anchor points while each orb eases toward its anchor.
 */
using UnityEngine;

public class SkillBlob : MonoBehaviour {
	Transform target;
	Transform myTransform;
	public Transform orb;
	
	private Transform[] c_orb = new Transform[5];
	private Transform[] orbPos = new Transform[5];
	int maxOrb = 0;
	bool setOn = false;
	void Awake()
	{
		myTransform = this.transform;
	}
	public void SetInit(Transform _parent)
	{
		this.target = _parent;
		this.AddOrb();
		this.AddOrb();
		this.AddOrb();
		setOn = true;
	}
	public void AddOrb()
	{
		// Slots are reused after Absorb; the arrays hold five entries, so at most five orbs can be
		// active.
		if(c_orb[maxOrb] != null)
		{
			c_orb[maxOrb].gameObject.SetActive(true);
		}
		else
		{
			c_orb[maxOrb] = (Transform)Instantiate(orb,Vector3.zero,Quaternion.identity);
			GameObject g = new GameObject("aaaaaa");
			orbPos[maxOrb] = g.transform;
			orbPos[maxOrb].parent = myTransform;
		}
		maxOrb ++;
		this.ArrangeOrb();
	}
	void ArrangeOrb()
	{
		for(int i=0 ; i<maxOrb ; i++)
		{
			orbPos[i].position = myTransform.position + (Vector3.forward * 4);
			// Integer angle step: with three orbs, 360/3 places the anchors at 0, 120 and 240
			// degrees, at radius 4.
			orbPos[i].RotateAround(myTransform.position,Vector3.up,(360/maxOrb)*i);
		}
	}
	public void Absorb(Transform _target)
	{
		if(maxOrb <= 0)
		{
			return;
		}
		maxOrb --;
		// The slot is only hidden, so AddOrb reactivates the same orb later.
		c_orb[maxOrb].gameObject.SetActive(false);
		if(maxOrb>0)
		{
			this.ArrangeOrb();
		}
	}
	void Update()
	{
		if(setOn == false)
		{
			this.gameObject.SetActive(false);
			return;
		}
		myTransform.Rotate( Vector3.up*Time.deltaTime*40 );
		myTransform.position = target.position + Vector3.up;
		for(int i=0 ; i<maxOrb ; i++)
		{
			// Orbs are not children of the rotating anchors, so they trail behind; later orbs ease
			// faster (speed 2+i).
			c_orb[i].position = Vector3.Lerp(c_orb[i].position,orbPos[i].position,Time.deltaTime*(2+i));
		}
	}
}
