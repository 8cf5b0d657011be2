using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Encrypted PlayerPrefs. Values are stored AES-encrypted (CBC, a fresh IV per write, the IV kept
/// in front of the cipher text, all Base64) under the pref name marked as encrypted ("c_" in front), apart
/// from a plain pref of the same name (the option screen keeps the volumes both ways). The key is derived from a
/// crypto key string: the default key before login, the user id after it, so one user's saved
/// data can't be read under another user's key. A value that is missing or can't be decrypted
/// with the current key reads as the given default.
/// </summary>
public static class Crypto
{
	const string DEFAULT_KEY = "DordeRex_Prefs_Default";
	// In front of every pref name that holds an encrypted value.
	const string MARK = "c_";

	static readonly byte[] s_defaultKey = MakeKey(DEFAULT_KEY);
	static byte[] s_key = s_defaultKey;

	static byte[] MakeKey(string keyString)
	{
		return SHA256.HashData(Encoding.UTF8.GetBytes(keyString));
	}

	public static void SetDefaultKey()
	{
		s_key = s_defaultKey;
	}

	public static void SetCryptoKey(string keyString)
	{
		s_key = MakeKey(keyString);
	}

	static string Encrypt(string plainText, byte[] key)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			aes.GenerateIV();
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
			byte[] stored = new byte[aes.IV.Length + cipher.Length];
			Buffer.BlockCopy(aes.IV, 0, stored, 0, aes.IV.Length);
			Buffer.BlockCopy(cipher, 0, stored, aes.IV.Length, cipher.Length);
			return Convert.ToBase64String(stored);
		}
	}

	static bool TryDecrypt(string storedText, byte[] key, out string plainText)
	{
		plainText = null;
		try
		{
			byte[] stored = Convert.FromBase64String(storedText);
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				int ivLength = aes.BlockSize / 8;
				if (stored.Length <= ivLength)
					return false;
				byte[] iv = new byte[ivLength];
				Buffer.BlockCopy(stored, 0, iv, 0, ivLength);
				byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(stored, ivLength, stored.Length - ivLength), iv);
				plainText = Encoding.UTF8.GetString(plain);
				return true;
			}
		}
		catch (FormatException)
		{
			return false;
		}
		catch (CryptographicException)
		{
			return false;
		}
	}

	static bool TryGet(string key, byte[] cryptoKey, out string value)
	{
		value = null;
		if (!PlayerPrefs.HasKey(MARK + key))
			return false;
		return TryDecrypt(PlayerPrefs.GetString(MARK + key), cryptoKey, out value);
	}

	public static void SetPrefsString(string key, string value)
	{
		PlayerPrefs.SetString(MARK + key, Encrypt(value ?? string.Empty, s_key));
	}

	public static string GetPrefsString(string key, string defaultValue)
	{
		string value;
		return TryGet(key, s_key, out value) ? value : defaultValue;
	}

	/// <summary>
	/// The account's sign-in values (password, login token) are read before a user is known, so they
	/// are kept under the default key whatever user is signed in. One that an older client kept plain
	/// under the same name is read until the value is saved again, and then dropped.
	/// </summary>
	public static void SetDevicePrefsString(string key, string value)
	{
		PlayerPrefs.SetString(MARK + key, Encrypt(value ?? string.Empty, s_defaultKey));
		PlayerPrefs.DeleteKey(key);
	}

	public static string GetDevicePrefsString(string key)
	{
		string value;
		return TryGet(key, s_defaultKey, out value) ? value : PlayerPrefs.GetString(key);
	}

	public static void SetPrefsInt(string key, int value)
	{
		SetPrefsString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static int GetPrefsInt(string key, int defaultValue)
	{
		string text;
		int value;
		if (TryGet(key, s_key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}

	public static void SetPrefsLong(string key, long value)
	{
		SetPrefsString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static long GetPrefsLong(string key, long defaultValue)
	{
		string text;
		long value;
		if (TryGet(key, s_key, out text) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}

	public static void SetPrefsFloat(string key, float value)
	{
		SetPrefsString(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public static float GetPrefsFloat(string key, float defaultValue)
	{
		string text;
		float value;
		if (TryGet(key, s_key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}
}
