using System.Linq;
using UnityEngine;

public static class Utils
{
	public static string LocalizeFormat(string key, string arg)
	{
		return string.Format(Localization.Localize(key), arg);
	}

	public static string Multiply(string s, int count)
	{
		return string.Concat(Enumerable.Repeat(s, count));
	}

	/// <summary>
	/// The game's resources ship inside the build here (no asset bundles hold them), so they can
	/// always be loaded.
	/// </summary>
	public static bool AllowResourceLoad()
	{
		return true;
	}

	public static void ToggleScreen()
	{
		Screen.fullScreen = !Screen.fullScreen;
	}
}
