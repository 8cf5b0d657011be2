/*
 * Checks BulletObj under EngineHost: SetBullet must put the shot on layer 18, and once shown the
 * shot must pass its bulletStat to the named method on the Player-tagged object after its delay,
 * then hide after its duration.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BulletObjTests
{
	// Stands for the player's character, which takes the hits the bullet sends.
	class HitTaker : MonoBehaviour
	{
		public readonly List<bulletStat> hits = new List<bulletStat>();
		void TakeHit(bulletStat stat) { hits.Add(stat); }
	}

	[Fact]
	public void SendsItsStatToThePlayerAfterItsDelayThenHides()
	{
		EngineHost.Reset();
		var player = new GameObject("player") { tag = "Player" };
		HitTaker taker = player.AddComponent<HitTaker>();
		var shot = new GameObject("shot");
		shot.SetActive(false);
		var bullet = shot.AddComponent<BulletObj>();
		bullet.delay = 0.5f;
		bullet.duration = 1f;
		bullet.methodName = "TakeHit";
		var stat = new bulletStat { _isEnemyBullet = true };
		bullet.SetBullet(stat);
		Assert.Equal(18, shot.layer);

		shot.SetActive(true);
		// 0.4 s is under the 0.5 s delay, so no hit yet; by 0.6 s there must be exactly one hit,
		// carrying the same stat object.
		EngineHost.Run(0.4f);
		Assert.Empty(taker.hits);
		EngineHost.Run(0.2f);
		Assert.Same(stat, Assert.Single(taker.hits));
		Assert.True(shot.activeSelf);

		EngineHost.Run(1f);
		Assert.False(shot.activeSelf);
	}
}
