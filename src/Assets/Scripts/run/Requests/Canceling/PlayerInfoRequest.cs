/*
 * Parameterless request whose "account/playerInfo" path alone identifies the call.
 */
namespace Assets.Scripts.run.Requests.Canceling
{
	class PlayerInfoRequest : Request
	{
		public PlayerInfoRequest()
		{
		}

		public override string url
		{
			get
			{
				return "account/playerInfo";
			}
		}
	}
}
