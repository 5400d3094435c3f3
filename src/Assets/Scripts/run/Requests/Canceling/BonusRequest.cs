/*
 * Reports a bonus, identified by its id, to the "bonus/report" endpoint.
 */
namespace Assets.Scripts.run.Requests.Canceling
{
	class BonusRequest : Request
	{
		public string bonusId;

		public BonusRequest(string bonusId)
		{
			this.bonusId = bonusId;
		}

		public override string url
		{
			get
			{
				return "bonus/report";
			}
		}
	}
}
