/*
 * Checks that Obj_Inhouse_Move sets its enter and exit clips to speed 0.3 and plays them when the
 * trigger messages arrive.
 */
using UnityEngine;
using Xunit;

public class Obj_Inhouse_MoveTests
{
	[Fact]
	public void PlaysItsEnterAndExitClipsAtItsSpeedWhenSomethingPasses()
	{
		EngineHost.Reset();
		var door = new GameObject("door");
		Animation clips = door.AddComponent<Animation>();
		var move = door.AddComponent<Obj_Inhouse_Move>();
		move.enterAni = "open";
		move.exitAni = "close";
		// The Step runs the component's startup, which is where the clip speeds are asserted to be
		// set.
		EngineHost.Step();
		Assert.Equal(0.3f, clips["open"].speed);
		Assert.Equal(0.3f, clips["close"].speed);

		// What the physics engine sends when a collider enters or leaves the trigger.
		door.SendMessage("OnTriggerEnter", SendMessageOptions.DontRequireReceiver);
		Assert.True(clips.IsPlaying("open"));
		door.SendMessage("OnTriggerExit", SendMessageOptions.DontRequireReceiver);
		Assert.True(clips.IsPlaying("close"));
	}
}
