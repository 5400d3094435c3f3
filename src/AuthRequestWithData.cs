/// <summary>
/// Sign-in request that also carries a data string, posted to "auth".
/// </summary>
public class AuthRequestWithData : AuthRequest
{
	public string data;

	public AuthRequestWithData(string uid, string partner, string data) : base(uid, partner)
	{
		this.data = data;
	}
}
