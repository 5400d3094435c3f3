/// <summary>
/// Payment systems that can be chosen: Xsolla or Paypal.
/// </summary>
public enum DaldeRioPaymentSystem
{
	Xsolla,
	Paypal,
}
