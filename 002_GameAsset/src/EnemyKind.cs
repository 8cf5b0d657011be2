/*
 * Integer enemy category codes, with summon at 0 and the boss kinds at 10 and above.
 */
using UnityEngine;

public static class EnemyKind 
{
	public const int normal = 1;
	public const int middle = 2;
	public const int boss_normal = 10;
	public const int boss_special = 1000;
	public const int boss_raid = 1100;
	public const int flying = 5;
	public const int summon = 0;
}
