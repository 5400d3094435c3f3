// Unity engine stand-in: a text file from the resources folder.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}
}
