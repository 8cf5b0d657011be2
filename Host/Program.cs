using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The start: does the engine's part. Registers the scene table, loads the logo scene and runs the
	/// frame loop while reading commands from standard input, one a line:
	///   wait SECONDS              run frames for that long
	///   call OBJECT METHOD [ARG]  SendMessage to the named object (a name or a path of names; NAME[N] is the
	///                             N-th, from 0, of same-named siblings); a whole-number ARG reaches an int parameter
	///   press CONTROL [OBJECT METHOD [ARG]]
	///                             a tap on a button or toggle (a toggle flips); the named handler runs as the
	///                             prefab joins it to the control, with the control as UIButton/UIToggle.current
	///   slide CONTROL VALUE [OBJECT METHOD]
	///                             a slider set to VALUE (0..1); the handler runs with it as UIProgressBar.current
	///   touch X Y                 a finger down at the screen point for one frame, then lifted
	///   drag X1 Y1 X2 Y2 [SECONDS]
	///                             a finger down at X1 Y1, moved to X2 Y2 over SECONDS (default 0.5), lifted
	///   key KEYCODE               the key is down for one frame
	///   quit
	/// At the end of the input the program quits. The output is the program's log.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			SceneTable.Register();
			EngineHost.LoadFirstScene("UI_CI");
			EngineHost.Step();
			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#")) continue;
				switch (w[0])
				{
					case "wait":
						EngineHost.Run(Number(w[1]));
						break;
					case "call":
						w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
						GameObject target = Find(w[1]);
						if (target == null) Console.WriteLine("No object " + w[1]);
						else Send(target, w[2], w.Length > 3 ? w[3] : null);
						EngineHost.Step();
						break;
					case "press":
					case "slide":
						Press(w);
						EngineHost.Step();
						break;
					case "touch":
						Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0f);
						Input.SetMouseButton(0, true);
						EngineHost.Step();
						Input.SetMouseButton(0, false);
						EngineHost.Step();
						break;
					case "drag":
						Drag(new Vector3(Number(w[1]), Number(w[2]), 0f), new Vector3(Number(w[3]), Number(w[4]), 0f), w.Length > 5 ? Number(w[5]) : 0.5f);
						break;
					case "key":
						if (!Enum.TryParse(w[1], out KeyCode key)) { Console.WriteLine("Unknown key: " + w[1]); break; }
						EngineHost.PressKey(key);
						EngineHost.Step();
						break;
					case "quit":
						return;
					default:
						Console.WriteLine("Unknown command: " + line);
						break;
				}
			}
		}

		static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		// SendMessage with the argument as typed, or as a number where a receiver takes an int.
		static void Send(GameObject target, string method, string arg)
		{
			if (arg == null) { target.SendMessage(method, SendMessageOptions.RequireReceiver); return; }
			object value = arg;
			if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
				foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
				{
					MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(int) }, null);
					if (m != null) value = n;
				}
			target.SendMessage(method, value, SendMessageOptions.RequireReceiver);
		}

		// The control's own list gets the handler for the tap, as the prefab would join it, and the control is pressed.
		static void Press(string[] w)
		{
			GameObject control = Find(w[1]);
			if (control == null) { Console.WriteLine("No object " + w[1]); return; }
			bool slide = w[0] == "slide";
			int at = slide ? 3 : 2;
			GameObject target = w.Length > at + 1 ? Find(w[at]) : null;
			if (w.Length > at + 1 && target == null) { Console.WriteLine("No object " + w[at]); return; }
			// GetComponents first: a placeholder adds the part that GetComponent asks for, which stands for the art's
			// slider or button where it has neither.
			UIProgressBar[] bars = control.GetComponents<UIProgressBar>();
			UIProgressBar bar = slide ? (bars.Length > 0 ? bars[0] : control.GetComponent<UISlider>()) : null;
			UIToggle[] toggle = control.GetComponents<UIToggle>();
			UIButton[] buttons = control.GetComponents<UIButton>();
			UIButton button = slide || toggle.Length > 0 ? null : buttons.Length > 0 ? buttons[0] : control.GetComponent<UIButton>();
			List<EventDelegate> list = bar != null ? bar.onChange : toggle.Length > 0 ? toggle[0].onChange : button?.onClick;
			if (list == null) { Console.WriteLine("No control " + w[1]); return; }
			EventDelegate joined = target == null ? null : new EventDelegate(() => Send(target, w[at + 1], w.Length > at + 2 ? w[at + 2] : null));
			if (joined != null) list.Add(joined);
			if (slide) bar.value = Number(w[2]);
			else control.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
			list.Remove(joined);
		}

		// A finger down at from, moved to to over the seconds, and lifted.
		static void Drag(Vector3 from, Vector3 to, float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameStep));
			Input.mousePosition = from;
			Input.SetMouseButton(0, true);
			EngineHost.Step();
			for (int i = 1; i <= frames; i++)
			{
				Input.mousePosition = Vector3.Lerp(from, to, (float)i / frames);
				EngineHost.Step();
			}
			Input.SetMouseButton(0, false);
			EngineHost.Step();
		}

		// By name among the live objects, or by a path of names from a root object; NAME[N] is the N-th (from 0)
		// of the children so named.
		static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			{
				if (t.name != path[0]) continue;
				Transform at = t;
				for (int i = 1; i < path.Length && at != null; i++) at = Child(at, path[i]);
				if (at != null) return at.gameObject;
			}
			return null;
		}

		static Transform Child(Transform parent, string step)
		{
			int open = step.LastIndexOf('[');
			if (open < 0 || !step.EndsWith("]")) return parent.Find(step);
			string name = step.Substring(0, open);
			int n = int.Parse(step.Substring(open + 1, step.Length - open - 2), CultureInfo.InvariantCulture);
			for (int c = 0; c < parent.childCount; c++)
				if (parent.GetChild(c).name == name && n-- == 0) return parent.GetChild(c);
			return null;
		}
	}
}
