using UnityEngine;
using System.Collections;

/// <summary>
/// Throws out pieces (meshes) of what the user just got - gold, cash, coins, stones, diamonds or
/// happy points - from this object's place; each piece flies up, falls and hides.
/// </summary>
public class Emitter_mesh : MonoBehaviour {
	public Transform gold;
	public Transform cash;
	public Transform coin;
	/// <summary> One piece per stone type. </summary>
	public Transform[] stone = new Transform[0];
	public Transform diamond;
	public Transform happyPoint;
	public float duration = 1f;

	public void EmitOn_Gold (int _amount) { Emit(gold, _amount); }
	public void EmitOn_Cash (int _amount) { Emit(cash, _amount); }
	public void EmitOn_Coin (int _amount) { Emit(coin, _amount); }
	public void EmitOn_Diamond (int _amount) { Emit(diamond, _amount); }
	public void EmitOn_HappyPoint (int _amount) { Emit(happyPoint, _amount); }

	public void EmitOn_Stone (int _type, int _amount) {
		if (_type >= 0 && _type < stone.Length)
			Emit(stone[_type], _amount);
	}

	void Emit (Transform _piece, int _amount) {
		if (_piece == null)
			return;
		for (int i=0; i<_amount; ++i)
		{
			Transform piece = (Transform)Instantiate(_piece, transform.position, Quaternion.identity);
			piece.parent = transform;
			StartCoroutine(Fly(piece, new Vector3(Random.Range(-1f, 1f), Random.Range(2f, 3f), 0f)));
		}
	}

	IEnumerator Fly (Transform _piece, Vector3 _velocity) {
		float time = 0;
		while (time < duration)
		{
			yield return null;
			time += Time.deltaTime;
			_velocity += -Vector3.up * 6f * Time.deltaTime;
			_piece.position += _velocity * Time.deltaTime;
		}
		Destroy(_piece.gameObject);
	}
}
