/// <summary>
/// Holds one shared partner config, created together with the class.
/// </summary>
public static class PartnerSetup
{
	public static PartnerConfig CurrentPartnerConfig = new PartnerConfig();
}
