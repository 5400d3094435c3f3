// Unity engine stand-in: random numbers (int maximum exclusive, float maximum inclusive).
namespace UnityEngine
{
	public sealed class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + random.Next(0, 16777217) / 16777216f * (max - min);
		}
	}
}
