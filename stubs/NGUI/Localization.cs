// NGUI 2.x replacement: the localization table. It reads "key = value" lines from the TextAsset named
// after the current language (English by default) and gives back the key itself where it has none.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;
	string language;
	readonly Dictionary<string, string> values = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new GameObject("Localization").AddComponent<Localization>();
				mInstance.currentLanguage = "English";
			}
			return mInstance;
		}
	}

	public string currentLanguage
	{
		get { return language; }
		set
		{
			language = value;
			values.Clear();
			var asset = Resources.Load(value, typeof(TextAsset)) as TextAsset;
			foreach (var line in asset != null ? asset.text.Split('\n') : new string[0])
			{
				var split = line.IndexOf(" = ");
				if (split > 0)
				{
					values[line.Substring(0, split).Trim()] = line.Substring(split + 3).TrimEnd('\r').Replace("\\n", "\n");
				}
			}
		}
	}

	public static string Localize(string key)
	{
		string value;
		return instance.values.TryGetValue(key, out value) ? value : key;
	}
}
