using System.Collections;
using UnityEngine;

/// <summary>
/// Starts a multiplayer game over the engine's networking: the host starts a server and registers the
/// game id with the master server; a client connects to the host registered under that id once the
/// master server lists it.
/// </summary>
public class Multiplayer : MultiplayerCallback
{
	const int Port = 25000;
	const int JoinTries = 10;

	public override void OnRegisterGameServerMode(string gameId)
	{
		Network.InitializeServer(1, Port, false);
		MasterServer.RegisterHost(GlobalSetup.GameType, gameId);
	}

	public override void OnRegisterConnectedClientMode(string gameId)
	{
		GuiBase.uiRoot2D.StartCoroutine(Join(gameId));
	}

	/// <summary>
	/// Asks the master server for its list each second, as the host may register later, and joins
	/// the game once it is listed; after JoinTries seconds the duel is cancelled.
	/// </summary>
	IEnumerator Join(string gameId)
	{
		for (var i = 0; i < JoinTries; i++)
		{
			MasterServer.RequestHostList(GlobalSetup.GameType);
			yield return new WaitForSeconds(1f);
			foreach (var host in MasterServer.PollHostList())
			{
				if (host.gameName == gameId)
				{
					Network.Connect(host);
					yield break;
				}
			}
		}
		OnMultiplayerCancel();
	}

	/// <summary>
	/// No game to join: the duel is called off on the server.
	/// </summary>
	public override void OnMultiplayerCancel()
	{
		Debug.Log("Multiplayer game cancelled");
		Session.IntegrationService.DuelCancelRequest();
	}
}
