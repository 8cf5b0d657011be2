/*
 * Drives a stage pet that follows its character and fires pooled bullets on a cycle. InitPet,
 * called from Pet_Control, sets the facing, picks a bullet prefab from the player's pet boost
 * abilities, builds the shared bulletStat and starts the first cycle. Each cycle counts down a
 * delay while the character has a target. The pet then rises 12 units above the character, swells
 * to 1.5 times its size and snaps back. Next it reuses an inactive bullet or clones a new one,
 * fires it from its position, and schedules the next cycle. DestroyObj removes the shadow, every
 * pooled bullet and the pet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetMove_Stage : MonoBehaviour {
	
	Animation		myAnimation;
	Transform		myTransform;
	
	Transform		cha;
	Transform		shadow;
	GameObject      bullet;
	float			attackRate;
    private			Cha_Control 		script_cha;
    private         bulletStat    myBulletStat;
	List <Transform>	c_bullet = new List <Transform> ();

	int				cur_dx = 2;
	int				dx = 2;
	/// <summary>
	/// The facing used when the pet is near its target. InitPet makes it length 3, pointing
	/// backward for enemy pets.
	/// </summary>
	Vector3			originDir = Vector3.forward;

	float			speed = 3f;
	bool			shootOn;
	Vector3			originScale;
	
	void Awake () {
		myAnimation = animation;
		myTransform = transform;
		
		myTransform.localScale *= 0.8f;

        script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
	}
	
	
	void Start () {
		myAnimation ["run"].speed = 0.3f;
		originScale = myTransform.localScale;
	}
	
	public void InitPet ( bool _isEnemy, int _chaIndex, int _grade, TalvoLio.KnightPlayer _player,Transform _shadow ) {

		if ( _isEnemy ) {
			originDir = -Vector3.forward * 3f;
		} else {
			originDir = Vector3.forward * 3f;
		}

		cha = _player.body;


		float petAttackBoostMelee = _player.GetAbilityValue (TalvoLio.eAbilityType.pet_attack_boost_melee);
		float petAttackBoostRange = _player.GetAbilityValue (TalvoLio.eAbilityType.pet_attack_boost_range);
		float petAttackBoostGun = _player.GetAbilityValue (TalvoLio.eAbilityType.pet_attack_boost_gun);
		float petAttackBoostMagic = _player.GetAbilityValue (TalvoLio.eAbilityType.pet_attack_boost_magic);

		string petBulletPrefix = "bullet_pet_1_";

		// The first positive boost wins, checked in melee, range, gun, magic order. With no
		// positive boost, the melee prefix stays.
		if ( petAttackBoostMelee > 0f ) {
			petBulletPrefix = "bullet_pet_1_";
		} else if ( petAttackBoostRange > 0f ) {
			petBulletPrefix = "bullet_pet_2_";
		} else if ( petAttackBoostGun > 0f ) {
			petBulletPrefix = "bullet_pet_3_";
		} else if ( petAttackBoostMagic > 0f ) {
			petBulletPrefix = "bullet_pet_4_";
		}

		// For example, attackUI 200 with boosts totalling 15 gives (int)(200 * 15 * 0.01) = 30
		// damage.
		int petAttack = (int)((int)_player.attackUI * (petAttackBoostMelee + petAttackBoostRange + petAttackBoostGun + petAttackBoostMagic) * 0.01f);
		attackRate = _player.GetAbilityValue (TalvoLio.eAbilityType.pet_attackRate_boost);
		shadow = _shadow;
		// Clamping keeps the grade between 1 and 5, so it always names one of five prefab
		// variants.
		_grade = Mathf.Clamp ( _grade, 1, 5 );
		
		bullet = Resources.Load ( "BulletPet/" + petBulletPrefix + _grade.ToString () ) as GameObject;

        myBulletStat = new bulletStat();
        myBulletStat._initPower = petAttack;
        myBulletStat._damage = petAttack;
        myBulletStat._chaIndex = (short)_chaIndex;
        myBulletStat._isEnemyBullet = _isEnemy;
        // Every pet bullet is marked as a PvP bullet.
        myBulletStat._isPvpBullet = true;

        // Creates one pooled bullet before the first cycle.
        SetBullet();

		// The -3 shortens only the first wait.
		ActionStart ( -3f );
	}


	Transform SetBullet () {
        Transform ObjBullet = (Transform)Instantiate(bullet.transform);

        ObjBullet.GetComponent<Bullet_Pet1>().SetBullet(myBulletStat);

		c_bullet.Add ( ObjBullet );
		return ObjBullet;
	}


	public void DestroyObj () {
		if ( shadow != null )
			Destroy ( shadow.gameObject );

		// 할당해 놓은 보조탄환 모두 삭제한다.
		for ( int i = 0; i < c_bullet.Count; i++  ) {
			Destroy ( c_bullet [i].gameObject );
		}
		
		Destroy ( gameObject );

		
	}
	
	void ActionStart ( float _plusDelay ) {
		// With attackRate 1 and no extra delay, the wait is 3 to 4 seconds. A large attackRate is
		// held at the 0.5 floor.
		float delay = UnityEngine.Random.Range ( 4f, 5f ) - attackRate + _plusDelay;
		delay = Mathf.Max ( delay, 0.5f );

		StartCoroutine ( ActionStartLoop ( delay) );
	}
	
	IEnumerator ActionStartLoop ( float _delay ) {

		while ( _delay > 0f ) {
			// Time runs down in 0.1 second steps only while GetTargetObj finds a target for this
			// pet's character index. Otherwise the loop waits a frame without counting.
			if ( script_cha.GetTargetObj( myBulletStat._chaIndex) != null ) {
				_delay -= 0.1f;
				yield return new WaitForSeconds ( 0.1f );
			} else {
				yield return null;
			}
		}



		// While shootOn is set, Update skips the follow logic, so the rise and grow steps control
		// the transform alone.
		shootOn = true;
		
		Vector3		actionPos = myTransform.position;
		actionPos.y = cha.position.y + 12f;
		
		// Eases upward until the pet is within 1 unit of the target height.
		while ( ( actionPos.y - myTransform.position.y ) > 1f ) {
			myTransform.position = Vector3.Lerp ( myTransform.position, actionPos, Time.deltaTime * 6f );
			yield return null;
		}
		
		
		Vector3	targetScale = originScale * 1.5f;
		
		
		while ( myTransform.localScale.x < targetScale.x ) {
			myTransform.localScale += Vector3.one * Time.deltaTime * 1f;
			yield return null;
		}
		
		myTransform.localScale = originScale;
		
		Transform curBullet = null;
		for ( int i = 0; i < c_bullet.Count; i++ ) {
			
			// An inactive bullet counts as free for reuse. The pool grows only when every bullet
			// is active.
			if ( !c_bullet [i].gameObject.activeInHierarchy ) {
				curBullet = c_bullet [i];
				break;
			}
		}
		
		if ( curBullet == null ) {
			curBullet = SetBullet ();
		}
		
		
		curBullet.position = myTransform.position;
		curBullet.gameObject.SetActive ( true );
		
		// Follow speed drops to 0.5 for half a second after firing, then returns to 3.
		speed = 0.5f;
		shootOn = false;
		
		yield return new WaitForSeconds ( 0.5f );
		speed = 3f;
		
		// Starts the next cycle with no extra delay. This chain of coroutines keeps running until
		// the pet is destroyed.
		ActionStart ( 0f );


	}
	
	
	void Update () {
		if ( cha == null )
			return;
		

		// The shadow is updated before the shootOn check, so it keeps following during an attack.
		if ( shadow != null ) {
			Vector3 shadowPos = myTransform.position;
			shadowPos.y = 0.2f;
			shadow.position = shadowPos;
		}
			
			
		if ( shootOn )
			return;
		
		
		if ( myTransform.position.x > cha.position.x ) {
			cur_dx = dx;
		} else {
			cur_dx = -dx;
		}
		
		if ( cha != null ) {

			Vector3 targetPos = ( cha.position + new Vector3 ( 0f, 2f, -2f ) ) + Vector3.right * cur_dx;
			Vector3 dirVec = targetPos - myTransform.position;
			float dy = Mathf.Abs ( dirVec.x );
			
			// The look direction keeps originDir's z, so the pet turns toward its side's forward
			// while moving sideways.
			dirVec.z = originDir.z;
			
			
			myTransform.position = Vector3.Lerp (
				myTransform.position, targetPos + Vector3.up * dy, Time.deltaTime * speed
			);

			if ( dy > 1f ) {
				myTransform.rotation = Quaternion.Lerp ( myTransform.rotation, Quaternion.LookRotation ( dirVec ), Time.deltaTime * 5f );
			} else {
				myTransform.rotation = Quaternion.Lerp ( myTransform.rotation, Quaternion.LookRotation ( originDir ), Time.deltaTime * 5f );
			}
		}
	}
}
