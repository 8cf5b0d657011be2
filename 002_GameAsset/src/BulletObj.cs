/*
 * After delay on each enable, sends the current bulletStat to the Player-tagged object via the
 * named method, then deactivates after duration. SetBullet replaces the stat and puts enemy
 * bullets on layer 18.
 */
using UnityEngine;
using System.Collections;

public class BulletObj : MonoBehaviour {
	public float delay;
	GameObject cha;
	public string methodName;
	public float duration = 1f;
	bulletStat myBulletStat = new bulletStat();
	// Use this for initialization
	void Awake () {
		cha = GameObject.FindWithTag("Player");
	}
	
	void OnEnable () {
		StartCoroutine(FireOn());
	}
	IEnumerator FireOn(){
		yield return new WaitForSeconds(delay);
		cha.SendMessage(methodName, myBulletStat);
		yield return new WaitForSeconds(duration);
		gameObject.SetActive(false);
	}
	public void SetBullet(bulletStat _myStat){
		myBulletStat = _myStat;
		if (myBulletStat._isEnemyBullet){
			gameObject.layer = 18;
		}
	}
}
