/// <summary>
/// Payment start posted to "payment/init"; ProcessPayment passes on the answer's "data" entry.
/// </summary>
public class InitPayment : Request
{
	public string paymentSystem;
	public string type;

	public InitPayment(string paymentSystem)
	{
		this.paymentSystem = paymentSystem;
	}

	public override string url
	{
		get
		{
			return "payment/init";
		}
	}
}
