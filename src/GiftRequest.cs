/*
 * Sends a gift to several uids via "integration/gift"; the GiftType enum is stored as its name
 * string.
 */
using System.Collections.Generic;
using Assets.Scripts.run.Requests.Canceling;

class GiftRequest : Request
{
	public List<string> uids;
	public string source;
	public string giftType;

	public GiftRequest(List<string> uids, string source, GiftType giftType)
	{
		this.uids = uids;
		this.source = source;
		this.giftType = giftType.ToString();
	}

	public override string url
	{
		get
		{
			return "integration/gift";
		}
	}
}
