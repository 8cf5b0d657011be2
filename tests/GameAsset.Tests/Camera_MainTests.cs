/*
 * Checks Camera_Main: after SetPosX with x 6 it must settle at x 6 and height 25 within 3 s, and
 * after ZoomCam on a knight at (-4, 0, 2) with offset (1, 2, 5) it must end within 0.01 of (-3, 2,
 * 7).
 */
using UnityEngine;
using Xunit;

public class Camera_MainTests
{
	[Fact]
	public void FollowsTheGroupSidewaysThenZoomsOnAKnight()
	{
		EngineHost.Reset();
		var cam = new GameObject("Main Camera").AddComponent<Camera_Main>();

		cam.SetPosX(Vector3.right * 6f);
		EngineHost.Run(3f);
		Assert.Equal(6f, cam.transform.position.x, 1);
		Assert.Equal(25f, cam.transform.position.y, 1);

		var knight = new GameObject("knight").transform;
		knight.position = new Vector3(-4f, 0f, 2f);
		cam.ZoomCam(true, new Vector3(1f, 2f, 5f), Vector3.zero, knight, knight, 3f, 1f);
		EngineHost.Run(4f);
		Assert.True(Vector3.Distance(knight.position + new Vector3(1f, 2f, 5f), cam.transform.position) < 0.01f);
	}
}
