/*
 * Parameterless request that starts a duel via "integration/duel/start".
 */
using Assets.Scripts.run.Requests.Canceling;

class DuelStart : Request
{


	public DuelStart(): base() { }

	public override string url
	{
		get
		{
			return "integration/duel/start";
		}
	}
}
