/*
 * Signs in, then carries all lobby traffic through coroutines that run on this behaviour. Start
 * fills uid through ParseParams, stores the callbacks through Init and calls Auth. The token from
 * the answer goes into currentAuth, and OnAuthorized then starts the first wealth sync and the
 * ping loop. Every signed-in call passes through WrapRequest, which copies that token and throws
 * while currentAuth is null, so only the sign-in may be sent before its answer. Add changes a
 * balance locally at once, and the change waits in transactionContainer until a sync reports it
 * and reconciles the balances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.run.Requests.Canceling;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The partner platform the game runs on and its link to the lobby server: sign-in, wealth, payments,
/// friends and duels. It sits on the GameObject named "IntegrationService", which the web page's
/// callbacks address, and its Awake makes it Session.IntegrationService.
/// </summary>
internal abstract class AbstractWebPlatform : MonoBehaviour
{
	/// <summary>
	/// Seconds between pings. The wait comes before each ping, so the first one goes out this long
	/// after sign-in.
	/// </summary>
	const float PingInterval = 3f;
	/// <summary>
	/// ParseParams fills this in Start, before Init and Auth are called with it.
	/// </summary>
	protected string uid;
	protected string data;
	public PlayerToken currentAuth;
	public List<FriendInfo> friends = new List<FriendInfo>();
	/// <summary>
	/// Holds local wealth changes the server has not confirmed yet. Add appends to it, and only a
	/// successful sync removes entries.
	/// </summary>
	internal readonly TransactionContainer transactionContainer = new TransactionContainer();
	/// <summary>
	/// Holds transactions that a sync has sent but whose answer is still out, so an overlapping
	/// sync reports each one only once. Entries are matched by reference, because Transaction
	/// overrides no equality.
	/// </summary>
	readonly List<Transaction> reporting = new List<Transaction>();
	/// <summary>
	/// Stays false until the first successful sync. That sync takes the server balances as they are
	/// and does not read rises as purchases.
	/// </summary>
	internal bool wealthSynced;
	/// <summary>
	/// A type with no entry reads as 0 through Get.
	/// </summary>
	readonly Dictionary<WealthType, int> wealth = new Dictionary<WealthType, int>();
	IPurchaseCallback purchaseCallback;
	/// <summary>
	/// Init sets this. It runs once after the sync that follows sign-in, and only if that sync
	/// succeeds.
	/// </summary>
	IntegrationCallback integrationCallback;

	public PlayerToken CurrentAuth
	{
		get { return currentAuth; }
	}

	void Awake()
	{
		Session.IntegrationService = this;
		GlobalSetup.CheckProjectSettings();
	}

	void Start()
	{
		// ParseParams must run first, because Init and Auth both take uid.
		ParseParams();
		Init(new DefaultPurchaseCallback(), delegate { Debug.Log("Signed in to " + GetPartnerName()); }, uid);
		Auth(uid);
	}

	public abstract AuthRequest GetAuthRequest();
	public abstract void InviteFriends();
	public abstract bool IsFriendsSupported();
	public abstract void ShareCollectArtifact(Artifact artifact);
	public abstract void ShareWin(int starsCount, DifficultyLevel difficultyLevel);
	public abstract void ShareUpgrade(BuildingKind kind, int level);
	public abstract void ShareUnlock(BuildingKind kind);
	public abstract void ShareUpgrade(MonsterKind kind, int level);
	public abstract void ShareUnlock(MonsterKind kind);
	public abstract void ShareUpgrade(SpellKind kind, int level);
	public abstract void ShareUnlock(SpellKind kind);
	public abstract void ShareLevelUp(int level);
	public abstract string GetPartnerShareIcon();
	public abstract string GetPartnerCurrencyIcon();
	public abstract bool CanShare();
	public abstract string GetPartnerName();
	public abstract void Purchase(ItemType type);
	public abstract void SyncFriends(string data);
	public abstract string GetItemPrice(ItemType type);

	public virtual string GetClientId()
	{
		return null;
	}

	public virtual void ParseParams(string userid = "")
	{
		uid = userid;
	}

	public virtual void Init(IPurchaseCallback anPurchaseCallback, IntegrationCallback aCallback, string userid)
	{
		purchaseCallback = anPurchaseCallback;
		integrationCallback = aCallback;
	}

	public virtual void Auth(string userid)
	{
		// The userid argument is not used here; the request comes from the subclass's
		// GetAuthRequest.
		StartCoroutine(RequestAuthCoroutine(GetAuthRequest()));
	}

	public virtual string GetPartnerUrl()
	{
		return "http://game-portal.example/";
	}

	public virtual void ReportHeroLevelUp(MonsterKind hero, int level)
	{
	}

	public virtual void ReportCampaignCompleted(Campaign campaign)
	{
	}

	public virtual void OnAuthorized()
	{
		// Both start only here because both need currentAuth; WrapRequest would throw before
		// sign-in.
		StartCoroutine(SyncWealthCoroutine(integrationCallback));
		StartCoroutine(PingCoroutine());
	}

	/// <summary>
	/// Asks the lobby every few seconds for news and runs the command that it hands on (a duel's).
	/// </summary>
	IEnumerator PingCoroutine()
	{
		// The loop never ends on its own. It stops only when the behaviour's coroutines stop, for
		// example when the object is disabled or destroyed.
		while (true)
		{
			yield return new WaitForSeconds(PingInterval);
			// A ping does not wait for the previous answer, so a server slower than PingInterval
			// gets overlapping pings. Send only logs a failed ping.
			Send<PingResponse>(new PingRequest(), delegate(PingResponse answer)
			{
				if (answer.command != null)
				{
					answer.command.DoCommand();
				}
			});
		}
	}

	public IEnumerator RequestAuthCoroutine(AuthRequest auth)
	{
		auth.clientId = GetClientId();
		return SendPostRequest(auth, delegate(WWWRequest answer)
		{
			// On failure currentAuth keeps its old value and OnAuthorized never runs, so no sync
			// or ping starts.
			if (answer.www.error != null)
			{
				Debug.LogError("Sign-in failed: " + answer.www.error);
				return;
			}
			currentAuth = WWWRequestEncoder.DecodeResponse<PlayerToken>(answer);
			OnAuthorized();
		});
	}

	public IEnumerator SendPostRequest(Request request, Action<WWWRequest> callback)
	{
		var www = WWWRequestEncoder.Post(request.url, request);
		yield return www;
		callback(new WWWRequest(request, www));
	}

	public IEnumerator SendPostRequestArray<T>(Request request, List<T> items, Action<WWWRequest> onSuccess, Action<WWWRequest> onError)
	{
		// The token goes in the query string because the body is the item list. Nothing here wraps
		// the request, so request.playerToken must already be set.
		var www = WWWRequestEncoder.Post(request.url + "?playerToken=" + WWW.EscapeURL(request.playerToken), items);
		yield return www;
		(www.error == null ? onSuccess : onError)(new WWWRequest(request, www));
	}

	/// <summary>
	/// Sends a GET. On error it only logs, and the callback is never called.
	/// </summary>
	public IEnumerator SendSimpleRequestToUrl(string url, Action<string> callback)
	{
		var www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.LogError(url + ": " + www.error);
		}
		else
		{
			callback(www.text);
		}
	}

	/// <summary>
	/// Posts a signed-in request; the callback gets the answer, and nothing when the server refuses.
	/// </summary>
	public void Send<T>(Request request, Action<T> callback)
	{
		// Wrapping happens before the coroutine starts, so a call before sign-in throws here, in
		// the caller.
		WrapRequest(request);
		StartCoroutine(SendPostRequest(request, delegate(WWWRequest answer)
		{
			if (answer.www.error != null)
			{
				Debug.LogError(request.url + ": " + answer.www.error);
			}
			else if (callback != null)
			{
				// Decoding happens only when a callback is given, so fire-and-forget calls never
				// decode their answer.
				callback(WWWRequestEncoder.DecodeResponse<T>(answer));
			}
		}));
	}

	public void ProcessPayment(InitPayment payment, Action<string> callback)
	{
		StartCoroutine(SendPostRequest(payment, delegate(WWWRequest answer)
		{
			// The answer must contain a "data" entry. On a transport error the callback receives
			// null.
			callback(answer.www.error == null ? WWWRequestEncoder.DecodeResponse<Dictionary<string, string>>(answer)["data"] : null);
		}));
	}

	public void WrapRequest(Request request)
	{
		if (currentAuth == null)
		{
			throw new InvalidOperationException("Nobody is signed in.");
		}
		request.playerToken = currentAuth.playerToken;
	}

	public int Get(WealthType type)
	{
		// A missing type leaves balance at its default, 0.
		int balance;
		wealth.TryGetValue(type, out balance);
		return balance;
	}

	public void Add(WealthType type, int amount, TransactionType transactionType)
	{
		// The balance moves at once by the signed amount, so a spend must pass a negative amount
		// to lower it.
		wealth[type] = Get(type) + amount;
		transactionContainer.transactionQueue.Add(new Transaction { type = type, amount = amount, transactionType = transactionType });
	}

	public void GiveEnchant(WealthType type)
	{
		Add(type, 1, TransactionType.PurchasePremium);
	}

	public void SyncWealth()
	{
		// This sync has no callback and may overlap a running one; the reporting list stops both
		// from sending the same transactions.
		StartCoroutine(SyncWealthCoroutine(null));
	}

	/// <summary>
	/// Reports the queued transactions that no other sync is reporting and takes the balances back,
	/// with the spends still queued. After the first sync, a balance that the server raised is a
	/// purchase, handed to the purchase callback, which records it.
	/// </summary>
	IEnumerator SyncWealthCoroutine(IntegrationCallback then)
	{
		var reported = transactionContainer.transactionQueue.Except(reporting).ToList();
		var request = new ReportTransactionsRequest(reported);
		WrapRequest(request);
		// Marking happens before the yield, so a sync started in the meantime skips these
		// transactions.
		reporting.AddRange(reported);
		var www = WWWRequestEncoder.Post(request.url, request);
		yield return www;
		// The marks are cleared whether or not the post worked, so after a failure the same
		// transactions are sent again next time.
		reporting.RemoveAll(reported.Contains);
		if (www.error != null)
		{
			Debug.LogError("Wealth sync failed: " + www.error);
			yield break;
		}
		// Transactions are removed only on success; anything added during the request stays
		// queued.
		transactionContainer.transactionQueue.RemoveAll(reported.Contains);
		foreach (var balance in JsonReader.Deserialize<List<WealthBalance>>(www.text))
		{
			// The type string must match a WealthType name exactly, because Enum.Parse is
			// case-sensitive here.
			var type = (WealthType)Enum.Parse(typeof(WealthType), balance.type);
			// Sums the spends still queued, which the server balance does not include yet.
			var pending = transactionContainer.transactionQueue.Where(t => t.type == type && t.transactionType == TransactionType.Spend).Sum(t => t.amount);
			// Example: a -20 spend is queued during the request, leaving the local balance at 80.
			// If the server says 100, rise is 100 - 20 - 80 = 0 and no purchase is made. If the
			// server says 150, rise is 50 and a purchase of 50 is reported.
			var rise = balance.balance + pending - Get(type);
			if (wealthSynced && rise > 0)
			{
				// RUBIES maps to purchase_rubies and any other type to premium_account. The local
				// balance is not set on this path.
				purchaseCallback.PurchaseMade(type == WealthType.RUBIES ? ItemType.purchase_rubies : ItemType.premium_account, balance.balance, rise);
			}
			else
			{
				// The local balance becomes the server's balance plus the queued spends, which
				// drops any other local difference.
				wealth[type] = balance.balance + pending;
			}
		}
		wealthSynced = true;
		// Runs only after a successful sync; after sign-in it is Init's callback.
		if (then != null)
		{
			then();
		}
	}

	public string GetShareText(string action, KindKind kind, Campaign campaign, Dictionary<string, string> texts)
	{
		return GetShareTemplate("ShareText_", action, kind, campaign, texts);
	}

	public string GetShareImageTitle(string action, KindKind kind, Campaign campaign, Dictionary<string, string> texts)
	{
		return GetShareTemplate("ShareTitle_", action, kind, campaign, texts);
	}

	public string GetShareButtonText(string action, KindKind kind, Campaign campaign, Dictionary<string, string> texts)
	{
		return GetShareTemplate("ShareButton_", action, kind, campaign, texts);
	}

	/// <summary>
	/// The localized template for the action and kind, its {key} places filled from texts and
	/// {campaign} with the campaign's name.
	/// </summary>
	static string GetShareTemplate(string part, string action, KindKind kind, Campaign campaign, Dictionary<string, string> texts)
	{
		// The key is part, then action, then "_", then the kind's name; the campaign is localized
		// by its enum name. {campaign} is filled before the texts, so a text value containing
		// "{campaign}" stays as written.
		var template = Localization.Localize(part + action + "_" + kind).Replace("{campaign}", Localization.Localize(campaign.ToString()));
		foreach (var text in texts)
		{
			template = template.Replace("{" + text.Key + "}", text.Value);
		}
		return template;
	}

	public Request SyncMyInfoRequest(string name, string photo, string gender, int age, string language)
	{
		var request = new MyInfoRequest(name, photo, gender, age, language);
		WrapRequest(request);
		return request;
	}

	public Request SyncFriendsRequest(List<SyncFriend> friends)
	{
		var request = new GetFriendsRequest();
		WrapRequest(request);
		return request;
	}

	public void UpdateFriends(List<FriendInfo> friends)
	{
		// Keeps the given list itself, not a copy.
		this.friends = friends;
	}

	public void ReportRefererRequest(string referer)
	{
		// No callback is given, so the answer is dropped.
		Send<object>(new RefererRequest(referer), null);
	}

	public void ChangeUid(string uid, string data, Action<ChangeUidResponse> callback)
	{
		Send(new ChangeUidRequest(uid, data), callback);
	}

	public void GetFriendInfo(FriendInfo friend, Action<FriendInfoResponse> callback)
	{
		// Looks the friend up by uid together with this platform's partner name.
		Send(new GetFriendInfoRequest(friend.uid, GetPartnerName()), callback);
	}

	public void GetDuelInvite(Action<DuelInvite> callback)
	{
		Send(new DuelGetInvite(), callback);
	}

	/// <summary>
	/// The four duel calls are fire-and-forget: with no callback, the answer is neither decoded nor
	/// used.
	/// </summary>
	public void DuelStartRequest()
	{
		Send<DuelCreateResponse>(new DuelStart(), null);
	}

	public void DuelDenyRequest()
	{
		Send<DuelCreateResponse>(new DuelDeny(), null);
	}

	public void DuelFinishRequest()
	{
		Send<DuelCreateResponse>(new DuelFinish(), null);
	}

	public void DuelCancelRequest()
	{
		Send<DuelCreateResponse>(new DuelCancel(), null);
	}
}
