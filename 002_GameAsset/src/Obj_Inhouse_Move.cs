/*
 * Plays an enter animation when a collider enters this trigger and an exit animation when one
 * leaves, both at aniSpeed. An empty name turns that side off.
 */
using UnityEngine;

public class Obj_Inhouse_Move : MonoBehaviour {

	public string	enterAni = string.Empty;
	public string	exitAni = string.Empty;
	public float	aniSpeed = 0.3f;

	void Start () {
		if ( enterAni != string.Empty )
			animation[enterAni].speed = aniSpeed;

		if ( exitAni != string.Empty )
			animation[exitAni].speed = aniSpeed;
	}

	void OnTriggerEnter () {
		if ( enterAni != string.Empty )
			animation.Play ( enterAni );
	}

	void OnTriggerExit () {
		if ( exitAni != string.Empty )
			animation.Play ( exitAni );
	}

}
