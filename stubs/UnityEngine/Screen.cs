// Unity engine stand-in: the screen; the host may set its size.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static bool fullScreen;
		public static int width = 1024;
		public static int height = 768;
	}
}
