/*
 * Parameterless request that denies a duel via "integration/duel/deny".
 */
using Assets.Scripts.run.Requests.Canceling;

class DuelDeny : Request
{

	public DuelDeny():base() { }

	public override string url
	{
		get
		{
			return "integration/duel/deny";
		}
	}
}
