/*
 * Reports a game's outcome. The path is built from gameId and urlStatus, and the constructor
 * always replaces the "COMPLETE" default of status.
 */
using Assets.Scripts.run.Requests.Canceling;

class GameStatusUpdateRequest : Request
{
	public string gameId;
	public string status = "COMPLETE";
	public bool isWinner;
	private string urlStatus;


	public GameStatusUpdateRequest(string gameId, bool isWinner, string status, string urlStatus)
	{
		this.gameId = gameId;
		this.isWinner = isWinner;
		this.urlStatus = urlStatus;
		this.status = status;
	}

	public override string url
	{
		get
		{
			// For example, gameId "42" with urlStatus "done" gives "game/game/42/done".
			return "game/game/" + gameId + "/" + urlStatus;
		}
	}
}
