/*
 * A command sent by the server in a ping reply; it moves the local duel along according to
 * duelStatus. For most statuses it sends the matching duel request through IntegrationService.
 * Once the duel has started, it enters multiplayer as host or client for gameId.
 */
using Assets.Scripts.run.Requests.Canceling;
using UnityEngine;

class DuelCommand : PingCommand
{
	public DuelStatus duelStatus;
	public bool isHost;
	public string gameId;

	public override void DoCommand()
	{
		switch (duelStatus)
		{
			case DuelStatus.UnseenInvite:
				Session.IntegrationService.GetDuelInvite(invite => { Debug.Log("Got invite: " + invite.nick); });
				break;
			case DuelStatus.ReadyGame:
				Session.IntegrationService.DuelStartRequest();
				break;
			case DuelStatus.Started:
				// Each start builds a fresh state with a new Multiplayer callback; isHost selects
				// server mode, otherwise this side joins gameId as a connected client.
				MultiplayerState state = new MultiplayerState(MultiplayerGameType.Unranked, new Multiplayer());
				if (isHost)
				{
					state.multiplayerCallback.OnRegisterGameServerMode(gameId);
				}
				else
				{
					state.multiplayerCallback.OnRegisterConnectedClientMode(gameId);
				}
				break;
			case DuelStatus.Denied:
				Session.IntegrationService.DuelDenyRequest();
				break;
			case DuelStatus.Finished:
				Session.IntegrationService.DuelFinishRequest();
				break;
			case DuelStatus.Canceled:
				Session.IntegrationService.DuelCancelRequest();
				break;
		}
	}
}
