// Stand-in for the game engine's animation types (Animator, Animation and their states): the engine can't
// be had here. Nothing is drawn. An Animator holds the parameters and the state that the code sets, and runs
// the clips of its controller that send events (EngineHost.AddClipEvent) while their states hold. An
// Animation plays its clips against the game clock: there is no art, so each clip is a blank placeholder
// clip of one second; a clip that does not loop ends after its length (scaled by its speed) and the next
// queued clip starts.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;

		// The controller's clips that send events, and how far into each running one the animator is.
		internal List<ClipEvent> clipEvents = new List<ClipEvent>();
		readonly Dictionary<ClipEvent, float> clipTimes = new Dictionary<ClipEvent, float>();

		internal class ClipEvent
		{
			public string state, function;
			public object value;
			public float at, loop;
		}

		// The state last played.
		public int stateHash { get; private set; }

		// A clip runs while its state holds: played last, or its parameter on (a bool true, an int not 0).
		bool Holds(string state) => stateHash == StringToHash(state) || GetBool(state) || GetInteger(state) != 0;

		// Moves the running clips on by dt and sends each event whose time the clip passed.
		internal void StepClips(float dt)
		{
			foreach (ClipEvent ev in clipEvents.ToArray())
			{
				if (!Holds(ev.state))
				{
					clipTimes.Remove(ev);
					continue;
				}
				clipTimes.TryGetValue(ev, out float before);
				float after = clipTimes[ev] = before + dt * speed;
				if (Sent(ev, after) > Sent(ev, before)) EngineHost.Send(gameObject, ev.function, ev.value);
			}
		}

		// How many times the event went by that time into its clip.
		static int Sent(ClipEvent ev, float t) => t < ev.at ? 0 : ev.loop > 0f ? (int)((t - ev.at) / ev.loop) + 1 : 1;

		// A stable hash of a parameter or state name (CRC-32 of its UTF-8 bytes).
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}

		public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
		public void SetFloat(int id, float value) { floats[id] = value; }
		public float GetFloat(string name) => floats.TryGetValue(StringToHash(name), out var v) ? v : 0f;
		public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
		public bool GetBool(string name) => bools.TryGetValue(StringToHash(name), out var v) && v;
		public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { ints[id] = value; }
		public int GetInteger(string name) => ints.TryGetValue(StringToHash(name), out var v) ? v : 0;
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out var w) ? w : (layerIndex == 0 ? 1f : 0f);

		// Playing a state starts its clips again.
		public void Play(string stateName)
		{
			stateHash = StringToHash(stateName);
			foreach (ClipEvent ev in clipEvents) if (ev.state == stateName) clipTimes.Remove(ev);
		}
		public void Play(string stateName, int layer) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }

		// Head look: no skeleton here, so nothing to turn.
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetLookAtWeight(float weight) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public int layer;
		public WrapMode wrapMode;
		internal float length = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly Queue<string> queued = new Queue<string>();
		AnimationState playing;
		float clock = float.NaN;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		// Moves the playing clip on by the game time since the last look, while enabled.
		void Advance()
		{
			float now = Time.time;
			float dt = float.IsNaN(clock) ? 0f : System.Math.Max(0f, now - clock);
			clock = now;
			if (!enabled) return;
			while (playing != null && dt > 0f)
			{
				playing.time += dt * playing.speed;
				dt = 0f;
				if (playing.wrapMode == WrapMode.Loop || playing.speed <= 0f || playing.time < playing.length) break;
				// The clip ended: carry the time past its end over to the next queued clip.
				float over = (playing.time - playing.length) / playing.speed;
				playing.time = 0f;
				playing = null;
				if (queued.Count > 0)
				{
					playing = this[queued.Dequeue()];
					playing.time = 0f;
					dt = over;
				}
			}
		}

		public bool IsPlaying(string name)
		{
			Advance();
			return playing != null && playing.name == name;
		}

		// With no name: the clip played last, else the blank default clip.
		public bool Play() => Play(playing != null ? playing.name : "");

		public bool Play(string animation)
		{
			Advance();
			queued.Clear();
			playing = this[animation];
			playing.time = 0f;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		public AnimationState PlayQueued(string animation)
		{
			Advance();
			if (playing == null) Play(animation); else queued.Enqueue(animation);
			return this[animation];
		}

		public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);

		public void Stop()
		{
			Advance();
			playing = null;
			queued.Clear();
		}
	}
}
