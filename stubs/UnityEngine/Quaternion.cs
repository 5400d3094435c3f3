// Unity engine stand-in: a rotation; the game only passes it along.
namespace UnityEngine
{
	public struct Quaternion
	{
	}
}
