using UnityEngine;

/// <summary>
/// The game's music: the AudioSource on the object named "Music".
/// </summary>
public static class Music
{
	public static void SetVolume(float volume)
	{
		var music = GameObject.Find("Music");
		if (music != null)
		{
			music.GetComponent<AudioSource>().volume = volume;
		}
	}
}
