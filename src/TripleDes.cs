using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Triple DES (ECB, PKCS7) with the session's hash key, whose 24 characters are the key bytes.
/// Cipher text is Base64.
/// </summary>
public class TripleDes
{
	private static TripleDES create(string key)
	{
		TripleDES des = TripleDES.Create();
		des.Key = Encoding.UTF8.GetBytes(key);
		des.Mode = CipherMode.ECB;
		des.Padding = PaddingMode.PKCS7;
		return des;
	}

	public static string Encrypt(string data, string key)
	{
		using (TripleDES des = create(key))
		{
			byte[] plain = Encoding.UTF8.GetBytes(data);
			return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
		}
	}

	public static string Decrypt(string data, string key)
	{
		using (TripleDES des = create(key))
		{
			byte[] cipher = Convert.FromBase64String(data);
			return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
		}
	}
}
