// Stand-in for the game engine's coroutine and wait types: the engine can't be had here.
// EngineHost resumes a coroutine when what it yielded is over (next frame, seconds of game time, end of
// frame, a nested coroutine, a web request or a scene load).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { NextFrame, Seconds, EndOfFrame, Other }

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal Wait wait;
		internal double resumeAt;
		internal int yieldFrame;
		internal object waitOn;
		// The coroutine that yielded this one and goes on when this one ends.
		internal Coroutine waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}
}
