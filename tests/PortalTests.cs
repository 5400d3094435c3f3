/*
 * Tests the web platform services. Start clears the harness, sets the page address and adds the
 * service as the IntegrationService object. The page talks to the game through messages sent to
 * that object, and the game answers with scripts collected in Application.externalEvals. Sign-in
 * reaches the in-process LobbyServer and is complete once wealth has synced. Login builds the
 * Base64 JSON login data the Mail.Ru service reads, with any extra keys appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PortalTests
{
	static T Start<T>(string pageAddress = "") where T : AbstractWebPlatform
	{
		Harness.Reset();
		// The address is set before the component is added, so the service's first frame already
		// sees it.
		Application.srcValue = pageAddress;
		var platform = new GameObject("IntegrationService").AddComponent<T>();
		Harness.Frames(1);
		return platform;
	}

	static string Login(string extra)
	{
		// The base keys are vid, session_key and app_id. Any extra text must begin with a comma to
		// stay valid JSON.
		var json = "{\"vid\": \"2001\", \"session_key\": \"key\", \"app_id\": \"1\"" + extra + "}";
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
	}

	[Fact]
	public void KongregateReadsUidAndDataFromThePageAddressAndHandsThePageItsScript()
	{
		var platform = Start<KongregatePaymentService>("http://kongregate.example/games/sd?kongregate=1&uid=77&data=name|token");
		var auth = (AuthRequestWithData)platform.GetAuthRequest();
		Assert.Equal("77", auth.uid);
		Assert.Equal("name|token", auth.data);
		// Exactly one script is evaluated at start: the call asking the page to initialise the API
		// and report back through OnKongregateAPILoaded.
		Assert.Contains("kongregateUnitySupport.initAPI('IntegrationService', 'OnKongregateAPILoaded')", Application.externalEvals.Single());
	}

	[Fact]
	public void KongregateSignsInWhenItsApiLoadsThenSyncsTheProfileAndFriendsOnceTheLobbyAnswered()
	{
		LobbyServer.AddKongregateUser("1001", "Alice", "http://cdn.example/alice.png", "1002");
		LobbyServer.AddKongregateUser("1002", "Bob", "http://cdn.example/bob.png");
		var platform = Start<KongregatePaymentService>();
		var lobbyAnswer = new TaskCompletionSource();
		// Holding the lobby's sign-in answer shows that profile and friend sync wait for it. The
		// sleep gives the sign-in request time to reach the server before the hold is released.
		LobbyServer.SignInHold = lobbyAnswer.Task;
		platform.gameObject.SendMessage("OnKongregateAPILoaded", "1001|Alice|token");
		Thread.Sleep(200);
		Harness.Frames(1);
		lobbyAnswer.SetResult();
		Harness.RunUntil(() => platform.friends.Count == 1 && platform.wealthSynced);

		var account = Harness.Account();
		// The API message carries uid, name and token separated by bars. The uid becomes the
		// account, kga the partner, and name|token the sign-in data.
		Assert.Equal(new[] { "1001", "kga", "Alice|token" }, new[] { account.uid, account.partner, (string)account.signIn["data"] });
		Assert.Equal("http://cdn.example/alice.png", (string)account.profile["photo"]);
		Assert.Equal("Bob", platform.friends.Single().name);
		Assert.Contains("addEventListener('login'", Application.externalEvals[1]);

		// A second API-loaded message is ignored: it creates no second account and sends no
		// further scripts.
		platform.gameObject.SendMessage("OnKongregateAPILoaded", "1002|Bob|token");
		Harness.Frames(2);
		Assert.Single(LobbyServer.Accounts);
		Assert.Equal(2, Application.externalEvals.Count);
	}

	[Fact]
	public void AKongregateGuestSignsInWithTheDeviceIdAndALaterLoginChangesTheUid()
	{
		LobbyServer.AddKongregateUser("1003", "Carl", "http://cdn.example/carl.png");
		var platform = Start<KongregatePaymentService>();
		platform.gameObject.SendMessage("OnKongregateAPILoaded", "0|Guest|token");
		Harness.RunUntil(() => platform.wealthSynced);
		var account = Harness.Account();
		// A guest uid of 0 signs in under the device id, with the data marked guest. A later
		// sign-in message moves the account to the real uid, keeps save format 16 and loads the
		// profile.
		Assert.Equal(GlobalSetup.DeviceID, account.uid);
		Assert.Equal("Guest|token|guest", (string)account.signIn["data"]);

		platform.gameObject.SendMessage("OnKongregateUserSignedIn", "1003|Carl|token3");
		Harness.RunUntil(() => account.profile != null);
		Assert.Equal("1003", account.uid);
		Assert.Equal(16, (int)account.save["format"]);
		Assert.Equal("Carl", (string)account.profile["name"]);
	}

	[Fact]
	public void KongregatePurchaseHandsThePageItsScriptAndItsCallbackSyncsWealth()
	{
		var platform = Start<KongregatePaymentService>();
		platform.gameObject.SendMessage("OnKongregateAPILoaded", "1001|Alice|token");
		Harness.RunUntil(() => platform.wealthSynced);
		platform.Purchase(ItemType.premium_account);
		// The purchase only hands the page a script. The wealth changes after the callback makes
		// the platform sync again from the server.
		Assert.Equal("Purchase('premium_account')", Application.externalEvals.Last());

		LobbyServer.Credit("1001", "PREMIUM_ACCOUNT", 1);
		platform.gameObject.SendMessage("PurchaseCallback", "{\"success\": true}");
		Harness.RunUntil(() => platform.Get(WealthType.PREMIUM_ACCOUNT) == 1);
	}

	[Fact]
	public void MailRuSignsInWithTheLoginDataThenSyncsProfileFriendsAndReferer()
	{
		var platform = Start<MoimirRu>();
		// At start the service asks the page for login data, and the reply arrives as
		// LoadLoginData.
		Assert.StartsWith("passLoginData();", Application.externalEvals.Single());
		platform.gameObject.SendMessage("LoadLoginData", Login(", \"window_id\": \"w\", \"referer_id\": \"2002\""));
		Harness.RunUntil(() => platform.wealthSynced && Harness.Account().referer != null);
		var account = Harness.Account();
		// vid becomes the uid, mma the partner and referer_id the referer. The raw Base64 string
		// itself is stored as the sign-in data.
		Assert.Equal(new[] { "2001", "mma", "2002" }, new[] { account.uid, account.partner, account.referer });
		Assert.Equal(Login(", \"window_id\": \"w\", \"referer_id\": \"2002\""), (string)account.signIn["data"]);
		Assert.Contains(Application.externalEvals, script => script.StartsWith("mailru.common.users.getInfo"));
		Assert.Contains(Application.externalEvals, script => script.StartsWith("mailru.common.friends.getAppUsers"));

		platform.gameObject.SendMessage("LoadMyInfo", "{\"name\": \"Carol\", \"pic\": \"http://cdn.example/carol.png\", \"sex\": \"female\"}");
		platform.gameObject.SendMessage("LoadMyFriends", "[{\"uid\": \"2002\", \"first_name\": \"Dave\", \"last_name\": \"D\", \"pic\": \"http://cdn.example/dave.png\"}]");
		Harness.RunUntil(() => account.profile != null && platform.friends.Count == 1);
		// The profile gets English as its language, though the page's reply carries none.
		Assert.Equal(new[] { "Carol", "female", "English" }, new[] { (string)account.profile["name"], (string)account.profile["gender"], (string)account.profile["language"] });
		Assert.Equal(new[] { "Dave", "D" }, new[] { platform.friends[0].name, platform.friends[0].lastName });
	}

	[Fact]
	public void MailRuNeedsItsFourLoginKeysReportsNoMissingRefererAndSendsNoEmptyFriendList()
	{
		var platform = Start<MoimirRu>();
		// Without window_id, one of the four required keys, reading the login data throws.
		Assert.Throws<KeyNotFoundException>(() => platform.gameObject.SendMessage("LoadLoginData", Login("")));
		platform.gameObject.SendMessage("LoadLoginData", Login(", \"window_id\": \"w\""));
		Harness.RunUntil(() => platform.wealthSynced);
		var account = Harness.Account();
		account.friends.Add(new JsonObject { ["uid"] = "2003" });
		// An empty friend list from the page is not passed on, so the friend already on the
		// account stays. Without referer_id, no referer is set.
		platform.gameObject.SendMessage("LoadMyFriends", "[]");
		Harness.Frames(5);
		Assert.Null(account.referer);
		Assert.Single(account.friends);
	}

	[Fact]
	public void MailRuLogsTheInvitedIds()
	{
		var platform = Start<MoimirRu>();
		// Each id in the JSON array is logged on its own line.
		var log = Harness.Log(() => platform.gameObject.SendMessage("InviteFriendsCallback", "[5, 6]"));
		Assert.Contains("Uid: 5", log);
		Assert.Contains("Uid: 6", log);
	}

	[Fact]
	public void MailRuPurchaseHandsThePageThePaymentsDialogOnlyWhenSignedIn()
	{
		var platform = Start<MoimirRu>();
		// Before sign-in, a purchase adds no script beyond the one sent at start.
		platform.Purchase(ItemType.purchase_100_rubies);
		Harness.Frames(2);
		Assert.Single(Application.externalEvals);

		platform.gameObject.SendMessage("LoadLoginData", Login(", \"window_id\": \"w\""));
		Harness.RunUntil(() => platform.wealthSynced);
		Screen.fullScreen = true;
		// Once signed in, the purchase leaves full screen and asks the page to open the payments
		// dialog with the service name and the price.
		platform.Purchase(ItemType.purchase_100_rubies);
		Harness.RunUntil(() => Application.externalEvals.Last().StartsWith("mailru.app.payments.showDialog"));
		Assert.Contains("service_name: 'purchase_100_rubies', mailiki_price: 100}.service_name", Application.externalEvals.Last());
		Assert.False(Screen.fullScreen);
	}
}
