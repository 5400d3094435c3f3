/*
 * Asks "integration/friendInfo" for one friend's details, identified by uid together with the
 * given source string.
 */
namespace Assets.Scripts.run.Requests.Canceling
{
	class GetFriendInfoRequest : Request
	{
		public string uid;

		public string source;

		public GetFriendInfoRequest(string uid, string source)
		{
			this.uid = uid;
			this.source = source;
		}

		public override string url
		{
			get
			{
				return "integration/friendInfo";
			}
		}
	}
}
