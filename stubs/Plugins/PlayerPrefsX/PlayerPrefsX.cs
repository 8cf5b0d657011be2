// Stand-in for the PlayerPrefsX helper script: stores an int array in the engine's PlayerPrefs under the
// given key, as its numbers joined by commas.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
		return true;
	}

	// An array never stored reads back empty.
	public static int[] GetIntArray(string key)
	{
		string stored = PlayerPrefs.GetString(key, string.Empty);
		if (stored.Length == 0)
			return new int[0];
		return Array.ConvertAll(stored.Split(','), int.Parse);
	}
}
