/*
 * Runs the UI_CI logo scene frame by frame. It checks that the first step shows the logo on a
 * black camera, and that LogIn is requested only after the tint has faded.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class UI_CITests
{
	[Fact]
	public void ShowsTheLogoFadesItAndAsksForTheLogInScene()
	{
		EngineHost.Reset();
		Host.SceneTable.Register();
		TextWriter console = Console.Out;
		var log = new StringWriter();
		// Scene requests show up in console output, so Console.Out is captured here and restored
		// in finally.
		Console.SetOut(log);
		try
		{
			EngineHost.LoadFirstScene("UI_CI");
			UI_CI logo = GameObject.Find("UI_CI").GetComponent<UI_CI>();
			// The logo is turned off first, so the assertion below proves the first step turns it
			// back on.
			logo.ci_global.SetActive(false);
			var mark = new GameObject("mark");
			mark.transform.parent = logo.ci_global.transform;
			// The added mesh's material is where the fade shows up, through its _TintColor alpha.
			Material look = mark.AddComponent<MeshRenderer>().material;

			EngineHost.Step();
			Assert.True(logo.ci_global.activeSelf);
			Assert.Equal(Color.black, Camera.main.backgroundColor);

			EngineHost.Run(1.4f);
			Assert.DoesNotContain("LogIn", log.ToString());

			EngineHost.Run(0.5f);
			Assert.True(look.GetColor("_TintColor").a <= 0f);
			Assert.Contains("LogIn", log.ToString());
		}
		finally
		{
			Console.SetOut(console);
		}
	}
}
