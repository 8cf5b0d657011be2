/*
 * Checks CinematicShow's delayed cover: with a 3 s delay it is still off at 2.9 s and on at 3.1 s
 * with the cover shown, and hiding the object passed in as the asking screen must turn both off
 * with no further frame.
 */
using UnityEngine;
using Xunit;

public class CinematicShowTests
{
	[Fact]
	public void ShowsTheCoverAfterItsDelayUntilTheScreenThatAskedCloses()
	{
		EngineHost.Reset();
		var cinematic = new GameObject("cinematic").AddComponent<CinematicShow>();
		var cover = new GameObject("cover");
		cover.SetActive(false);
		cinematic.cover = cover.transform;
		var screen = new GameObject("set_delivery");

		cinematic.SetCoverOn_Delay(3f, screen);
		EngineHost.Run(2.9f);
		Assert.False(cinematic.IsCinemaOn());

		EngineHost.Run(0.2f);
		Assert.True(cinematic.IsCinemaOn());
		Assert.True(cover.activeSelf);

		screen.SetActive(false);
		Assert.False(cinematic.IsCinemaOn());
		Assert.False(cover.activeSelf);
	}
}
