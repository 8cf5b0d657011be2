using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The start: does the engine's part. Registers the scene table, loads the logo scene and runs the
	/// frame loop while reading commands from standard input, one a line:
	///   wait SECONDS              run frames for that long
	///   call OBJECT METHOD [ARG]  SendMessage to the named object (a name or a path of names)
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
				string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#")) continue;
				switch (w[0])
				{
					case "wait":
						EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
						break;
					case "call":
						GameObject target = Find(w[1]);
						if (target == null) Console.WriteLine("No object " + w[1]);
						else if (w.Length > 3) target.SendMessage(w[2], w[3], SendMessageOptions.RequireReceiver);
						else target.SendMessage(w[2], SendMessageOptions.RequireReceiver);
						EngineHost.Step();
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

		// By name among the live objects, or by a path of names from a root object.
		static GameObject Find(string name)
		{
			string[] path = name.Split('/', 2);
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			{
				if (t.name != path[0]) continue;
				if (path.Length == 1) return t.gameObject;
				Transform child = t.Find(path[1]);
				if (child != null) return child.gameObject;
			}
			return null;
		}
	}
}
