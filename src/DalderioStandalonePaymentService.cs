using System;
using System.Collections.Generic;
using UnityEngine;

internal class DalderioStandalonePaymentService : AbstractWebPlatform
{
    public override AuthRequest GetAuthRequest()
    {
        return new AuthRequest(SystemInfo.deviceUniqueIdentifier, "dua");
    }

    public override void InviteFriends()
    {
        Debug.Log("Inviting friends:" + GetPartnerName());
        Screen.fullScreen = false;
        CallStreamPublish();

    }

    public override bool IsFriendsSupported()
    {
        return false;
    }

    public override void ShareCollectArtifact(Artifact artifact)
    {
        Screen.fullScreen = false;

        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("artifactName", Localization.Localize(artifact.ArtifactKind.ToString()));
        texts.Add("artifactDescr", Localization.Localize(artifact.ArtifactKind + "Descr"));
        texts.Add("artifactLevel", artifact.Level.ToString());

        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Artifact/" + artifact.ArtifactKind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("collect", KindKind.Artifact, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("collect", KindKind.Artifact, Session.sessionPlayer.CurrentCampaign, texts),
                            image);
    }

    public override void ShareWin(int starsCount, DifficultyLevel difficultyLevel)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        LevelConfig nextUnlockedLevel = Session.DetectNextUnlockedOrEndlessLevel();
        string levelName = nextUnlockedLevel.Name;

        texts.Add("nextLevelName", Localization.Localize(levelName + "Name"));
        texts.Add("nextLevelDescr", Localization.Localize(levelName + "Descr"));
        texts.Add("levelNumber", Session.CurrentLevel.Index.ToString());
        texts.Add("difficultyLevel", Localization.Localize(difficultyLevel.ToString()));
        texts.Add("starCount", Utils.Multiply("*", starsCount));

        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Win/" + Session.sessionPlayer.CurrentCampaign + "_" + starsCount + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("win", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("win", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            image);

    }

    public override void ShareUpgrade(BuildingKind kind, int level)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("buildingName", Localization.Localize(kind.ToString()));
        texts.Add("buildingDescr", Localization.Localize(kind + "DescriptionSmall"));
        texts.Add("buildingLevel", level.ToString());
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/Building/" + kind + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("upgrade", KindKind.Building, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("upgrade", KindKind.Building, Session.sessionPlayer.CurrentCampaign, texts),
                            image);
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
                            image);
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
                            image);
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
                            image);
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
                            image);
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
                            image);
    }

    public override void ShareLevelUp(int level)
    {
        Screen.fullScreen = false;
        Dictionary<string, string> texts = new Dictionary<string, string>();
        texts.Add("level", level.ToString());
        string image = "wallImages50x50/" + Localization.instance.currentLanguage + "/LevelUp/LevelUp" + Session.sessionPlayer.CurrentCampaign + ".png";

        CallStreamPublish(Session.IntegrationService.GetShareImageTitle("levelUp", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            Session.IntegrationService.GetShareText("levelUp", KindKind.None, Session.sessionPlayer.CurrentCampaign, texts),
                            image);
    }

    private void CallStreamPublish(string title, string text, string image)
    {
        string imageUrl = "http://game-portal.example/public/images/" + image;
        string url = GetPartnerUrl();
        text = WWW.EscapeURL(text.Replace("\n", " \r\n"));
        title = WWW.EscapeURL(title.Replace("\n", " \r\n"));
        imageUrl = WWW.EscapeURL(imageUrl);
        url = WWW.EscapeURL(url);
        string shareUrl = "http://www.facebook.com/sharer.php?s=100&p[title]=" + title + "&p[summary]=" + text + "&p[url]=" + url + "&p[images][0]=" + imageUrl;
        OpenUrl(shareUrl, 723, 325, false);
    }

    private void CallStreamPublish()
    {
        string url = "http://www.facebook.com/sharer.php?u=" + WWW.EscapeURL(GetPartnerUrl());
        OpenUrl(url, 723, 325, false);
    }

    private void OpenUrl(string url, int w, int h, bool canEmbed = true)
    {
        url += "&width=" + w + "&height=" + h;
        #if UNITY_IPHONE || UNITY_ANDROID
        ExamplePopupForNativeWebView.Instance.CreatePopupForUrl(url, new MyPopupDelegateImpl(null), w, h, canEmbed, true, "");
        #else
        Application.OpenURL(url);
        #endif
    }

    public override string GetPartnerShareIcon()
    {
        return "facebook";
    }

    public override string GetPartnerCurrencyIcon()
    {
        return "xsolla";
    }

    public override bool CanShare()
    {
        return true;
    }

    public override string GetPartnerName()
    {
        return "DALDERIO_STANDALONE";
    }
    #region Overrides of AbstractWebPlatform

    private const DaldeRioPaymentSystem PaymentSystem = DaldeRioPaymentSystem.Xsolla;
    public override void Purchase(ItemType type)
    {
        Debug.Log("Purchase" + type);
        InitPayment payment = null;
        switch (PaymentSystem)
        {
            case DaldeRioPaymentSystem.Xsolla:
                payment = InitPaymentRequestXsolla();
                break;
            case DaldeRioPaymentSystem.Paypal:
                payment = InitPaymentRequestPaypal();
                break;
        }

        if (payment == null)
        {
            Debug.Log("Payment = null");
            GuiBase.ShowPaymentErrorPopup();
            return;
        }

        payment.type = type.ToString();
        ProcessPayment(payment, (data) =>
        {
            if (data != null)
            {
                switch (PaymentSystem)
                {
                    case DaldeRioPaymentSystem.Xsolla:
                        {
                            Debug.Log("Process payment");
                            Debug.Log(DaldeRioPaymentSystem.Xsolla);
                            Debug.Log(data);
                            if (type == ItemType.premium_account)
                            {
                                string xm = "http://game-portal.example/payments.php?payment=xsolla&type=vip&lang="+Localization.instance.currentLanguage+"&data=" + WWW.EscapeURL(data);
                                OpenUrl(xm, 755, 644);

                            }
                            else
                            {
                                string xr = "http://game-portal.example/payments.php?payment=xsolla&type=ruby&lang="+Localization.instance.currentLanguage+"&data=" + WWW.EscapeURL(data);
                                OpenUrl(xr, 755, 644);
                            }
                            break;
                        }
                    case DaldeRioPaymentSystem.Paypal:
                        {
                            String[] ui = data.Split(new[] { "&" }, StringSplitOptions.None);
                            string up = ui[1] + "&" + ui[2] + "&" + ui[3] + "&" + ui[4];
                            up += "&token="; 
                            if (type == ItemType.premium_account)
                            {
                                OpenUrl("http://game-portal.example/payments.php?payment=paypal&type=vip&lang="+Localization.instance.currentLanguage+"&" + up, 755, 644);    
                            }
                            else
                            {
                                OpenUrl("http://game-portal.example/payments.php?payment=paypal&type=ruby&lang="+Localization.instance.currentLanguage+"&" + up, 755, 644);
                            }
                            break;
                        }
                }
            }
            else
            {
                GuiBase.ShowPaymentErrorPopup();
                Debug.Log("Null on purchase");

            }
            Screen.fullScreen = false;
        });
    }

    public override void SyncFriends(string data)
    {
    }

    private InitPayment InitPaymentRequestXsolla()
    {
        Debug.Log("InitPaymentRequest xsolla");
        InitPayment payment = new InitPayment("XSOLLA");
        try
        {
            Session.IntegrationService.WrapRequest(payment);
            return payment;
        }
        catch(Exception e)
        {
            Debug.LogError("Error:" + e);
        }


       
        return null;
    }
    private InitPayment InitPaymentRequestPaypal()
    {
        Debug.Log("InitPaymentRequest standalone");
        if (Session.IntegrationService.currentAuth == null)
        {
            return null;
        }
        InitPayment payment = new InitPayment("PAYPAL");
        try
        {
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
        string itemName = "msa_";
        itemName += type.ToString();
        string value = Localization.Localize(itemName);
        Debug.Log("Item:" + itemName + " price:" + value);
        return value;
    }

    #endregion
}
