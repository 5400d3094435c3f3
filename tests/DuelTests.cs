/*
 * Tests the lobby duel flow and friend data against the in-process LobbyServer. Two platform
 * services share the process, and the value of Session.IntegrationService decides whose ping runs
 * the next command. Accept drives the invited game up to accepting the invite. The tests then
 * watch each account's pending commands, the network host the inviter starts, and what FriendInfo
 * fetches and caches. Photo download and fitting, and chat message text, are covered too.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Scripts.run.Requests.Canceling;
using UnityEngine;
using Xunit;

public class DuelTests
{
	/// <summary>
	/// This is the inviter's signed-in platform. As a field initializer it runs for every test
	/// instance, before Accept.
	/// </summary>
	readonly DalderioStandalonePaymentService platform = Harness.SignIn<DalderioStandalonePaymentService>();

	readonly LobbyAccount inviter = Harness.Account();

	/// <summary>
	/// The invited player's game beside the inviter's: Kongregate's player 1001. The inviter invites,
	/// the invited player's ping brings the invite and the player accepts it. Both games share this
	/// process, so the test then hands Session.IntegrationService to the inviter's game, whose ping
	/// runs the next command, as each game holds its own.
	/// </summary>
	KongregatePaymentService Accept()
	{
		// A second IntegrationService object plays the invited game. One frame lets it start
		// before the API-loaded message signs it in as uid 1001.
		var invited = new GameObject("IntegrationService").AddComponent<KongregatePaymentService>();
		Harness.Frames(1);
		invited.gameObject.SendMessage("OnKongregateAPILoaded", "1001|Bob|token");
		Harness.RunUntil(() => invited.wealthSynced);
		LobbyServer.Invite(inviter.uid, "1001");
		// The log filtered to "Got invite" must already show the inviter's uid, which proves the
		// invited game's ping delivered the invite.
		Assert.Contains("Got invite: " + inviter.uid, Harness.Log(() => { }, "Got invite"));
		invited.Send<object>(new DuelAccept(1), null);
		Session.IntegrationService = platform;
		return invited;
	}

	static bool Pending(LobbyAccount account, string duelStatus)
	{
		// The command list is read under the server's account lock, the same lock the lobby uses,
		// so the check does not race it.
		lock (LobbyServer.Accounts)
		{
			return account.commands.Any(command => (string)command["duelStatus"] == duelStatus);
		}
	}

	[Fact]
	public void ADuelRunsFromThePingsWithTheInviterHostingAndTheInvitedJoiningItsGame()
	{
		Accept();
		var gameId = (string)LobbyServer.Find("1001").invite["gameId"];
		// Both network roles read true because the two games share one process: the inviter hosts
		// and the invited game joins.
		Harness.RunUntil(() => Network.isClient);
		Assert.True(Network.isServer);
		Assert.Equal(gameId, Network.connectedHost.gameName);
		Assert.Equal(GlobalSetup.GameType, Network.connectedHost.gameType);
	}

	[Fact]
	public void AClientWhoseGameNeverAppearsCancelsTheDuelOnTheServer()
	{
		var invited = Accept();
		// The inviter's game closes once it has started the duel, before it hosts.
		Harness.RunUntil(() => Pending(inviter, "Started"));
		Object.DestroyImmediate(platform.gameObject);
		Session.IntegrationService = invited;
		Harness.RunUntil(() => LobbyServer.Find("1001").invite == null);
		Assert.False(Network.isClient);
	}

	[Fact]
	public void FriendInfoAsksTheServerOnceUnlessForced()
	{
		Harness.Account().friends.Add(new JsonObject { ["uid"] = "f1", ["name"] = "Eve", ["lastName"] = "E" });
		var friend = new FriendInfo { uid = "f1" };
		FriendInfoResponse answer = null;
		friend.GetAdditionalData(response => answer = response);
		Harness.RunUntil(() => answer != null);
		Assert.Equal(new[] { "Eve", "E" }, new[] { answer.name, answer.lastName });
		Assert.Equal(1200, answer.rating);

		// After the name changes on the server, an unforced call answers at once from the cache
		// with the old name. Passing true fetches the data again.
		Harness.Account().friends[0]["name"] = "Eva";
		friend.GetAdditionalData(response => answer = response);
		Assert.Equal("Eve", answer.name);
		friend.GetAdditionalData(response => answer = response, true);
		Harness.RunUntil(() => answer.name == "Eva");
	}

	[Fact]
	public void APhotoIsDownloadedOnceAndFittedKeepingItsAspect()
	{
		var file = Path.GetTempFileName();
		var png = new byte[24];
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(png, 0);
		// The PNG signature plus a width of 200 and a height of 100, stored in the low byte of
		// each big-endian header field, is enough for the loader to read the size.
		png[19] = 200;
		png[23] = 100;
		File.WriteAllBytes(file, png);
		var friend = new FriendInfo { photo = "file://" + file };
		var loading = new GameObject("Loading");
		var texture = new GameObject("Photo").AddComponent<UITexture>();

		friend.GetPhoto(loading, texture, 80, 80);
		Harness.Frames(1);
		Assert.Equal(200, texture.mainTexture.width);
		// Fitting a 200 by 100 image into an 80 by 80 box keeps the 2:1 aspect, which gives 80 by
		// 40.
		Assert.Equal(new Vector3(80, 40, 0), texture.transform.localScale);
		Assert.False(loading.activeInHierarchy);

		// Even with the file deleted, the same FriendInfo still fits the new texture to 50 by 25
		// without waiting a frame, so the first download is reused.
		File.Delete(file);
		var other = new GameObject("Photo").AddComponent<UITexture>();
		friend.GetPhoto(loading, other, 50, 50);
		Assert.Equal(new Vector3(50, 25, 0), other.transform.localScale);

		var failed = new GameObject("Photo").AddComponent<UITexture>();
		new FriendInfo { photo = "file://" + file }.GetPhoto(loading, failed, 50, 50);
		// A fresh FriendInfo that points at the missing file shows the loading object until the
		// failed load ends a frame later, and it sets no texture.
		Assert.True(loading.activeInHierarchy);
		Harness.Frames(1);
		Assert.False(loading.activeInHierarchy);
		Assert.Null(failed.mainTexture);
	}

	[Fact]
	public void AJoinMessageReadsThroughTheLocalizedFormat()
	{
		// A Join message formats its text through the localized join string, while a plain message
		// returns its text unchanged.
		Assert.Equal("Bob joined the chat", new ChatMsg { type = MsgType.Join, text = "Bob" }.GetText());
		Assert.Equal("hello", new ChatMsg { type = MsgType.Msg, text = "hello" }.GetText());
	}
}
