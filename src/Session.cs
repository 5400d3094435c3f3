using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The running session: the platform, the player, and the level being played (the loaded level of
/// the player's campaign, its levels as BuildSetup lists them).
/// </summary>
public static class Session
{
	static string lastSaveHash;
	static readonly Dictionary<Campaign, string> levelPrefixes = new Dictionary<Campaign, string> { { Campaign.HumanCampaign, "level" }, { Campaign.NatureCampaign, "nature" }, { Campaign.DemoCampaign, "demo" } };

	internal static AbstractWebPlatform IntegrationService { get; set; }

	public static SessionPlayer sessionPlayer = new SessionPlayer();

	public static Language CurrentLanguage
	{
		get { return (Language)Enum.Parse(typeof(Language), Localization.instance.currentLanguage); }
	}

	public static LevelConfig CurrentLevel
	{
		get { return GetLevels(sessionPlayer.CurrentCampaign).Find(level => level.Name == Application.loadedLevelName); }
	}

	static List<LevelConfig> GetLevels(Campaign campaign)
	{
		var levels = new List<LevelConfig>();
		foreach (var pack in BuildSetup.GetCachedLevels(BundlesKind.BundlesDisabled, true))
		{
			foreach (var scene in pack.Keys)
			{
				if (levelPrefixes.ContainsKey(campaign) && scene.StartsWith(levelPrefixes[campaign]) && !scene.Contains("comix"))
				{
					levels.Add(new LevelConfig(levels.Count + 1, scene));
				}
			}
		}
		return levels;
	}

	/// <summary>
	/// The level after the current one (the first when none is being played), or the campaign's
	/// endless level after its last.
	/// </summary>
	public static LevelConfig DetectNextUnlockedOrEndlessLevel()
	{
		var levels = GetLevels(sessionPlayer.CurrentCampaign);
		var current = CurrentLevel;
		var next = current == null ? 0 : current.Index;
		return next < levels.Count ? levels[next] : new LevelConfig(levels.Count + 1, sessionPlayer.CurrentCampaign + "Endless");
	}

	/// <summary>
	/// Saves the player's progress on the server. Its callers give the three flags no meaning here.
	/// </summary>
	public static void SaveToServer(bool a, bool b, bool c)
	{
		var request = new SaveProgressRequest();
		request.data = JsonWriter.Serialize(sessionPlayer);
		request.desc = IntegrationService.GetPartnerName();
		request.lastSaveHash = lastSaveHash;
		request.currentSaveHash = lastSaveHash = Convert.ToBase64String(Encryption.Hash(request.data));
		request.format = GlobalSetup.CurrentSaveFormatVersion;
		IntegrationService.Send<SaveProgressState>(request, delegate(SaveProgressState state) { Debug.Log("Saved: " + state); });
	}

	/// <summary>
	/// Reports a campaign level done when someone is signed in; other levels report nothing.
	/// </summary>
	public static void FinishLevel(FinishState state)
	{
		var level = CurrentLevel;
		if (level != null && IntegrationService.CurrentAuth != null)
		{
			IntegrationService.Send<object>(new LevelDoneRequest(level.Index, sessionPlayer.CurrentCampaign, state == FinishState.Win), null);
		}
	}
}
