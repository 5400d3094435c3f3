/// <summary>
/// What the partner platform lets the game offer.
/// </summary>
public class PartnerConfig
{
	public bool ProfilesEnabled;
	public bool KeyOptionsEnabled;
	public bool FullMultiplayer;
	public bool MultiplayerDisabled;
}
