/// <summary>
/// Referer posted to "integration/referer" by ReportRefererRequest; the answer is ignored.
/// </summary>
public class RefererRequest : Request
{
	public string referer;

	public RefererRequest(string referer)
	{
		this.referer = referer;
	}

	public override string url
	{
		get
		{
			return "integration/referer";
		}
	}
}
