/*
 * Holds process-wide game settings: build and protocol constants, feature and security flags,
 * server endpoints, numeric keys, and the allowed language, campaign and race sets. ProjectConfig
 * is set once, either by SetProjectConfig or by CheckProjectSettings loading it from Resources.
 * That first set also derives DeviceID, DeviceIdHash and iv from the device. BuildVersion,
 * GameVersion, AssetBundleVersion and IsLanguageAllowed read ProjectConfig, so one of those
 * setters must run first or they throw NullReferenceException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GlobalSetup
{
    #region Private Vars

    internal const string GameType = "Steam Defense";
    internal const int CurrentSaveFormatVersion = 16;

    /// <summary>
    /// От 0 до 3. Ниже уровень - больше отображаемой информации.
    /// </summary>
    public static int LevelOfStatistic = 3;

    /// <summary>
    /// Версия сетевого протокола. Игроки с клиентами разных версий не смогут играть вместе.
    /// </summary>
    internal static int NetworkProtocolVersion = 12;
    internal static string DeviceID;

    internal static bool AllowAutoBuildUnits = true;
    internal static bool AllowAutoResearchUnits = true;
    internal static bool CheckMemoryHacking = true;
    internal static byte[] DeviceIdHash;
    internal static string LobbyVersion = "1";
    internal static bool ForceComix = false;
    internal static bool MultiplayerProgressFromCampaign = false;
    public static bool CheckSpeedHack = true;
    internal static string StatisticsPath = "http://game-site.example/stats/stats.php";
    public static string BenchmartPath = "http://game-site.example/benchmark/benchmark.php";
    internal static bool ShowLog = false;
    internal static bool Developer = false;
    /// <summary>
    /// Static initializers run in textual order, so LobbyVersion, declared above, is already set
    /// when this field and LobbyServerAddress are built.
    /// </summary>
    public static readonly string LobbyServersUrl = "http://dir.game-site.example/lobby" + LobbyVersion + ".json";
    internal static string LobbyServerAddress = "http://l.game-site.example/adlobby" + LobbyVersion + "/rest/";
    public static bool StatisticEnabled = true;
    internal static string MasterServerAddress = "master.game-site.example";
    /// <summary>
    /// Copies the value LobbyServerAddress holds at initialization. Reassigning LobbyServerAddress
    /// later does not change this field.
    /// </summary>
    internal static string LobbyServerAddressPayments = LobbyServerAddress;
    internal static Func<byte[]> AiRandom = SimpleMobAI.GetAiRandom;
    internal static byte[] iv;

    internal static bool ArtifactsEnabled = true;
    public static bool Cheats = false;
    internal static bool NetworkCheats = false;
    internal static bool EncryptSave = true;
    internal static bool EncryptWealth = true;
    internal static bool CheckHash = true;

    public static ProjectConfig ProjectConfig { get; private set; }

    #endregion Private Vars

    #region Public Members

    public static int pintRandom1 = 3373;
    public static int pintRandom2 = 1244667;
    public static int pintRandom3 = 193939;
    public static int pintRandom4 = 158320743;
    public static int WealthKey = 2074121925;


    public static Race[] RandomRaces = new Race[] { Race.Human, Race.Nature };

    public static MultiplayerKind[] MultiplayerTypes = new[] { MultiplayerKind.Deathmatch };

    public static HashSet<Language> AllowedLaunguages = new HashSet<Language> { Language.English, Language.Russian, Language.Chinese };

    internal static HashSet<Campaign> AllowedCampaigns = new HashSet<Campaign>
    {
        Campaign.HumanCampaign,
        Campaign.NatureCampaign,
        Campaign.AliensCampaign
    };

    internal static HashSet<Race> AllowedRaces = new HashSet<Race>
    {
        Race.Human,
        Race.Nature
    };

    public static bool MoveWithTouch = false;
    public static bool KeyboardPresent = true;
    public static BuildTargetGroupDaldeRio Platform;

    #endregion Public Members

    #region Properties

    public static int BuildVersion
    {
        get { return ProjectConfig.LastBuildVersion; }
    }

    internal static string GameVersion
    {
        get { return string.Format("{0}.{1}", ProjectConfig.Version, ProjectConfig.LastBuildVersion); }
    }

    internal static int AssetBundleVersion
    {
        get { return BuildVersion; }
    }

    #endregion Properties

    #region Public Methods

    /// <summary>
    /// Loads the config only when none is set yet and Utils.AllowResourceLoad() returns true.
    /// Resources.Load returns null for a missing asset, and the as cast yields null for a
    /// non-Transform asset. Either case throws NullReferenceException at GetComponent.
    /// </summary>
    internal static void CheckProjectSettings()
    {
        if (ProjectConfig == null && Utils.AllowResourceLoad())
        {
            SetProjectConfigRaw((Resources.Load("ProjectConfig", typeof(Transform)) as Transform).GetComponent<ProjectConfig>());
        }
    }

    /// <summary>
    /// Besides the local flags, this mutates the shared CurrentPartnerConfig: it turns on profiles,
    /// key options and full multiplayer and clears MultiplayerDisabled.
    /// </summary>
    public static void EnableDeveloper()
    {
        ShowLog = true;
        Developer = true;
        PartnerSetup.CurrentPartnerConfig.ProfilesEnabled = true;
        PartnerSetup.CurrentPartnerConfig.KeyOptionsEnabled = true;
        PartnerSetup.CurrentPartnerConfig.FullMultiplayer = true;
        PartnerSetup.CurrentPartnerConfig.MultiplayerDisabled = false;
    }

    /// <summary>
    /// A language must be in both the hard-coded set and ProjectConfig.Languages. For example,
    /// Chinese is rejected if the project config leaves it out.
    /// </summary>
    public static bool IsLanguageAllowed(Language parsed)
    {
        return AllowedLaunguages.Contains(parsed) && ProjectConfig.Languages.Contains(parsed);
    }

    /// <summary>
    /// The first non-null config wins, and later calls leave it unchanged. If null is passed while
    /// none is set, CheckProjectSettings then tries to load one from Resources.
    /// </summary>
    public static void SetProjectConfig(ProjectConfig config)
    {
        if (ProjectConfig == null)
        {
            SetProjectConfigRaw(config);
        }
        CheckProjectSettings();
    }

    #endregion Public Methods

    /// <summary>
    /// Device fields are derived only while ProjectConfig is still null, so the first successful
    /// set fixes them. A null config leaves ProjectConfig null and lets the next call derive them
    /// again. iv takes one entry from DeviceIdHash at index 8, so it varies with the device and
    /// needs a hash of at least nine bytes. Platform is reassigned on every call.
    /// </summary>
    private static void SetProjectConfigRaw(ProjectConfig config)
    {
        if (ProjectConfig == null)
        {
            ProjectConfig = config;
            DeviceID = SystemInfo.deviceUniqueIdentifier;
            DeviceIdHash = Encryption.Hash(DeviceID);
            iv = new byte[]
            {
                100,
                221,56,
                37,249,255,60,199,57,
                DeviceIdHash[8],233,122,123,95,
                95,5
            };
        }
        Platform = GetPlatform();
    }

    /// <summary>
    /// Always returns Standalone.
    /// </summary>
    private static BuildTargetGroupDaldeRio GetPlatform()
    {
        return BuildTargetGroupDaldeRio.Standalone;
    }
}
