/*
 * Parameterless request that finishes a duel via "integration/duel/finish".
 */
using Assets.Scripts.run.Requests.Canceling;

class DuelFinish : Request
{

	public DuelFinish() : base() { }

	public override string url
	{
		get
		{
			return "integration/duel/finish";
		}
	}
}
