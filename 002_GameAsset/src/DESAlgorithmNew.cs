using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES for the saved account password: the password is kept as Base64 of its DES-CBC cipher,
/// the key's first 8 bytes being both the key and the IV. A wrong key or text throws.
/// </summary>
public class DESAlgorithmNew
{
	public string DecodePwd(string _pwd, string _key)
	{
		byte[] key = Encoding.UTF8.GetBytes(_key.PadRight(8).Substring(0, 8));
		using (DES des = DES.Create())
		{
			des.Key = key;
			des.IV = key;
			byte[] cipher = Convert.FromBase64String(_pwd);
			byte[] plain = des.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length);
			return Encoding.UTF8.GetString(plain);
		}
	}
}
