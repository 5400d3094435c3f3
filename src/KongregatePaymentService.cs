/*
 * Web platform integration for Kongregate. It drives the page's JavaScript API through
 * Application.ExternalEval, and the page answers by calling methods on the IntegrationService
 * object through SendMessage. Init injects helper functions and asks the API to load.
 * OnKongregateAPILoaded then sets uid and data, starts server auth and listens for later logins,
 * which OnKongregateUserSignedIn turns into a uid change. After authorization, SyncMyInfo copies
 * the profile and friends from the public user_info API to the game server. Share methods build
 * localized parameters and show a shout box.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

internal class KongregatePaymentService : AbstractWebPlatform
{

	/// <summary>
	/// Starts from the passed id, then lets the page URL's query override uid and data. Splitting
	/// on '?' and '&amp;' gives more than one piece only when the URL has parameters. Each
	/// parameter splits on its first '=' only, so "data=a=b" yields "a=b".
	/// </summary>
	public override void ParseParams(string userid = "")
	{
		uid = userid;
		string url = Application.srcValue;
		string[] urlSplitted = url.Split(new char[2] { '?', '&' });
		if (urlSplitted.Length > 1)
		{
			foreach (string item in urlSplitted)
			{
				if (item.Contains("uid="))
				{
					string[] splittedParam = item.Split(new char[1] { '=' }, 2);
					uid = splittedParam[1].Trim();
				}
				else if (item.Contains("data="))
				{
					string[] splittedParam = item.Split(new char[1] { '=' }, 2);
					data = splittedParam[1].Trim();
				}
			}
		}
	}

	public override void ShareCollectArtifact(Artifact artifact)
	{
		// Every share method leaves full screen first, so the shout box that the page shows can be
		// seen.
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("artifactName", Localization.Localize(artifact.ArtifactKind.ToString()));
		// The description keys differ by kind: artifacts and monsters use the "Descr" suffix,
		// buildings use "DescriptionSmall" and spells use "_Desc".
		parameters.Add("artifactDescr", Localization.Localize(artifact.ArtifactKind + "Descr"));
		parameters.Add("artifactLevel", artifact.Level.ToString());
		CallStreamPublish(Session.IntegrationService.GetShareText("collect", KindKind.Artifact, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void ShareWin(int starsCount, DifficultyLevel difficultyLevel)
	{
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// Names the level reported by DetectNextUnlockedOrEndlessLevel, while levelNumber is the
		// index of the current level.
		LevelConfig nextLevelConfig = Session.DetectNextUnlockedOrEndlessLevel();
		string nextLevelKey = nextLevelConfig.Name;

		parameters.Add("nextLevelName", Localization.Localize(nextLevelKey + "Name"));
		parameters.Add("nextLevelDescr", Localization.Localize(nextLevelKey + "Descr"));
		parameters.Add("levelNumber", Session.CurrentLevel.Index.ToString());
		parameters.Add("difficultyLevel", Localization.Localize(difficultyLevel.ToString()));
		parameters.Add("starCount", Utils.Multiply("*", starsCount));
		CallStreamPublish(Session.IntegrationService.GetShareText("win", KindKind.None, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void ShareUpgrade(BuildingKind kind, int level)
	{
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("buildingName", Localization.Localize(kind.ToString()));
		parameters.Add("buildingDescr", Localization.Localize(kind + "DescriptionSmall"));
		parameters.Add("buildingLevel", level.ToString());
		CallStreamPublish(Session.IntegrationService.GetShareText("upgrade", KindKind.Building, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void ShareUnlock(BuildingKind kind)
	{
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("buildingName", Localization.Localize(kind.ToString()));
		parameters.Add("buildingDescr", Localization.Localize(kind + "DescriptionSmall"));
		CallStreamPublish(Session.IntegrationService.GetShareText("unlock", KindKind.Building, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void ShareUpgrade(MonsterKind kind, int level)
	{
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("unitName", Localization.Localize(kind.ToString()));
		parameters.Add("unitDescr", Localization.Localize(kind + "Descr"));
		parameters.Add("unitLevel", level.ToString());
		CallStreamPublish(Session.IntegrationService.GetShareText("upgrade", KindKind.Monster, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void ShareUnlock(MonsterKind kind)
	{
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("unitName", Localization.Localize(kind.ToString()));
		parameters.Add("unitDescr", Localization.Localize(kind + "Descr"));
		CallStreamPublish(Session.IntegrationService.GetShareText("unlock", KindKind.Monster, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void ShareUpgrade(SpellKind kind, int level)
	{
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("spellName", Localization.Localize(kind.ToString()));
		parameters.Add("spellDescr", Localization.Localize(kind + "_Desc"));
		parameters.Add("spellLevel", level.ToString());
		CallStreamPublish(Session.IntegrationService.GetShareText("upgrade", KindKind.Spell, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void ShareUnlock(SpellKind kind)
	{
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("spellName", Localization.Localize(kind.ToString()));
		parameters.Add("spellDescr", Localization.Localize(kind + "_Desc"));
		CallStreamPublish(Session.IntegrationService.GetShareText("unlock", KindKind.Spell, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void ShareLevelUp(int level)
	{
		Screen.fullScreen = false;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("level", level.ToString());
		CallStreamPublish(Session.IntegrationService.GetShareText("levelUp", KindKind.None, Session.sessionPlayer.CurrentCampaign, parameters));
	}

	public override void Init(IPurchaseCallback anPurchaseCallback, IntegrationCallback aCallback, string userid)
	{
		// The base Init runs first, so its setup is complete before any page callback can arrive.
		base.Init(anPurchaseCallback, aCallback, userid);
		// The names 'IntegrationService' and 'OnKongregateAPILoaded' pick the receiving object and
		// method. The script also defines isGuest, Purchase and PurchaseCallback, which Purchase
		// and CallStreamPublish below rely on, so Init must run before them. Guests who try to buy
		// see the registration box, and only successful purchase results are forwarded back.
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('IntegrationService', 'OnKongregateAPILoaded') };" +
			"var sdUnity = kongregateUnitySupport.getUnityObject();" +
			"function SendMessageToUnity(obj, method, params){ sdUnity.SendMessage(obj, method, params) }" +
			"function isGuest(){ return kongregate.services.isGuest() }" +
			"function Purchase(item){ if(isGuest()){kongregate.services.showRegistrationBox()}else{kongregate.mtx.purchaseItems([item], PurchaseCallback)}}" +
			"function PurchaseCallback(result){ if(result.success){SendMessageToUnity('IntegrationService', 'PurchaseCallback', result)}}");
	}

	public override AuthRequest GetAuthRequest()
	{
		// Uses the uid and data last set by ParseParams or OnKongregateAPILoaded, tagged "kga".
		return new AuthRequestWithData(uid, "kga", data);
	}

	public void OnKongregateAPILoaded(string userInfoString)
	{
		// Ignored once an auth exists, so a repeated load event does not authenticate twice.
		if (Session.IntegrationService.CurrentAuth != null)
			return;

		Debug.Log("API Loaded: " + userInfoString.Split('|')[0]);
		string[] userInfo = userInfoString.Split('|');
		// Needs exactly three '|'-separated parts. The first becomes uid and the other two are
		// rejoined as data; any other count leaves both unchanged.
		if (userInfo.Length != 3)
			return;
		uid = userInfo[0];
		data = userInfo[1] + "|" + userInfo[2];

		// A uid of "0" is handled as a guest: it is replaced by the device id and "|guest" is
		// appended to data, so "0|a|b" authenticates as the device id with data "a|b|guest".
		if (uid == "0")
		{
			uid = GlobalSetup.DeviceID;
			data = data + "|guest";
		}
		
		StartCoroutine(RequestAuthCoroutine(GetAuthRequest()));
		
		// The listener sends user id, username and game auth token, joined by '|', to
		// OnKongregateUserSignedIn.
		Application.ExternalEval("kongregate.services.addEventListener('login', function(){" +
			                         "var services = kongregate.services;" +
			                         "var params=[services.getUserId(), services.getUsername(), services.getGameAuthToken()].join('|');" +
			                         "sdUnity.SendMessage('IntegrationService', 'OnKongregateUserSignedIn', params);" +
			                         "});");
	}

	public override void OnAuthorized()
	{
		base.OnAuthorized();
		if (uid != "0") {
			SyncMyInfo ();
		}
	}
	public void OnKongregateUserSignedIn(string userInfoString)
	{
		string[] userInfo = userInfoString.Split('|');
		if (userInfo.Length != 3)
			return;
		string userId = userInfo[0];
		string username = userInfo[1];
		string gameAuthToken = userInfo[2];
		// uid changes only if the server accepts the change. After that the save is pushed to the
		// server and the profile is synced again.
		Session.IntegrationService.ChangeUid (userId, username + "|" + gameAuthToken, delegate(ChangeUidResponse response) {
			if (response.success) {
				uid = userId;
				Session.SaveToServer (false, true, true);
				SyncMyInfo ();
			}
		});
	}

	public override void Auth(string userid)
	{
		
	}

	public override void InviteFriends()
	{
		Debug.Log ("Inviting friends:" + GetPartnerName ());
		Application.ExternalEval("kongregate.services.showInvitationBox({content: 'Come try out this awesome game!'});");
	}

	public override bool IsFriendsSupported()
	{
		return true;
	}

	public override string GetPartnerShareIcon()
	{
		return "kongregate";
	}

	public override string GetPartnerCurrencyIcon()
	{
		return "kongregate";
	}


	public override string GetPartnerUrl()
	{
		return "http://www.kongregate.com/games/DaldeRioStudio/steamdefense";
	}

	public override void Purchase(ItemType type)
	{
		// Calls the page's Purchase function defined in Init, passing the enum name of the item
		// type.
		Application.ExternalEval("Purchase('" + type + "')");
	}

	/// <summary>
	/// The result string is only logged; balances are refreshed by SyncWealth rather than read from
	/// it.
	/// </summary>
	public void PurchaseCallback(string result)
	{
		Debug.Log("Kongregate purchase callback: " + result);
		SyncWealth();
	}

	public override void SyncFriends(string data)
	{
		
	}

	public InitPayment InitPaymentRequest()
	{
		// Returns null when there is no auth yet or when WrapRequest throws; the error is logged,
		// not rethrown.
		if (Session.IntegrationService.currentAuth != null)
		{
			InitPayment ip = new InitPayment(PartnerName.KONGREGATE.ToString());

			try
			{
				Session.IntegrationService.WrapRequest(ip);
				return ip;
			}
			catch (System.Exception ex)
			{
				Debug.LogError("Error:"+ ex);
			}

		}
		return null;
	}

	public override bool CanShare()
	{
		return true;
	}


	public override string GetPartnerName()
	{
		return PartnerName.KONGREGATE.ToString();
	}

	public override string GetItemPrice(ItemType type)
	{
		// Prices are localized strings keyed by "kga_" plus the item type name, for example
		// "kga_premium_account".
		string key = "kga_";
		key += type.ToString();

		return Localization.Localize(key);
	}

	public void SyncMyInfo() {

		// Fetches this user's public info together with friend ids. The profile and friend syncs
		// below run only if that reply reports success.
		string kgApiUrl = "http://api.kongregate.com/api/user_info.json?user_id=" + uid + "&friends=true";

		Debug.Log("Sync my kg info to url: " + kgApiUrl);
		try {
		StartCoroutine(SendSimpleRequestToUrl(kgApiUrl, delegate(string s) {
			Debug.Log("Response: "+s);
			KongregateUserInfo userInfo = new JsonReader(s).Deserialize<KongregateUserInfo>();
			if (!userInfo.success) {
				return;
			}
			Debug.Log("Username: "+userInfo.user_vars.username+", avatar url: "+userInfo.user_vars.avatar_url);
			// Sends username, avatar URL, gender, a 0 and the current language to the game server;
			// the reply is only logged.
			StartCoroutine(SendPostRequest(Session.IntegrationService.SyncMyInfoRequest(userInfo.user_vars.username, userInfo.user_vars.avatar_url, userInfo.user_vars.gender, 0, Session.CurrentLanguage.ToString()), delegate(WWWRequest www) {
				Debug.Log("Sync my info done");
			}));

			List<string> friendIds = userInfo.friend_ids;
			// Fetches all friends in one call with their ids joined by commas, so [12, 34] gives
			// "user_ids=12,34". A null or empty list sends no second request.
			if (friendIds != null && friendIds.Count > 0) {
				kgApiUrl = "http://api.kongregate.com/api/user_info.json?user_ids=" + string.Join(",", friendIds.ToArray());

				Debug.Log("Get friends url: " + kgApiUrl);
				StartCoroutine(SendSimpleRequestToUrl(kgApiUrl, delegate(string s2) {
					Debug.Log("Response: "+s2);
					KongregateFriendInfo friendInfo = new JsonReader (s2).Deserialize<KongregateFriendInfo> ();
					if (friendInfo.success) {
						List<SyncFriend> friendsToSync = new List<SyncFriend> ();
						foreach (KongregateUserInfo fi in friendInfo.users) {
							friendsToSync.Add (new SyncFriend (fi.user_id, fi.user_vars.username, fi.user_vars.avatar_url, null));
						}
						// Posts the friend list as an array, decodes the reply as
						// GetFriendsResponse and hands it to UpdateFriends; a failed post is
						// ignored.
						StartCoroutine (Session.IntegrationService.SendPostRequestArray<SyncFriend> (Session.IntegrationService.SyncFriendsRequest (friendsToSync), friendsToSync, delegate(WWWRequest request) {
							Debug.Log ("Sync my friends done");
							GetFriendsResponse gfr = WWWRequestEncoder.DecodeResponse<GetFriendsResponse> (request);
							Session.IntegrationService.UpdateFriends (gfr.friends);
						}, delegate(WWWRequest request) {

						}));
					}
				}));
			}
		}));
		} catch (System.Exception ex) {
			Debug.LogException (ex);
		}

	}
		
	private void CallStreamPublish(string text)
	{
		// Null or empty share text shows nothing.
		if (string.IsNullOrEmpty(text))
			return;

		// Escapes the text for a single-quoted JS string. Backslashes are replaced first, so the
		// ones added afterwards are not doubled again: It's becomes It\'s and a newline becomes
		// \n.
		string escapedText = text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
		// Guests get no shout box; the page's isGuest defined in Init decides this.
		Application.ExternalEval("if(!isGuest()){kongregate.services.showShoutBox('" + escapedText + "')}");
	}

	public override void ReportHeroLevelUp(MonsterKind hero, int level)
	{
		// Only the two listed heroes submit a stat, each under its own stat name with the new
		// level; any other hero reports nothing.
		switch (hero)
		{
			case MonsterKind.Elf:
				Application.ExternalEval ("kongregate.stats.submit(\"AtaraLevel\"," + level + ")"+";console.log('Atara level now: "+level+"')");
				break;
			case MonsterKind.SteamHero:
				Application.ExternalEval("kongregate.stats.submit(\"VinceLevel\"," + level + ")"+";console.log('Vince level now: "+level+"')");
				break;
		} 
	}

	public override void ReportCampaignCompleted(Campaign campaign)
	{
		// Only the human and nature campaigns submit a completion stat of 1; other campaigns
		// report nothing.
		switch (campaign)
		{
			case Campaign.HumanCampaign:
				Application.ExternalEval ("kongregate.stats.submit(\"HumanCampaignCompleted\",1);console.log('Congratulations, human campaign is completed')");
				break;
			case Campaign.NatureCampaign:
				Application.ExternalEval("kongregate.stats.submit(\"NatureCampaignCompleted\",1);console.log('Congratulations, nature campaign is completed')");
				break;
		} 
	}



}

/// <summary>
/// JSON shapes of the user_info API, read by JsonFx; the field names mirror the JSON keys, so
/// renaming a field stops it from being filled.
/// </summary>
public class KongregateUserInfo {
	public bool success;
	public string user_id;
	public List<string> friend_ids;
	public KongregateUserVars user_vars;
}

public class KongregateUserVars {
	public string username;
	public string avatar_url;
	public string gender;
}

/// <summary>
/// Reply of the multi-user lookup: a success flag and the returned users.
/// </summary>
public class KongregateFriendInfo {
	public bool success;
	public List<KongregateUserInfo> users;
}
