using UnityEngine;

/// <summary>
/// Starts a multiplayer game over the engine's networking: the host starts a server and registers the
/// game id with the master server; a client connects to the host registered under that id.
/// </summary>
public class Multiplayer : MultiplayerCallback
{
	const int Port = 25000;

	public override void OnRegisterGameServerMode(string gameId)
	{
		Network.InitializeServer(1, Port, false);
		MasterServer.RegisterHost(GlobalSetup.GameType, gameId);
	}

	public override void OnRegisterConnectedClientMode(string gameId)
	{
		MasterServer.RequestHostList(GlobalSetup.GameType);
		foreach (var host in MasterServer.PollHostList())
		{
			if (host.gameName == gameId)
			{
				Network.Connect(host);
				return;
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
