using System;
using System.IO;
using TalvoLio;
using UnityEngine;
using Xunit;

/// <summary>
/// The play through the host's scenes, as the frame loop runs them.
/// </summary>
public class PlayTests
{
	// A new player, offline: the engine's world, saved data of its own, the host's table and the managers' defaults.
	static void NewUser()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		Crypto.SetDefaultKey();
		SceneManager.Instance.InitDefaultData(false);
	}

	// A finger pressed at fromX, moved to toX over ten frames and lifted.
	static void Drag(float fromX, float toX)
	{
		Input.mousePosition = new Vector3(fromX, Screen.height * 0.5f, 0f);
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(fromX + (toX - fromX) * i / 10f, Screen.height * 0.5f, 0f);
			EngineHost.Step();
		}
		Input.SetMouseButton(0, false);
		EngineHost.Run(1f);
	}

	[Fact]
	public void TheHouseCameraFollowsDragsWithinItsLimits()
	{
		NewUser();
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(3f);
		Camera_Main_House cam = Camera.main.GetComponent<Camera_Main_House>();

		Drag(Screen.width * 0.5f, Screen.width * 0.9f);
		Assert.True(cam.dx > 0f);

		// Far to the right, then far to the left: the camera stops at x 108 and, with fewer than three
		// knights, at -40 (on release it settles where the main knight walks, just inside the limit).
		for (int i = 0; i < 20; i++) Drag(Screen.width * 0.1f, Screen.width * 0.9f);
		Assert.InRange(cam.dx, 100f, 108f);
		for (int i = 0; i < 40; i++) Drag(Screen.width * 0.9f, Screen.width * 0.1f);
		Assert.InRange(cam.dx, -40f, -35f);
	}
}
