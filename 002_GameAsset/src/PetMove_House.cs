/*
 * Makes a lobby pet follow its character. Each frame it aims 2 units to the side it already stands
 * on, 1 up and 2 back from the character, and eases toward that point. If given, a shadow is kept
 * under it at height 0.2 and is destroyed with it.
 */
using UnityEngine;

public class PetMove_House : MonoBehaviour {

	Animation		myAnimation;
	Transform		myTransform;

	Transform		cha;
	Transform		shadow;

	int				cur_dx = 2;
	int				dx = 2;


	void Awake () {
		myAnimation = animation;
		myTransform = transform;

		myTransform.localScale *= 0.8f;
	}
	
	
	void Start () {
		myAnimation ["run"].speed = 0.3f;
	}

	public void SetCha ( Transform _cha ) {
		cha = _cha;
	}

	public void SetShadow ( Transform _shadow ) {
		shadow = _shadow;
	}

	public void DestroyObj () {
		if ( shadow != null )
			Destroy ( shadow.gameObject );
		
		Destroy ( gameObject );
	}

	/// <summary>
	/// Update overwrites cur_dx from dx every frame once a character is set, so this value lasts at
	/// most one frame.
	/// </summary>
	public void SetDx ( int _dx ) {
		cur_dx = _dx;
	}
	
	
	void Update () {
		if ( cha == null )
			return;
		

		if ( myTransform.position.x > cha.position.x ) {
			cur_dx = dx;
		} else {
			cur_dx = -dx;
		}
		

		Vector3 targetPos = ( cha.position + new Vector3 ( 0f, 1f, -2f ) ) + Vector3.right * cur_dx;
		Vector3 dirVec = targetPos - myTransform.position;
		// The sideways gap is reused as extra height, so the pet arcs upward while crossing sides.
		// It only turns toward its path while that gap exceeds 1.
		float dy = Mathf.Abs ( dirVec.x );

		myTransform.position = Vector3.Lerp (
			myTransform.position, targetPos + Vector3.up * dy, Time.deltaTime * 3f
		);

		if ( dy > 1f ) {
			myTransform.rotation = Quaternion.Lerp ( myTransform.rotation, Quaternion.LookRotation ( dirVec ), Time.deltaTime * 5f );
		} else {
			myTransform.rotation = Quaternion.Lerp ( myTransform.rotation, Quaternion.identity, Time.deltaTime * 5f );
		}

		Vector3 shadowPos = myTransform.position;
		shadowPos.y = 0.2f;

		
		if ( shadow != null )
			shadow.position = shadowPos;

		
	}
}
