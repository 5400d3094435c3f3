// Unity engine stand-in: the graphics quality level in use.
namespace UnityEngine
{
	public sealed class QualitySettings
	{
		static int level;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = index;
		}
	}
}
