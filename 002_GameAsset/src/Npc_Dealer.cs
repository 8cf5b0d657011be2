/*
 * Drives an NPC that trails behind the player. Each frame it eases toward a point 3 units behind
 * the player's last position, flattened to the ground. When a trigger hit happens, it asks the
 * in-game UI through HitNpc whether the hit counts. If HitNpc returns false, the NPC flashes its
 * material and turns its collider off for three seconds. If it returns true, the collider stays
 * off and the die_npc animation plays.
 */
using UnityEngine;
using System.Collections;

public class Npc_Dealer : MonoBehaviour {

	Transform		myTransform;
	Material		myMaterial;

	Color			originColor;

	UI_ingame 		script_ui;
	Cha_Control		script_cha;

	void Awake () {
		myTransform = transform;

		script_ui = GameObject.FindWithTag ("ui").GetComponent <UI_ingame> ();
		script_cha = GameObject.FindWithTag ("Player").GetComponent <Cha_Control> ();

		// This expects a renderer on the second child. When that material is null, only the
		// collider pause runs on a hit.
		myMaterial = transform.GetChild (1).renderer.material;
	}
	
	void Start () {
	
	}
	
	
	// --------------------------------------------------
	// UNITY : 찰다닥 콜리전
	// --------------------------------------------------
	void OnTriggerEnter ( Collider _other ) {

		if ( !script_ui.HitNpc () ) {
			if ( myMaterial != null )
				StartCoroutine ( ColorChange() );
			StartCoroutine ( ColliderReset() );
		} else {
			collider.enabled = false;
			animation.Play ( "die_npc" );
		}
		
	}
	
	
	// --------------------------------------------------
	// USER DEF : 9.10 추가
	// --------------------------------------------------
	IEnumerator ColliderReset () {
		collider.enabled = false;
		yield return new WaitForSeconds( 3f );
		collider.enabled = true;
	}
	
	IEnumerator ColorChange () {
        // Raises _LightPower to 4 for 0.1 seconds, then sets it back to 1.
        myMaterial.SetFloat("_LightPower", 4);
		yield return new WaitForSeconds( 0.1f );
		myMaterial.SetFloat("_LightPower", 1);
	}
	
	
	// --------------------------------------------------
	// UNITY : Target
	// --------------------------------------------------
	void Update () {
		
		Vector3 targetPos = script_cha.GetLastChaPos ();
		targetPos.z -= 3f;
		targetPos.y = 0f;

		// The Lerp factor of deltaTime times 4 closes a share of the gap each frame, so the NPC
		// slows as it nears the target.
		myTransform.position = Vector3.Lerp ( myTransform.position, targetPos, Time.deltaTime * 4f );
		// Adding 10 units of forward to the look vector keeps the NPC facing mostly forward, so
		// sideways offsets only tilt it slightly.
		myTransform.rotation = Quaternion.Lerp ( 
								myTransform.rotation, 
								Quaternion.LookRotation ( targetPos - myTransform.position + Vector3.forward * 10f ),
								Time.deltaTime * 3f
		);

	}

}
