// Stand-in for the game engine's Debug log: the engine can't be had here. Writes to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}
}
