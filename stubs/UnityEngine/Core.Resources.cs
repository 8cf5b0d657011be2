// Stand-in for the game engine's Resources and TextAsset: the engine can't be had here. Files come from the
// Resources folder beside the program (the project's Game/Resources); a prefab is a blank template object
// carrying the components the host's table names for its path; missing art is a blank object of the asked
// type.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset(byte[] bytes) { m_bytes = bytes; }

		public byte[] bytes => m_bytes;
		public string text => new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF');
	}

	public static class Resources
	{
		static TextAsset File(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (var f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name)
					return new TextAsset(System.IO.File.ReadAllBytes(f)) { name = name };
			return null;
		}

		// Without a type the engine can't tell what missing art would be, so only shipped files and the table's
		// prefabs are found.
		public static Object Load(string path) => (Object)EngineHost.Prefab(path, false) ?? File(path);

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return EngineHost.Prefab(path, true);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return File(path);
			var art = (Object)Activator.CreateInstance(systemTypeInstance);
			art.name = Path.GetFileName(path);
			return art;
		}

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
	}
}
