/// <summary>
/// Standalone payment variant that uses the device id both as the client id and in the "msa" auth
/// request.
/// </summary>
internal class DalderioPaymentService : DalderioStandalonePaymentService
{
	public override AuthRequest GetAuthRequest()
	{
		return new AuthRequest(GlobalSetup.DeviceID, "msa");
	}

	public override string GetPartnerName()
	{
		return PartnerName.DALDERIO_COM.ToString();
	}

	public override string GetClientId()
	{
		return GlobalSetup.DeviceID;
	}
}
