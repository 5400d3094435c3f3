/*
 * Tests for the payment services: sign-in identity, local wealth and its transaction queue, sync
 * with the account record, purchases and the payment error popup. Each test signs in through
 * Harness.SignIn and compares the service with Harness.Account. Server replies are asynchronous,
 * so the tests use Harness.RunUntil to wait for a condition.
 */
using UnityEngine;
using Xunit;

public class WealthTests
{
	[Fact]
	public void StandaloneSignsInWithTheDeviceId()
	{
		var platform = Harness.SignIn<DalderioStandalonePaymentService>();
		var account = Harness.Account();
		// The standalone service uses the device's unique identifier as uid and partner "dua".
		// Signing in also makes it the session's integration service.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, account.uid);
		Assert.Equal("dua", account.partner);
		Assert.Equal(account.token, platform.CurrentAuth.playerToken);
		Assert.Same(platform, Session.IntegrationService);
	}

	[Fact]
	public void DalderioSignsInWithTheDeviceIdAndItsClientId()
	{
		// This service uses GlobalSetup.DeviceID both as uid and as the clientId in the sign-in
		// data, with partner "msa".
		Harness.SignIn<DalderioPaymentService>();
		var account = Harness.Account();
		Assert.Equal("msa", account.partner);
		Assert.Equal(GlobalSetup.DeviceID, account.uid);
		Assert.Equal(GlobalSetup.DeviceID, (string)account.signIn["clientId"]);
	}

	[Fact]
	public void AddQueuesATransactionThatOneSyncReportsOnceAndEmpties()
	{
		var platform = Harness.SignIn<DalderioStandalonePaymentService>();
		platform.Add(WealthType.RUBIES, 40, TransactionType.Spend);
		platform.SyncWealth();
		platform.Add(WealthType.RUBIES, -15, TransactionType.Spend);
		// The local balance updates at once (40 - 15 = 25). Both transactions stay unreported,
		// because the first sync had no chance to run before RunUntil.
		Assert.Equal(25, platform.Get(WealthType.RUBIES));
		Assert.Equal(2, platform.transactionContainer.GetUnreportedTransactionsCount());

		platform.SyncWealth();
		Harness.RunUntil(() => platform.transactionContainer.GetUnreportedTransactionsCount() == 0);
		// After one drained sync the account holds 25, matching the local balance.
		Assert.Equal(25, Harness.Account().wealth["RUBIES"]);
		Assert.Equal(25, platform.Get(WealthType.RUBIES));
	}

	[Fact]
	public void PaidRubiesAndPremiumReachThePurchaseCallbackOnceAfterASync()
	{
		var platform = Harness.SignIn<DalderioStandalonePaymentService>();
		LobbyServer.Credit(Harness.Account().uid, "RUBIES", 100);
		LobbyServer.Credit(Harness.Account().uid, "PREMIUM_ACCOUNT", 1);
		platform.SyncWealth();
		Harness.RunUntil(() => platform.Get(WealthType.RUBIES) == 100);
		Assert.Equal(1, platform.Get(WealthType.PREMIUM_ACCOUNT));
		// Pulled credits count as two unreported local transactions, one per wealth type.
		Assert.Equal(2, platform.transactionContainer.GetUnreportedTransactionsCount());

		platform.SyncWealth();
		Harness.RunUntil(() => platform.transactionContainer.GetUnreportedTransactionsCount() == 0);
		// Reporting them back leaves the account at 100 and 1, not doubled.
		Assert.Equal(100, Harness.Account().wealth["RUBIES"]);
		Assert.Equal(1, Harness.Account().wealth["PREMIUM_ACCOUNT"]);
		Assert.Equal(100, platform.Get(WealthType.RUBIES));
	}

	[Fact]
	public void BuyingOpensThePaymentsPageAndCreditsNothingUnpaid()
	{
		var platform = Harness.SignIn<DalderioStandalonePaymentService>();
		// Each purchase opens one payment page, vip for the premium account and ruby for rubies.
		// The account records the payments but credits nothing until paid.
		platform.Purchase(ItemType.premium_account);
		platform.Purchase(ItemType.purchase_100_rubies);
		Harness.RunUntil(() => Application.openedUrls.Count == 2);
		Assert.StartsWith("http://game-portal.example/payments.php?payment=xsolla&type=vip&lang=English&data=", Application.openedUrls[0]);
		Assert.Contains("type=ruby", Application.openedUrls[1]);
		Assert.Equal(2, Harness.Account().payments.Count);
		Assert.All(Harness.Account().wealth.Values, balance => Assert.Equal(0, balance));
	}

	[Fact]
	public void BuyingSignedOutOrRefusedShowsThePaymentError()
	{
		var platform = Harness.SignIn<DalderioStandalonePaymentService>();
		var sceneRoot = new GameObject("UI Root (2D)").AddComponent<UIRoot>();
		// With no current auth the popup shows at once, parented under the UI root.
		platform.currentAuth = null;
		platform.Purchase(ItemType.purchase_100_rubies);
		Assert.Equal("The payment could not be started. Please try again later.", GameObject.Find("PaymentErrorPopup").GetComponent<UILabel>().text);
		Assert.Same(sceneRoot.transform, GameObject.Find("PaymentErrorPopup").transform.parent);

		// The first popup is destroyed so that the wait below can only be met by a new one.
		Object.DestroyImmediate(GameObject.Find("PaymentErrorPopup"));
		// A token the server refuses brings the popup only after the reply, and no payment page is
		// opened.
		platform.currentAuth = new PlayerToken { playerToken = "forged" };
		platform.Purchase(ItemType.purchase_100_rubies);
		Harness.RunUntil(() => GameObject.Find("PaymentErrorPopup") != null);
		Assert.Empty(Application.openedUrls);
	}
}
