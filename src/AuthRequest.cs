/// <summary>
/// Sign-in body posted to the "auth" url; RequestAuthCoroutine fills clientId just before sending.
/// </summary>
public class AuthRequest : Request
{
	public string uid;
	public string partner;
	public string clientId;

	public AuthRequest(string uid, string partner)
	{
		this.uid = uid;
		this.partner = partner;
	}

	public override string url
	{
		get
		{
			return "auth";
		}
	}
}
