using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class DuelTests
{
	readonly DalderioStandalonePaymentService platform = Harness.SignIn<DalderioStandalonePaymentService>();

	static void Run(DuelStatus status, bool isHost = false, string gameId = null)
	{
		PingCommand command = new DuelCommand { duelStatus = status, isHost = isHost, gameId = gameId };
		command.DoCommand();
	}

	[Fact]
	public void AnUnseenInviteIsFetchedFromTheServerAndLogged()
	{
		LobbyServer.Invite("Rival", Harness.Account().uid);
		var log = Harness.Log(() => Run(DuelStatus.UnseenInvite), "Got invite");
		Assert.Contains("Got invite: Rival", log);
	}

	[Fact]
	public void ReadyStartsTheDuelOnTheServerAndCancelEndsIt()
	{
		LobbyServer.Invite("Rival", Harness.Account().uid);
		Run(DuelStatus.ReadyGame);
		Harness.RunUntil(() => Harness.Account().duelStarted);
		Run(DuelStatus.Canceled);
		Harness.RunUntil(() => Harness.Account().invite == null);
	}

	[Fact]
	public void AStartedDuelHostsOrJoinsTheGameById()
	{
		Run(DuelStatus.Started, true, "game-7");
		Assert.True(Network.isServer);
		Run(DuelStatus.Started, false, "game-7");
		Assert.True(Network.isClient);
		Assert.Equal("game-7", Network.connectedHost.gameName);
		Assert.Equal(GlobalSetup.GameType, Network.connectedHost.gameType);
	}

	[Fact]
	public void JoiningAGameThatNobodyHostsCancelsTheDuel()
	{
		LobbyServer.Invite("Rival", Harness.Account().uid);
		Run(DuelStatus.Started, false, "game-8");
		Assert.False(Network.isClient);
		Harness.RunUntil(() => Harness.Account().invite == null);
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
		png[19] = 200;
		png[23] = 100;
		File.WriteAllBytes(file, png);
		var friend = new FriendInfo { photo = "file://" + file };
		var loading = new GameObject("Loading");
		var texture = new GameObject("Photo").AddComponent<UITexture>();

		friend.GetPhoto(loading, texture, 80, 80);
		Harness.Frames(1);
		Assert.Equal(200, texture.mainTexture.width);
		Assert.Equal(new Vector3(80, 40, 0), texture.transform.localScale);
		Assert.False(loading.activeInHierarchy);

		File.Delete(file);
		var other = new GameObject("Photo").AddComponent<UITexture>();
		friend.GetPhoto(loading, other, 50, 50);
		Assert.Equal(new Vector3(50, 25, 0), other.transform.localScale);

		var failed = new GameObject("Photo").AddComponent<UITexture>();
		new FriendInfo { photo = "file://" + file }.GetPhoto(loading, failed, 50, 50);
		Assert.True(loading.activeInHierarchy);
		Harness.Frames(1);
		Assert.False(loading.activeInHierarchy);
		Assert.Null(failed.mainTexture);
	}

	[Fact]
	public void AJoinMessageReadsThroughTheLocalizedFormat()
	{
		Assert.Equal("Bob joined the chat", new ChatMsg { type = MsgType.Join, text = "Bob" }.GetText());
		Assert.Equal("hello", new ChatMsg { type = MsgType.Msg, text = "hello" }.GetText());
	}
}
