/*
 * Tests sharing, invites, prices and stats reports on each platform. Platform resets the harness,
 * loads level03 for the human campaign and adds the chosen service. ShareAll fires every kind of
 * share in a fixed order, and Texts holds the expected text for each in that order. Results are
 * read from the URLs the standalone service opens or from the scripts the web services hand to the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using JsonFx.Json;
using UnityEngine;
using Xunit;

public class ShareTests
{
	/// <summary>
	/// The entries follow ShareAll's call order and keep the description keys as they appear in the
	/// shared text.
	/// </summary>
	static readonly string[] Texts =
	{
		"I found the artifact Amulet (level 2): AmuletDescr",
		"I won level 3 on Hard with ***! Next up: level04Name. level04Descr",
		"My Boiler is now level 4: BoilerDescriptionSmall",
		"I unlocked the Cage: CageDescriptionSmall",
		"My Ent is now level 5: EntDescr",
		"I unlocked the Dragon: DragonDescr",
		"My None spell is now level 6: None_Desc",
		"I learned the None spell: None_Desc",
		"My hero reached level 7!",
	};

	static T Platform<T>() where T : AbstractWebPlatform
	{
		Harness.Reset();
		Session.sessionPlayer.CurrentCampaign = Campaign.HumanCampaign;
		Application.LoadLevel("level03");
		return new GameObject("IntegrationService").AddComponent<T>();
	}

	static void ShareAll(AbstractWebPlatform platform)
	{
		platform.ShareCollectArtifact(new Artifact { ArtifactKind = "Amulet", Level = 2 });
		platform.ShareWin(3, DifficultyLevel.Hard);
		platform.ShareUpgrade(BuildingKind.Boiler, 4);
		platform.ShareUnlock(BuildingKind.Cage);
		platform.ShareUpgrade(MonsterKind.Ent, 5);
		platform.ShareUnlock(MonsterKind.Dragon);
		platform.ShareUpgrade(SpellKind.None, 6);
		platform.ShareUnlock(SpellKind.None);
		platform.ShareLevelUp(7);
	}

	static string Parameter(string url, string name)
	{
		// Finds name= and reads up to the next &, then URL-decodes the value. The parameter must
		// therefore not be the last one in the URL.
		var start = url.IndexOf(name + "=") + name.Length + 1;
		return WebUtility.UrlDecode(url.Substring(start, url.IndexOf('&', start) - start));
	}

	[Fact]
	public void StandaloneOpensTheSharePageWithTitleTextPortalAndImage()
	{
		var platform = Platform<DalderioStandalonePaymentService>();
		Screen.fullScreen = true;
		ShareAll(platform);

		// Sharing leaves full screen before it opens the page.
		Assert.False(Screen.fullScreen);
		// Newlines in a summary appear as a space followed by CRLF.
		Assert.Equal(Texts.Select(text => text.Replace("\n", " \r\n")), Application.openedUrls.Select(url => Parameter(url, "p[summary]")));
		var win = Application.openedUrls[1];
		Assert.Equal("Victory in the Human campaign!", Parameter(win, "p[title]"));
		Assert.Equal("http://game-portal.example/", Parameter(win, "p[url]"));
		Assert.Equal("http://game-portal.example/public/images/wallImages50x50/English/Win/HumanCampaign_3.png", Parameter(win, "p[images][0]"));
		// The share URL ends with the page size parameters.
		Assert.EndsWith("&width=723&height=325", win);
	}

	[Fact]
	public void KongregateSendsTheEscapedTextToTheShoutBox()
	{
		ShareAll(Platform<KongregatePaymentService>());
		// Each text is passed inside a call that skips guests, in the same order as the shares.
		Assert.Equal(Texts.Select(text => "if(!isGuest()){kongregate.services.showShoutBox('" + text + "')}"), Application.externalEvals);
	}

	[Fact]
	public void MailRuPostsTheStreamObject()
	{
		ShareAll(Platform<MoimirRu>());
		// Substring drops 26 leading and 2 trailing characters around the JSON argument before it
		// is deserialized.
		var posts = Application.externalEvals.Select(script => JsonReader.Deserialize<MoiMirStreamObject>(script.Substring(26, script.Length - 28))).ToList();
		Assert.Equal(Texts, posts.Select(post => post.text));
		Assert.Equal("A new artifact in the Human campaign!", posts[0].title);
		Assert.Equal("http://game-portal.example/public/images/wallImages50x50/English/Artifact/Amulet.png", posts[0].img_url);
		Assert.Equal("Find yours", posts[0].action_links.Single().text);
		Assert.Equal("param=1", posts[0].action_links.Single().href);
	}

	[Fact]
	public void InvitesAndPricesOnEachPlatform()
	{
		var standalone = Platform<DalderioStandalonePaymentService>();
		standalone.InviteFriends();
		// Standalone invites open the sharer page for the portal. Each platform quotes the
		// 100-ruby price in its own currency.
		Assert.Equal("http://www.facebook.com/sharer.php?u=http%3A%2F%2Fgame-portal.example%2F&width=723&height=325", Application.openedUrls.Single());
		Assert.Equal("$2.99", standalone.GetItemPrice(ItemType.purchase_100_rubies));

		var kongregate = Platform<KongregatePaymentService>();
		kongregate.InviteFriends();
		Assert.Equal("kongregate.services.showInvitationBox({content: 'Come try out this awesome game!'});", Application.externalEvals.Single());
		Assert.Equal("30 Kreds", kongregate.GetItemPrice(ItemType.purchase_100_rubies));

		var mailRu = Platform<MoimirRu>();
		mailRu.InviteFriends();
		Assert.Equal("mailru.app.friends.invite({text:'Play this game'});", Application.externalEvals.Single());
		Assert.Equal("25 mailiki", mailRu.GetItemPrice(ItemType.purchase_100_rubies));
	}

	[Fact]
	public void KongregateReportsHeroLevelsAndCompletedCampaigns()
	{
		var kongregate = Platform<KongregatePaymentService>();
		kongregate.ReportHeroLevelUp(MonsterKind.Elf, 5);
		kongregate.ReportHeroLevelUp(MonsterKind.SteamHero, 6);
		kongregate.ReportHeroLevelUp(MonsterKind.Ent, 7);
		kongregate.ReportCampaignCompleted(Campaign.NatureCampaign);
		// Four calls produce only three scripts: the Ent level-up reports nothing, while Elf and
		// SteamHero report under their own stat names.
		Assert.Equal(3, Application.externalEvals.Count);
		Assert.StartsWith("kongregate.stats.submit(\"AtaraLevel\",5)", Application.externalEvals[0]);
		Assert.StartsWith("kongregate.stats.submit(\"VinceLevel\",6)", Application.externalEvals[1]);
		Assert.StartsWith("kongregate.stats.submit(\"NatureCampaignCompleted\",1)", Application.externalEvals[2]);
	}

	[Fact]
	public void TheNextLevelFollowsTheCurrentOneAndTheEndlessLevelFollowsTheLast()
	{
		Platform<DalderioStandalonePaymentService>();
		// level03 has index 3 and its next level is level04. After level24 comes the campaign's
		// endless level, and from the main menu the campaign's first level.
		Assert.Equal(3, Session.CurrentLevel.Index);
		Assert.Equal("level04", Session.DetectNextUnlockedOrEndlessLevel().Name);
		Application.LoadLevel("level24");
		Assert.Equal("HumanCampaignEndless", Session.DetectNextUnlockedOrEndlessLevel().Name);
		Application.LoadLevel("MainMenu");
		Assert.Equal("level01", Session.DetectNextUnlockedOrEndlessLevel().Name);
		Session.sessionPlayer.CurrentCampaign = Campaign.NatureCampaign;
		Assert.Equal("nature01", Session.DetectNextUnlockedOrEndlessLevel().Name);
		// Utils.Multiply repeats a string, so "*" three times gives the *** seen in the win share
		// text.
		Assert.Equal("***", Utils.Multiply("*", 3));
	}
}
