/*
 * Connects the game to its hosting web page through JavaScript. Unity calls into the page with
 * Application.ExternalEval, and the page answers through SendMessageToUnity calls naming
 * InviteFriendsCallback, LoadMyInfo and LoadMyFriends. Login data arrives as base64 JSON in
 * LoadLoginData, which fills currentParams, uid and data and then starts the auth request built by
 * GetAuthRequest. After authorization, OnAuthorized pulls the player's profile and app-using
 * friends from the page, forwards them to the server, and reports a referer if the login data
 * carried one. Share methods post localized stream entries through the page, and Purchase gets
 * payment data from the server before opening the page's payment dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using UnityEngine;

class MoimirRu : AbstractWebPlatform
{
    /// <summary>
    /// Built by LoadLoginData with the keys uid, session_key, app_id and window_id, plus referer
    /// when the login data had a referer_id. It stays null until LoadLoginData runs, so
    /// ReportReferer depends on that call having happened first.
    /// </summary>
    private Dictionary<string, string> currentParams;

    public static string staticData;

    #region Overrides of AbstractWebPlatform

    public override void Auth(string userid)
    {
        // The userid argument is not used. The script runs the page's passLoginData and registers
        // a listener for the friends invitation event. The listener forwards the event's data as a
        // JSON string to InviteFriendsCallback only when the dialog closed with a non-empty data
        // array.
        Application.ExternalEval(
            "passLoginData();" + 
            "mailru.events.listen(mailru.app.events.friendsInvitation, function(event) " +
                "{if(event.status == 'closed' && event.hasOwnProperty('data') && event.data.length > 0){SendMessageToUnity('IntegrationService', 'InviteFriendsCallback', JSON.stringify(event.data));}});"
                );
    }

    public void LoadLoginData(string data)
    {
        // The input is base64 of UTF-8 JSON text, and the object is read as a flat
        // string-to-string map.
        byte[] bytes = Convert.FromBase64String(data);
        var param = JsonReader.Deserialize<Dictionary<string, string>>(Encoding.UTF8.GetString(bytes));
        currentParams = new Dictionary<string, string>();
        // The decoded object must contain vid, session_key, app_id and window_id. If any of these
        // keys is missing, the indexer throws, and the auth coroutine below is never started. The
        // platform's vid is stored under the key uid.
        currentParams.Add("uid", param["vid"]);
        currentParams.Add("session_key", param["session_key"]);
        currentParams.Add("app_id", param["app_id"]);
        currentParams.Add("window_id", param["window_id"]);

        string referer = string.Empty;
        // referer_id is optional. When it is absent, no referer entry is added, and ReportReferer
        // later skips the report.
        if (param.TryGetValue("referer_id", out referer))
        {
            currentParams.Add("referer", referer);
        }

        // These inherited fields must be set before GetAuthRequest is called on the next lines,
        // because it builds its request from uid and the raw base64 data.
        uid = currentParams["uid"];
        this.data = data;
        Debug.Log("Login data loaded");
        StartCoroutine(RequestAuthCoroutine(GetAuthRequest()));
    }

    public override void InviteFriends()
    {
        Debug.Log("Invite friends called");

        string text = "Play this game";
        // The text is placed inside a single-quoted JavaScript literal, so it must not contain
        // quotes or backslashes.
        Application.ExternalEval("mailru.app.friends.invite({text:'" + text + "'});");
    }

    public void InviteFriendsCallback(string data)
    {
        Debug.Log("Friends callback: " + data);
        // The callback data is a JSON array of user ids, and they are only logged here.
        var result = JsonReader.Deserialize<List<string>>(data);
        foreach (string uid in result){
            Debug.Log("Uid: " + uid);
        }
    }

    public override bool IsFriendsSupported()
    {
        return true;
    }
    /// <summary>
    /// Every share override follows the same pattern. It leaves full screen, fills a dictionary of
    /// localized placeholders, and builds a relative image path such as
    /// wallImages50x50/&lt;language&gt;/Artifact/&lt;kind&gt;.png. It then asks the integration
    /// service for the title, text and button text for its event name and kind, and posts them with
    /// the fixed action href param=1.
    /// </summary>
    public override void ShareCollectArtifact(Artifact artifact)
    {
        Screen.fullScreen = false;

        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("artifactName", Localization.Localize(artifact.ArtifactKind.ToString()));
        // Description keys are the kind name plus a suffix. The suffix is Descr for artifacts and
        // monsters, DescriptionSmall for buildings, and _Desc for spells. Changing a suffix breaks
        // the lookup of localized text.
        texts.Add("artifactDescr", Localization.Localize(artifact.ArtifactKind + "Descr"));
        texts.Add("artifactLevel", artifact.Level.ToString());

        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Artifact/" + artifact.ArtifactKind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("collect", KindKind.Artifact, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("collect", KindKind.Artifact, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("collect", KindKind.Artifact, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );
    }

    public override void ShareWin(int starsCount, DifficultyLevel difficultyLevel)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        // The placeholders describe the next unlocked level, or the endless level, rather than the
        // level just won. Only levelNumber comes from the current level.
        LevelConfig nextUnlockedLevel = Session.DetectNextUnlockedOrEndlessLevel();
        string levelName = nextUnlockedLevel.Name;

        texts.Add("nextLevelName", Localization.Localize(levelName + "Name"));
        texts.Add("nextLevelDescr", Localization.Localize(levelName + "Descr"));
        texts.Add("levelNumber", Session.CurrentLevel.Index.ToString());
        texts.Add("difficultyLevel", Localization.Localize(difficultyLevel.ToString()));
        texts.Add("starCount", Utils.Multiply("*", starsCount));

        // The win image is chosen per campaign and star count, e.g. <campaign>_3.png for three
        // stars.
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Win/" + Session.sessionPlayer.CurrentCampaign + "_" + starsCount + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("win", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("win", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("win", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );

    }

    public override void ShareUpgrade(BuildingKind kind,int level)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("buildingName", Localization.Localize(kind.ToString()));
        texts.Add("buildingDescr", Localization.Localize(kind + "DescriptionSmall"));
        texts.Add("buildingLevel",level.ToString());
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Building/" + kind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("upgrade", KindKind.Building, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("upgrade", KindKind.Building, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("upgrade", KindKind.Building, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );
    }

    public override void ShareUnlock(BuildingKind kind)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("buildingName", Localization.Localize(kind.ToString()));
        texts.Add("buildingDescr", Localization.Localize(kind + "DescriptionSmall"));
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Building/" + kind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("unlock", KindKind.Building, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("unlock", KindKind.Building, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("unlock", KindKind.Building, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );
    }

    public override void ShareUpgrade(MonsterKind kind, int level)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("unitName", Localization.Localize(kind.ToString()));
        texts.Add("unitDescr", Localization.Localize(kind + "Descr"));
        texts.Add("unitLevel", level.ToString());
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Monster/" + kind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("upgrade", KindKind.Monster, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("upgrade", KindKind.Monster, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("upgrade", KindKind.Monster, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );
    }

    public override void ShareUnlock(MonsterKind kind)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("unitName", Localization.Localize(kind.ToString()));
        texts.Add("unitDescr", Localization.Localize(kind + "Descr"));
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Monster/" + kind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("unlock", KindKind.Monster, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("unlock", KindKind.Monster, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("unlock", KindKind.Monster, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );
    }

    public override void ShareUpgrade(SpellKind kind, int level)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("spellName", Localization.Localize(kind.ToString()));
        texts.Add("spellDescr", Localization.Localize(kind + "_Desc"));
        texts.Add("spellLevel", level.ToString());
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Spell/" + kind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("upgrade", KindKind.Spell, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("upgrade", KindKind.Spell, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("upgrade", KindKind.Spell, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );
    }

    public override void ShareUnlock(SpellKind kind)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("spellName", Localization.Localize(kind.ToString()));
        texts.Add("spellDescr", Localization.Localize(kind + "_Desc"));
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Spell/" + kind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("unlock", KindKind.Spell, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("unlock", KindKind.Spell, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("unlock", KindKind.Spell, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );
    }

    public override void ShareLevelUp(int level)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("level", level.ToString());
        // The level-up image depends only on the campaign. The level number reaches the post only
        // through the level placeholder.
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/LevelUp/LevelUp" + Session.sessionPlayer.CurrentCampaign + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("levelUp", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("levelUp", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            image,
                            Session.IntegrationService.GetShareButtonText("levelUp", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            "param=1"
                            );
    }

    /// <summary>
    /// The stream object is serialized with JsonFx and inserted directly as the argument of the
    /// page's stream.post call. This works because JSON text is also a valid JavaScript object
    /// expression.
    /// </summary>
    private void CallStreamPublish(string title, string text, string image, string actionText, string actionHref)
    {
        var stream = new MoiMirStreamObject();
        stream.title = title;
        stream.text = text;
        // Share methods pass a path relative to the portal's public images folder, and this line
        // turns it into an absolute URL.
        stream.img_url = "http://game-portal.example/public/images/" + image;
        var actionLink = new MoiMirActionLinks();
        actionLink.text = actionText;
        actionLink.href = actionHref;
        // Exactly one action link is posted, carrying the button text and href supplied by the
        // caller.
        stream.action_links = new MoiMirActionLinks[] {actionLink};
        var json = JsonWriter.Serialize(stream);
        Debug.Log("Moimir CallStreamPublish with external eval: "+json);
        Application.ExternalEval("mailru.common.stream.post(" + json + ");");
    }
    public override string GetPartnerShareIcon()
    {
        return "mailru";
    }

    public override string GetPartnerCurrencyIcon()
    {
        return "mailrucoins";
    }
    public override string GetPartnerUrl()
    {
        return "http://my.mail.ru/apps/YOUR_APP_ID";
    }
    public override bool CanShare()
    {
        return true;
    }

    public override string GetPartnerName()
    {
        return "MOIMIR_RU";
    }


    public override AuthRequest GetAuthRequest()
    {
        // This request is only valid after LoadLoginData has set uid and data. It sends the raw
        // base64 login string so the server can check it.
        return new AuthRequestWithData(uid, "mma", data);
    }

    public override void Purchase(ItemType type)
    {
        // A null result means the player is not authorized or the server request failed. In that
        // case the purchase ends silently without calling ProcessPayment.
        var payment = InitPaymentRequest();
        if (payment == null)
        {
            return;
        }
        payment.type = type.ToString();
        ProcessPayment(payment, (s) =>
        {
            // A null response does nothing. A non-null one is used as JavaScript source rather
            // than as data.
            if (s != null)
            {
                // s is pasted in three times as an object expression, and each copy is then read
                // for one property. For example, with s =
                // {"service_id":5,"service_name":"x","mailiki_price":10}, the dialog receives
                // service_id 5, service_name "x" and mailiki_price 10. s must therefore be JSON
                // text with those three fields.
                Application.ExternalEval("mailru.app.payments.showDialog({service_id: " + s + ".service_id, service_name: " + s + ".service_name, mailiki_price: " + s + ".mailiki_price})");
                Screen.fullScreen = false;
            }
        });
    }

    public override void SyncFriends(string data)
    {
    }

    #endregion

    public InitPayment InitPaymentRequest()
    {
        // Returns null before contacting the server if no auth has completed yet.
        if (Session.IntegrationService.currentAuth == null)
        {
            return null;
        }
        InitPayment payment = new InitPayment("MOIMIR_RU");
        try
        {
            // Any exception from WrapRequest is logged and turned into a null return, which
            // Purchase treats as "do not proceed".
            Session.IntegrationService.WrapRequest(payment);
            return payment;
        }
        catch (Exception e)
        {
            Debug.LogError("Error:" + e);
        }
        return null;
    }

    public override string GetItemPrice(ItemType type)
    {
        // The price text is a localization entry, e.g. ItemType.premium_account reads the key
        // mm_premium_account.
        string itemName = "mm_";
        itemName += type.ToString();
        return Localization.Localize(itemName);
    }
    public override void OnAuthorized()
    {
        // The base handler runs first, then the three page and server syncs. ReportReferer reads
        // currentParams, so LoadLoginData must have run earlier in the session.
        base.OnAuthorized();
        SyncMyInfo();
        SyncMyFriends();
        ReportReferer();
    }

    public void SyncMyInfo()
    {
        // Only the first user in the list is used. A sex value of 0 is turned into 'male' and any
        // other value into 'female' before the name, pic and sex object is sent to LoadMyInfo.
        Application.ExternalEval("mailru.common.users.getInfo(function(user_list) {" +
                                 "var user = user_list[0];" +
                                 "if(user.sex == 0){user.sex = 'male'}else{user.sex = 'female'}" +
                                 "SendMessageToUnity('IntegrationService', 'LoadMyInfo', JSON.stringify({name: user.first_name, pic: user.pic, sex: user.sex}))" +
                                 "})");
    }


    public void LoadMyInfo(string data)
    {
        Debug.Log("My info: " + data);
        // The JSON keys name, pic and sex from the page script map onto MoiMirMyInfo's fields by
        // name.
        MoiMirMyInfo result = new JsonReader(data).Deserialize<MoiMirMyInfo>();

        // The profile is forwarded together with the current session language, and the response is
        // only logged.
        StartCoroutine(SendPostRequest(Session.IntegrationService.SyncMyInfoRequest(result.name, result.pic, result.sex, 0, Session.CurrentLanguage.ToString()), (www) =>
        {
            Debug.Log("Sync my info done");
        }));
    }

    public void SyncMyFriends()
    {
        // The script fetches the user ids of friends who use the app, then fetches their profiles
        // and sends uid, first_name, last_name and pic to LoadMyFriends. If no friend uses the
        // app, nothing is sent, and LoadMyFriends is never called.
        Application.ExternalEval("mailru.common.friends.getAppUsers(function(list) {" +
                                 "if(list.length > 0){" +
                                 "var friends = []; " +
                                 "mailru.common.users.getInfo(function(user_list) {" +
                                 "for(i in user_list){" +
                                 "friends.push({uid: user_list[i].uid, first_name: user_list[i].first_name, last_name: user_list[i].last_name, pic: user_list[i].pic});" + "}" +
                                 "SendMessageToUnity('IntegrationService', 'LoadMyFriends', JSON.stringify(friends));}, list);" +
                                 "}" +
                                 "});");
    }

    public void LoadMyFriends(string data)
    {
        Debug.Log("Friends: " + data);
        // The array elements are matched to MoiMirFriendInfo by field name, so the JavaScript keys
        // and the field names must stay the same.
        MoiMirFriendInfo[] friends = new JsonReader(data).DeserializeArray<MoiMirFriendInfo>();
        List<SyncFriend> friendsToSync = new List<SyncFriend>();
        foreach (var friend in friends)
        {
            // The SyncFriend arguments go in the order uid, first name, pic, last name, so the
            // picture comes before the last name.
            friendsToSync.Add(new SyncFriend(friend.uid,friend.first_name,friend.pic,friend.last_name));
        }
        // An empty list returns here without contacting the server.
        if (friendsToSync.Count == 0)
        {
            return;
        }
                Debug.Log("Will sync " + friendsToSync.Count + " friends");
        // On success, the server's friend list is decoded and handed to UpdateFriends. The failure
        // callback is empty, so a failed sync leaves the current friends unchanged.
        StartCoroutine(Session.IntegrationService.SendPostRequestArray<SyncFriend>(Session.IntegrationService.SyncFriendsRequest(friendsToSync), friendsToSync,
            (request) =>
            {
                Debug.Log("Sync my friends done");
                GetFriendsResponse response = WWWRequestEncoder.DecodeResponse<GetFriendsResponse>(request);
                Session.IntegrationService.UpdateFriends(response.friends);
                
            },
            (request) =>
            {
            }));
    }

    private void ReportReferer()
    {
        string referer = string.Empty;
        // The referer is reported only when the login data carried a referer_id.
        if (currentParams.TryGetValue("referer", out referer))
        {
            Debug.Log("Report referer");
            Session.IntegrationService.ReportRefererRequest(referer);
        }
    }
}

/// <summary>
/// One friend entry as sent by the page script. The field names are the JSON keys.
/// </summary>
public class MoiMirFriendInfo
{
    public string uid;
    public string first_name;
    public string last_name;
    public string pic;
}

/// <summary>
/// The player's own profile as sent by SyncMyInfo's script. sex is the string 'male' or 'female'.
/// </summary>
public class MoiMirMyInfo
{
    public string name;
    public string pic;
    public string sex;
}

/// <summary>
/// Serialized as the argument of the page's stream.post. The field names, including img_url and
/// action_links, become the JSON keys the page receives.
/// </summary>
public class MoiMirStreamObject
{
    public string title;
    public string text;
    public string img_url;
    public MoiMirActionLinks[] action_links;
}
/// <summary>
/// One button on a posted stream entry, with its label and link target.
/// </summary>
public class MoiMirActionLinks
{
    public string text;
    public string href;
}
