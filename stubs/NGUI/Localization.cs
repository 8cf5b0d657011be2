// Stand-in for the NGUI user-interface kit: the key table of the game's texts. The table is the text asset
// "Localization" in Resources, comma-separated, one key a line: a header line "KEY,<language>,<language>,..."
// and then "key,text,text,..." (a field holding a comma or a quote is quoted, with "" for a quote).
// `language` picks the column; until it is set, it is the one saved under "Language", and with none saved the first
// language of the table is read.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] mLanguages;
	static Dictionary<string, string[]> mTable;
	static string mLanguage;

	public static string language
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage)) mLanguage = PlayerPrefs.GetString("Language", "");
			return mLanguage;
		}
		set { mLanguage = value; }
	}

	public static bool Exists(string key)
	{
		Load();
		return mTable.ContainsKey(key);
	}

	// The key's text in the current language, or the key itself where the table has no text for it.
	public static string Get(string key)
	{
		Load();
		string[] texts;
		if (key == null || !mTable.TryGetValue(key, out texts)) return key;
		int column = 0;
		if (!string.IsNullOrEmpty(language))
		{
			column = System.Array.IndexOf(mLanguages, mLanguage);
			if (column < 0) return key;
		}
		if (column >= texts.Length || string.IsNullOrEmpty(texts[column])) return key;
		return texts[column];
	}

	static void Load()
	{
		if (mTable != null) return;
		mTable = new Dictionary<string, string[]>();
		mLanguages = new string[0];

		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) return;

		string[] lines = asset.text.Split('\n');
		bool header = true;
		foreach (string raw in lines)
		{
			string line = raw.TrimEnd('\r');
			if (line.Length == 0) continue;
			List<string> fields = SplitLine(line);
			string[] rest = fields.GetRange(1, fields.Count - 1).ToArray();
			if (header)
			{
				mLanguages = rest;
				header = false;
			}
			else
			{
				mTable[fields[0]] = rest;
			}
		}
	}

	static List<string> SplitLine(string line)
	{
		List<string> fields = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; ++i)
		{
			char c = line[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); ++i; }
					else quoted = false;
				}
				else sb.Append(c);
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { fields.Add(sb.ToString()); sb.Length = 0; }
			else sb.Append(c);
		}
		fields.Add(sb.ToString());
		return fields;
	}
}
