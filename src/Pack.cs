/// <summary>
/// Packs named by scene, level or campaign, such as MainMenu or level01comix.
/// </summary>
public enum Pack
{
	Instant,
	MainMenu,
	ResourceLoadStub,
	MainMenuAdditive,
	level01comix,
	level01,
	level02,
	UpgradeScreen,
	level03,
	level04comix,
	level04,
	HumanCampaign,
	Network,
	DemoCampaign,
	NatureCampaign,
}
