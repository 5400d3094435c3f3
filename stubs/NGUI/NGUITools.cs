// NGUI 2.x replacement: helpers.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Not saved here; NGUI keeps this value in PlayerPrefs.
	/// </summary>
	public static float soundVolume = 1;

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static void DestroyImmediate(Object obj)
	{
		Object.DestroyImmediate(obj);
	}
}
