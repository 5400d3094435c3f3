/// <summary>
/// Parameterless ping request sent to "ping/2".
/// </summary>
public class PingRequest : Request
{
	public PingRequest() : base()
	{
		
	}

	public override string url
	{
		get
		{
			return "ping/2";
		}
	}
}
