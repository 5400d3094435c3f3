/*
 * Tests static configuration: the project config that GlobalSetup loads, the device id hash and
 * IV, the developer mode flags, per-campaign skill sets from ExpSetup, and the shared premium
 * bonus list. These classes keep static state, so the checks rely on values that stay fixed once
 * they are first set.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void TheProjectConfigComesFromItsResourceAndTheFirstOneStays()
	{
		// The config loaded from the resource comes first, and a later SetProjectConfig leaves it
		// in place.
		GlobalSetup.CheckProjectSettings();
		var config = GlobalSetup.ProjectConfig;
		GlobalSetup.SetProjectConfig(new GameObject("Other").AddComponent<ProjectConfig>());
		Assert.Same(config, GlobalSetup.ProjectConfig);
		Assert.Equal(417, GlobalSetup.BuildVersion);
		Assert.Equal(417, GlobalSetup.AssetBundleVersion);
		// The game version is the build number behind a "2." prefix, so 417 gives 2.417.
		Assert.Equal("2.417", GlobalSetup.GameVersion);
		Assert.True(GlobalSetup.IsLanguageAllowed(Language.Russian));
		Assert.False(GlobalSetup.IsLanguageAllowed(Language.Chinese));
	}

	[Fact]
	public void TheDeviceIdHashAndIvAreDerivedOnce()
	{
		GlobalSetup.CheckProjectSettings();
		var hash = GlobalSetup.DeviceIdHash;
		var iv = GlobalSetup.iv;
		Assert.Equal(Encryption.Hash(SystemInfo.deviceUniqueIdentifier), hash);
		Assert.Equal(16, iv.Length);
		// The IV is built from the hash, so byte 9 of the IV equals byte 8 of the hash. Both are
		// kept even after the config is cleared.
		Assert.Equal(hash[8], iv[9]);
		GlobalSetup.SetProjectConfig(null);
		Assert.Same(hash, GlobalSetup.DeviceIdHash);
		Assert.Same(iv, GlobalSetup.iv);
	}

	[Fact]
	public void DeveloperModeTurnsOnLogAndThePartnerConfigFlags()
	{
		// MultiplayerDisabled is set first to show that developer mode clears it while it turns
		// the other flags on.
		PartnerSetup.CurrentPartnerConfig.MultiplayerDisabled = true;
		GlobalSetup.EnableDeveloper();
		var config = PartnerSetup.CurrentPartnerConfig;
		Assert.Equal(new[] { true, true, true, true, true, false }, new[] { GlobalSetup.ShowLog, GlobalSetup.Developer, config.ProfilesEnabled, config.KeyOptionsEnabled, config.FullMultiplayer, config.MultiplayerDisabled });
	}

	[Fact]
	public void EveryCampaignSkillSetHasTheMaxHpSkill()
	{
		var maxHp = ExpSetup.GetSkillConfig(Campaign.HumanCampaign, SkillKind.MaxHp);
		// The human MaxHp skill starts at 500 and adds 200 per level. The other campaigns share
		// the same 500 base.
		Assert.Equal(new[] { 500f, 200f }, new[] { maxHp.Value.Value, maxHp.Value.PerLevel });
		foreach (var campaign in new[] { Campaign.NatureCampaign, Campaign.AliensCampaign })
		{
			Assert.Equal(500, ExpSetup.GetSkillConfig(campaign, SkillKind.MaxHp).Value.Value);
		}
		Assert.True(ExpSetup.ShowInUI(new SessionPlayer { CurrentCampaign = Campaign.AliensCampaign }, SkillKind.MaxHp));
	}

	[Fact]
	public void SkillSetsFollowTheCampaign()
	{
		var human = ExpSetup.GetSkillsForCampaign(Campaign.HumanCampaign);
		// None and DemoCampaign fall back to the same human skill-set instance, while an unknown
		// campaign value throws.
		Assert.Same(human, ExpSetup.GetSkillsForCampaign(Campaign.None));
		Assert.Same(human, ExpSetup.GetSkillsForCampaign(Campaign.DemoCampaign));
		Assert.Null(ExpSetup.GetSkillConfig(Campaign.NatureCampaign, SkillKind.MaxBullets));
		Assert.Throws<ArgumentOutOfRangeException>(() => ExpSetup.GetSkillsForCampaign((Campaign)99));

		var player = new SessionPlayer { CurrentCampaign = Campaign.HumanCampaign };
		// ShowInUI follows the player's current campaign: MaxBullets shows for humans but not for
		// nature, and Vision does not show for humans.
		Assert.True(ExpSetup.ShowInUI(player, SkillKind.MaxBullets));
		Assert.False(ExpSetup.ShowInUI(player, SkillKind.Vision));
		player.CurrentCampaign = Campaign.NatureCampaign;
		Assert.False(ExpSetup.ShowInUI(player, SkillKind.MaxBullets));
	}

	[Fact]
	public void ThePremiumBonusesAreGoldStarsAndRubiesInOneSharedList()
	{
		Assert.Equal(new[] { RewardType.GOLD, RewardType.STARS, RewardType.RUBIES }, BonusSetup.GetPremiumBonuses().Select(bonus => bonus.rewardType));
		// Every call returns the same instance, one shared list rather than a new one.
		Assert.Same(BonusSetup.GetPremiumBonuses(), BonusSetup.GetPremiumBonuses());
	}
}
