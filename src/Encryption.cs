using System.Security.Cryptography;
using System.Text;

public static class Encryption
{
	/// <summary>
	/// The SHA-256 digest of the text's UTF-8 bytes (32 bytes).
	/// </summary>
	public static byte[] Hash(string value)
	{
		return SHA256.HashData(Encoding.UTF8.GetBytes(value));
	}
}
