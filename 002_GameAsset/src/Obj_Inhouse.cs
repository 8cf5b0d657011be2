/*
 * Links a house object to at most one character, held as a Transform. Callers can fetch that
 * character's Cha_AI_House component, ask whether it is in auto action, or release it so it picks
 * a new random action. A holder that leaves clears the link itself.
 */
using UnityEngine;

public class Obj_Inhouse : MonoBehaviour {

	// --------------------------------------------------
	// 주인 캐릭터 관련
	// --------------------------------------------------
	Transform		interactedCha;
	public int		objCollisionType;		// 1: 길 막음  0: 길 안 막음
	public bool		moveOn = true;			// 플레이어 근처에 가면 체크가 켜짐
	public string	aniName = "idle3";
	public float	activeDistance = 0.2f;
	public bool		stareObj = true;		// 오브젝트 보고 멈춤


	void Awake () {
	}
	
	public Cha_AI_House GetInteractedPlayer () {
		if ( interactedCha == null )
			return null;

		Cha_AI_House comp = interactedCha.GetComponent <Cha_AI_House> ();
		return comp;
	}

	// 가능
	public bool IsReadyWork () {
		if ( interactedCha == null )
			return false;

		Cha_AI_House comp = interactedCha.GetComponent <Cha_AI_House> ();
		// The held character must carry a Cha_AI_House component.
		return comp.GetAutoAction ();
	}

	public void SendDetachObject () {
		if ( interactedCha == null )
			return;

		Cha_AI_House comp = interactedCha.GetComponent <Cha_AI_House> ();
		// The link is cleared before JudgeRandomAction. This means a character without the
		// component is still released.
		SetInteracted ( null );
		if ( comp != null ) {
			comp.JudgeRandomAction ();
		}
	}
	

	public void SetInteracted ( Transform target ) {

		interactedCha = target;

	}

	public void LeavingObject ( Transform target ) {
		// Only the current holder can clear the link. A leave from any other transform is ignored.
		if ( target == interactedCha ) {
			SetInteracted ( null );
		}
	}
	
}
