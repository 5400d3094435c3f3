internal class DalderioPaymentService : DalderioStandalonePaymentService
{
	public override AuthRequest GetAuthRequest()
	{
		AuthRequest auth = new AuthRequest(GlobalSetup.DeviceID, "msa");
		return auth;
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
