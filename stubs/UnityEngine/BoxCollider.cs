// Unity engine stand-in: a box that catches mouse clicks.
namespace UnityEngine
{
	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}
}
