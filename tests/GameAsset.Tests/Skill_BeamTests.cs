/*
 * Checks Skill_Beam's lifetime: MagicStart lifts it to y = 2, it grows while active, and then it
 * shrinks, turns off its collider and deactivates itself.
 */
using UnityEngine;
using Xunit;

public class Skill_BeamTests
{
	[Fact]
	public void RisesGrowsForItsTimeThenShrinksAway()
	{
		EngineHost.Reset();
		var beamObject = new GameObject("beam");
		Collider hit = beamObject.AddComponent<SphereCollider>();
		var beam = beamObject.AddComponent<Skill_Beam>();

		beam.MagicStart();
		Assert.Equal(2f, beamObject.transform.position.y);

		// At 1.4 seconds the beam is still active and its scale is above 1.05. By 2.9 seconds it
		// has ended.
		EngineHost.Run(1.4f);
		Assert.True(beamObject.transform.localScale.x > 1.05f);
		Assert.True(beamObject.activeSelf);

		EngineHost.Run(1.5f);
		Assert.False(beamObject.activeSelf);
		Assert.False(hit.enabled);
		// The z scale is back to about 1, checked to one decimal place.
		Assert.Equal(1f, beamObject.transform.localScale.z, 1);
	}
}
