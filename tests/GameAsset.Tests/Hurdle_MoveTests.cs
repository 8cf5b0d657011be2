/*
 * Checks that Hurdle_Move subtracts each bullet's damage from hp, and is destroyed one frame after
 * its hp runs out.
 */
using UnityEngine;
using Xunit;

public class Hurdle_MoveTests
{
	[Fact]
	public void TakesEachHitsDamageAndBreaksWhenItsHpIsGone()
	{
		EngineHost.Reset();
		var hurdle = new GameObject("hurdle").AddComponent<Hurdle_Move>();
		hurdle.hp = 100;

		Assert.Equal(60, hurdle.BulletHit(new bulletStat { _damage = 60 }));
		EngineHost.Step();
		Assert.True(hurdle != null);

		Assert.Equal(60, hurdle.BulletHit(new bulletStat { _damage = 60 }));
		EngineHost.Step();
		// 100 - 60 - 60 leaves -20, so the second hit breaks it; after the Step, Unity's
		// overloaded == makes the destroyed component compare equal to null.
		Assert.True(hurdle == null);
	}
}
