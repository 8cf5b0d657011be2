/*
 * Checks Bullet_Enemy_refraction started at z 10.2: its scale must be 2 on activation and after
 * one frame, back to 1 within the next 0.1 s while it stays active, and the bullet must be hidden
 * 3 s later.
 */
using UnityEngine;
using Xunit;

public class Bullet_Enemy_refractionTests
{
	[Fact]
	public void FliesLargeUntilItBendsOnceThenGoesNormalSize()
	{
		EngineHost.Reset();
		var bullet = new GameObject("bullet");
		bullet.SetActive(false);
		bullet.transform.position = new Vector3(0f, 0f, 10.2f);
		bullet.AddComponent<SphereCollider>();
		bullet.AddComponent<Bullet_Enemy_refraction>();
		bullet.SetActive(true);
		Assert.Equal(Vector3.one * 2f, bullet.transform.localScale);

		EngineHost.Step();
		Assert.Equal(Vector3.one * 2f, bullet.transform.localScale);

		EngineHost.Run(0.1f);
		Assert.Equal(Vector3.one, bullet.transform.localScale);
		Assert.True(bullet.activeSelf);

		EngineHost.Run(3f);
		Assert.False(bullet.activeSelf);
	}
}
