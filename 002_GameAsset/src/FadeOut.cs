/*
 * Shrinks this object's scale evenly once it is enabled, optionally after a delay, then
 * deactivates it and restores its original scale so it can be reused.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {
	
	public float delay = 0;
	public float speed = 3;
	Transform myTransform;
	Vector3 originScale;
	
	bool fadeStart;
	
	void Awake() {
		myTransform = transform;
		originScale = myTransform.localScale;
	}
	
	void OnEnable() {
		if ( delay > 0 ) {
			Invoke( "FadeStart",delay );
		}
		else {
			FadeStart();
		}
	}
	
	void FadeStart() {
		fadeStart = true;
	}
	
	
	// Update is called once per frame
	void Update () {
		if ( fadeStart == true ) {
			// At speed 3, a scale of 1 drops below 0.1 after about 0.3 seconds.
			myTransform.localScale -= Vector3.one * Time.deltaTime * speed;
			
			if ( myTransform.localScale.x < 0.1f ) {
				gameObject.SetActive(false);
				myTransform.localScale = originScale;
				fadeStart = false;
			}
		}
	}
}
