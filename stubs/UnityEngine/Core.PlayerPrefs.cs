// Stand-in for the game engine's PlayerPrefs: the engine can't be had here. Keys and values are kept in a
// file under Application.persistentDataPath, written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Keeps keys and values in a tab-separated file read on first use; unlike Unity, which writes
	/// to disk on Save or quit, each set or delete rewrites the whole file, and no GetFloat reads a
	/// float back.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		static void Write()
		{
			var lines = new List<string>();
			foreach (var kv in Values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(kind + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
			}
			File.WriteAllLines(FilePath, lines);
		}

		// Drops what was read so the next use reads the file again (EngineHost.Reset).
		internal static void Unload() { values = null; }

		static void Set(string key, object value)
		{
			Values[key] = value;
			Write();
		}

		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Write();
		}

		public static void Save() => Write();

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}
	}
}
