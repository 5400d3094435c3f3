// Unity engine stand-in: draws an object; only its material is kept.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material = new Material();
	}
}
