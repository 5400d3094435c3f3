// Unity engine stand-in: a sound.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}
}
