/*
 * Grows a beam toward 1.1 scale for 1.5 seconds, then collapses it and hides it. While it is
 * active, overlaps are hit again every 0.1 seconds.
 */
using UnityEngine;

public class Skill_Beam : MonoBehaviour {
	float duration=0;
	bool shootOn = false;
	Transform myTransform;
    Collider mycollider;
	void Awake()
	{
		myTransform = this.transform;
        mycollider = collider;
	}
	public void MagicStart()
	{
		duration = 1.5f;
		myTransform.localScale = Vector3.one;
		myTransform.position += Vector3.up*2;
		shootOn = true;
        InvokeRepeating("RepeatDamage", 0.1f, 0.1f);
	}
    void RepeatDamage()
    {
        // Turning the collider off and on lets overlapping objects register a new contact each
        // tick.
        mycollider.enabled = false;
        mycollider.enabled = true;
    }
	void Update()
	{
		if(shootOn==false)
		{
			return;
		}
		if(duration < 0)
		{
			// Lerping toward Vector3.forward shrinks x and y toward 0 while z goes to 1; the beam
			// ends once x drops below 0.1.
			myTransform.localScale = Vector3.Lerp( myTransform.localScale , Vector3.forward,Time.deltaTime*5);
			if(myTransform.localScale.x < 0.1f)
			{
				this.gameObject.SetActive(false);
				shootOn = false;
                CancelInvoke("RepeatDamage");
                mycollider.enabled = false;
            }
		}
		else
		{
			myTransform.localScale = Vector3.Lerp( myTransform.localScale , Vector3.one*1.1f,Time.deltaTime*5);
			duration -= Time.deltaTime;
		}
	}
}
