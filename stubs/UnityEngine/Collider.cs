// Unity engine stand-in: the base of colliders.
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
