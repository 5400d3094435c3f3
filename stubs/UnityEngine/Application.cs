// Unity engine stand-in: the player's link to its host. No browser is behind it: ExternalEval and
// OpenURL are recorded and logged for the host (the web page's part) to read; LoadLevel records the level.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Application
	{
		public static string srcValue = "";
		public static readonly List<string> externalEvals = new List<string>();
		public static readonly List<string> openedUrls = new List<string>();

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("LoadLevel: " + name);
		}

		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		public static void ExternalEval(string script)
		{
			externalEvals.Add(script);
			Debug.Log("ExternalEval: " + script);
		}
	}
}
