/*
 * Checks Crypto's stored preferences: string, long and float values read back unchanged,
 * PlayerPrefs.txt holds the key names but not the values in plain text, and a value saved under
 * one key set with SetCryptoKey reads as the caller's default under another key.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CryptoTests
{
	[Fact]
	public void PrefsReadBackWhatWasWrittenAndAreNotPlainOnDisk()
	{
		Crypto.SetDefaultKey();
		Crypto.SetPrefsString("crypto_test_nick", "SirTestalot");
		Crypto.SetPrefsLong("crypto_test_time", 1449964800000L);
		Crypto.SetPrefsFloat("crypto_test_volume", 0.75f);

		Assert.Equal("SirTestalot", Crypto.GetPrefsString("crypto_test_nick", string.Empty));
		Assert.Equal(1449964800000L, Crypto.GetPrefsLong("crypto_test_time", 0));
		Assert.Equal(0.75f, Crypto.GetPrefsFloat("crypto_test_volume", 0f));

		string onDisk = File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		Assert.Contains("crypto_test_nick", onDisk);
		Assert.DoesNotContain("SirTestalot", onDisk);
		Assert.DoesNotContain("1449964800000", onDisk);
	}

	[Fact]
	public void DataSavedUnderOneUsersKeyIsNotReadUnderAnother()
	{
		Crypto.SetCryptoKey("1001");
		Crypto.SetPrefsInt("crypto_test_gold", 5000);

		Crypto.SetCryptoKey("2002");
		Assert.Equal(-1, Crypto.GetPrefsInt("crypto_test_gold", -1));

		Crypto.SetCryptoKey("1001");
		Assert.Equal(5000, Crypto.GetPrefsInt("crypto_test_gold", -1));
		// Puts the default key back so that later tests using Crypto start from it.
		Crypto.SetDefaultKey();
	}
}
