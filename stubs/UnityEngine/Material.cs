// Unity engine stand-in: a renderer's material; only its colour.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}
}
