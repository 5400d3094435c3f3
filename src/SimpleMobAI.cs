using System.Security.Cryptography;

public static class SimpleMobAI
{
	/// <summary>
	/// Fresh random bytes for the AI's choices.
	/// </summary>
	public static byte[] GetAiRandom()
	{
		return RandomNumberGenerator.GetBytes(16);
	}
}
