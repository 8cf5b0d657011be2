/*
 * Checks that FollowTargetPos takes its target's world position every frame. The target sits 2
 * along local z of a holder at x 10 turned 90° about y, which puts it at (12, 0, 0); moving the
 * holder to (0, 5, 0) must move the follower to (2, 5, 0).
 */
using UnityEngine;
using Xunit;

public class FollowTargetPosTests
{
	[Fact]
	public void TakesTheTargetsWorldPositionEachFrame()
	{
		EngineHost.Reset();
		var holder = new GameObject("holder");
		holder.transform.position = new Vector3(10f, 0f, 0f);
		holder.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		var target = new GameObject("target").transform;
		target.parent = holder.transform;
		target.localPosition = new Vector3(0f, 0f, 2f);
		var follower = new GameObject("follower").AddComponent<FollowTargetPos>();
		follower.target = target;

		EngineHost.Step();
		Assert.True(Vector3.Distance(new Vector3(12f, 0f, 0f), follower.transform.position) < 1e-4f);

		holder.transform.position = new Vector3(0f, 5f, 0f);
		EngineHost.Step();
		Assert.True(Vector3.Distance(new Vector3(2f, 5f, 0f), follower.transform.position) < 1e-4f);
	}
}
