/*
 * Parameterless request that cancels a duel via "integration/duel/cancel".
 */
using Assets.Scripts.run.Requests.Canceling;

class DuelCancel : Request
{
	public DuelCancel() : base() { }

	public override string url
	{
		get
		{
			return "integration/duel/cancel";
		}
	}
}
