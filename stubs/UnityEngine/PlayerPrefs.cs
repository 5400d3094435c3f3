// Unity engine stand-in: stored settings, kept in memory for this run.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		/// <summary>
		/// Writes nothing here; Unity saves the values to disk.
		/// </summary>
		public static void Save()
		{
		}
	}
}
