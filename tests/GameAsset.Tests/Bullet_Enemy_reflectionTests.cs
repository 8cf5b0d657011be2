/*
 * Checks Bullet_Enemy_reflection under EngineHost: a bullet started at z 5 must move toward lower
 * z at a constant distance from WorldCentre, still be active at 0.5 s and be hidden by 3 s; one
 * started at x 13 must be at x 12.01 or less after one frame; after Erase it must stop colliding,
 * shrink in place and be hidden by 0.5 s.
 */
using UnityEngine;
using Xunit;

public class Bullet_Enemy_reflectionTests
{
	/// <summary>
	/// Height is measured from this point, MAX.WORLDRADIUS below the origin, and must stay the same
	/// to two decimals.
	/// </summary>
	static readonly Vector3 WorldCentre = -Vector3.up * MAX.WORLDRADIUS;

	static GameObject Shoot(Vector3 from)
	{
		EngineHost.Reset();
		var bullet = new GameObject("bullet");
		bullet.SetActive(false);
		bullet.transform.position = from;
		bullet.AddComponent<SphereCollider>();
		bullet.AddComponent<Bullet_Enemy_reflection>();
		bullet.SetActive(true);
		return bullet;
	}

	[Fact]
	public void TravelsOverTheGroundTowardThePlayerAndGoesPastIt()
	{
		GameObject bullet = Shoot(new Vector3(0f, 0f, 5f));
		float startZ = bullet.transform.position.z;
		float height = Vector3.Distance(bullet.transform.position, WorldCentre);

		EngineHost.Run(0.5f);
		Assert.True(bullet.transform.position.z < startZ);
		Assert.Equal(height, Vector3.Distance(bullet.transform.position, WorldCentre), 2);
		Assert.True(bullet.activeSelf);

		EngineHost.Run(2.5f);
		Assert.False(bullet.activeSelf);
	}

	[Fact]
	public void TurnsBackFromTheSideWall()
	{
		GameObject bullet = Shoot(new Vector3(13f, 0f, 5f));

		EngineHost.Step();
		Assert.True(bullet.transform.position.x <= 12.01f);
	}

	[Fact]
	public void EraseStopsItsHitShrinksAndHidesIt()
	{
		GameObject bullet = Shoot(new Vector3(0f, 0f, 5f));
		bullet.GetComponent<Bullet_Enemy_reflection>().Erase();
		Assert.False(bullet.collider.enabled);
		Vector3 at = bullet.transform.position;

		EngineHost.Run(0.2f);
		Assert.True(bullet.transform.localScale.x < 1f);
		Assert.Equal(at, bullet.transform.position);

		EngineHost.Run(0.3f);
		Assert.False(bullet.activeSelf);
	}
}
