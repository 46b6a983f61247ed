using System;
using System.Text;

/// <summary>
/// Decrypts what the server encrypted with the public key that ConnectionData sends it.
/// </summary>
public class RSA
{
	/// <summary>
	/// data is Base64 of the PKCS#1 cipher text; privateKey is the key pair as XML.
	/// </summary>
	public static string Decoding(string data, string privateKey)
	{
		using (System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create())
		{
			rsa.FromXmlString(privateKey);
			byte[] plain = rsa.Decrypt(Convert.FromBase64String(data), System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);
			return Encoding.UTF8.GetString(plain);
		}
	}
}
