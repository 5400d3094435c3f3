/*
 * Accepts a duel invite by sending the given protocol number to "integration/duel/accept".
 */
namespace Assets.Scripts.run.Requests.Canceling
{
	class DuelAccept : Request
	{
		public int protocol;

		public DuelAccept(int protocol)
		{
			this.protocol = protocol;
		}

		public override string url
		{
			get
			{
				return "integration/duel/accept";
			}
		}
	}
}
