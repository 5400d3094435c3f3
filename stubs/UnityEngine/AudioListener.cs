// Unity engine stand-in: the global volume.
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
