using System.Collections;
using UnityEngine;

/// <summary>
/// The level's game logic. Its Awake makes it The.gameLogic; its frame drives each player's unit
/// groups: every group updates and takes in the units and groups near it.
/// </summary>
public class GameLogic : MonoBehaviour
{
	public readonly GameGui gui = new GameGui();
	public readonly Players players = new Players();

	void Awake()
	{
		The.gameLogic = this;
	}

	void Update()
	{
		foreach (var player in new[] { players.Human, players.Computer })
		{
			foreach (var group in player.Groups.ToArray())
			{
				group.Update();
				group.AttachNearest(player);
			}
			player.Groups.RemoveAll(group => group.IsEmpty());
		}
	}

	/// <summary>
	/// Leaves the level: its logic stops.
	/// </summary>
	public void OnQuit()
	{
		enabled = false;
	}

	public void LoadSceneDelayed(string scene, float delay)
	{
		StartCoroutine(LoadScene(scene, delay));
	}

	IEnumerator LoadScene(string scene, float delay)
	{
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(scene);
	}
}
