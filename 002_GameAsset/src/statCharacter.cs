using UnityEngine;

/// <summary>
/// What the stage screen (UI_ingame) keeps for one fighter: its hp, defence and ultimate charge,
/// and its portrait with the hp and ultimate gauges.
/// </summary>
public class statCharacter
{
	public bool _life;
	public bool _isEnemy;
	public float _hp;
	public float _maxhp;
	public int _defence;
	public float _attackRate;
	public float _ultimateRate;
	/// <summary> The ultimate's charge; 1 is full. </summary>
	public float _skillPoint;
	/// <summary> The last damage taken. </summary>
	public int _damage;
	/// <summary> The damage of the repeating ground hit (mode 20); 0 until that loop starts. </summary>
	public float _grDamage;
	public Transform _portrait;
	public UIProgressBar _gauge_hp;
	public UISprite _gauge_ultimate;
}
