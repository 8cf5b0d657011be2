/*
 * Checks SkillBlob: it stays hidden until SetInit is called, then floats above its owner with
 * three orb clones circling it, and Absorb and AddOrb hide and show one orb at a time.
 */
using UnityEngine;
using Xunit;

public class SkillBlobTests
{
	static SkillBlob MakeBlob(out Transform owner)
	{
		EngineHost.Reset();
		owner = new GameObject("owner").transform;
		owner.position = new Vector3(3f, 0f, 0f);
		var blob = new GameObject("blob").AddComponent<SkillBlob>();
		// The orb here is a template; SetInit clones it, which is why the orbs are found by the
		// name "orb(Clone)".
		blob.orb = new GameObject("orb").transform;
		return blob;
	}

	[Fact]
	public void SetInitMakesThreeOrbsThatGatherRoundTheOwner()
	{
		SkillBlob blob = MakeBlob(out Transform owner);
		blob.SetInit(owner);
		EngineHost.Run(5f);

		// After settling, the blob sits exactly one unit above the owner.
		Assert.Equal(owner.position + Vector3.up, blob.transform.position);
		int orbs = 0;
		foreach (Object o in Object.FindObjectsOfType(typeof(Transform)))
		{
			var orb = (Transform)o;
			if (orb.name != "orb(Clone)") continue;
			orbs++;
			// Each orb trails its slot, 4 units out from the turning blob.
			Assert.InRange(Vector3.Distance(orb.position, blob.transform.position), 3.5f, 4.01f);
		}
		Assert.Equal(3, orbs);
	}

	[Fact]
	public void AbsorbHidesTheNewestOrbAndAddOrbShowsItAgain()
	{
		SkillBlob blob = MakeBlob(out Transform owner);
		blob.SetInit(owner);
		EngineHost.Step();
		// Counts the active transforms, so each hidden or shown orb changes the count by exactly
		// one.
		int Shown() => Object.FindObjectsOfType(typeof(Transform)).Length;
		int before = Shown();

		blob.Absorb(null);
		Assert.Equal(before - 1, Shown());

		blob.AddOrb();
		Assert.Equal(before, Shown());
	}

	[Fact]
	public void HidesItselfUntilSetUp()
	{
		SkillBlob blob = MakeBlob(out Transform owner);
		EngineHost.Step();
		// With no SetInit, the blob deactivates itself within its first frame.
		Assert.False(blob.gameObject.activeSelf);
	}
}
