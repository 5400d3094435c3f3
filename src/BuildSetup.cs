/*
 * Assembles the build's scene catalogue: named groups of scene name to asset path (ScenesPack) for
 * the instant set and for later packs, plus per-scene size figures and a set of broken URLs. The
 * static constructor picks one BundlesKind from UseCache, copies that kind's instant set into
 * InstantScenes and drains GetCachedLevels for the same kind into OtherPacks. All of this runs
 * once, before the first use of BuildSetup, so changing UseCache afterwards leaves InstantScenes
 * and OtherPacks as they were. ResourceLoadStub sits in the instant set for BundlesEnabled but
 * comes as its own pack for BundlesDisabled, so each mode lists it once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps scene name to asset path and also carries a Pack tag and a useFast flag; collection
/// initializers fill it through Add, so a repeated scene name throws ArgumentException when the
/// pack is built.
/// </summary>
public class ScenesPack : Dictionary<string, string>
{
	public Pack name;
	public bool useFast = false;

	public ScenesPack (Pack name, bool isFast)
	{
		this.name = name;
		this.useFast = isFast;
	}
}

public static class BuildSetup
{
	static BuildSetup ()
	{
		// Fixed to false here, so the rest of the constructor runs with BundlesDisabled; assigning
		// UseCache later does not rerun this setup.
		UseCache = false;
		// Hand-kept values per bundle mode; nothing here derives them from the scene lists, so
		// edits to the lists do not update them.
		FirstStreamedLevel = new Dictionary<BundlesKind, int> () {
			{ BundlesKind.BundlesEnabled, 9 }, //if total level amount is added/decreased, change it also
			{ BundlesKind.BundlesDisabled, 2 }, //if total level amount is added/decreased, change it also
		};

		// Keys match the BundlesEnabled instant set and have no entry for LogoScene, which only
		// the BundlesDisabled set contains.
		InstantScenesSize = new Dictionary<string, long>()
		{
			{ "Loader", 3565158 },
			{ "InitialComix1", 943718 },
			{ "InitialComix2", 524288 },
			{ "InitialComix3", 629145 },
			{ "InitialComix4", 1572864 },
			{ "InitialComix5", 524288 },
			{ "InitialComix6", 734003 },
			{ "InitialComix7", 1153433 },
			{ "InitialComix8", 419430 },
			{ "ResourceLoadStub", 1572864 }
		};


		// Both variants hold ten scenes: the disabled one starts with LogoScene and omits
		// ResourceLoadStub, which GetCachedLevels then yields as a separate pack for that mode.
		InstantScenesSet = new Dictionary<BundlesKind, ScenesPack>()
		{
			{ BundlesKind.BundlesEnabled, new ScenesPack(Pack.Instant, true) {
				{ "Loader",             "Assets/Scenes/System/Loader/Loader.unity"},
				{ "InitialComix1",      "Assets/Scenes/System/Loader/InitialComix1.unity"},
				{ "InitialComix2",      "Assets/Scenes/System/Loader/InitialComix2.unity"},
				{ "InitialComix3",      "Assets/Scenes/System/Loader/InitialComix3.unity"},
				{ "InitialComix4",      "Assets/Scenes/System/Loader/InitialComix4.unity"},
				{ "InitialComix5",      "Assets/Scenes/System/Loader/InitialComix5.unity"},
				{ "InitialComix6",      "Assets/Scenes/System/Loader/InitialComix6.unity"},
				{ "InitialComix7",      "Assets/Scenes/System/Loader/InitialComix7.unity"},
				{ "InitialComix8",      "Assets/Scenes/System/Loader/InitialComix8.unity"},
				{ "ResourceLoadStub",   "Assets/Scenes/System/MainMenu/ResourceLoadStub.unity" }
			}},
			{ BundlesKind.BundlesDisabled, new ScenesPack(Pack.Instant, true) {
				{ "LogoScene",			"Assets/Scenes/System/LogoScene/LogoScene.unity"},
				{ "Loader",             "Assets/Scenes/System/Loader/Loader.unity"},
				{ "InitialComix1",      "Assets/Scenes/System/Loader/InitialComix1.unity"},
				{ "InitialComix2",      "Assets/Scenes/System/Loader/InitialComix2.unity"},
				{ "InitialComix3",      "Assets/Scenes/System/Loader/InitialComix3.unity"},
				{ "InitialComix4",      "Assets/Scenes/System/Loader/InitialComix4.unity"},
				{ "InitialComix5",      "Assets/Scenes/System/Loader/InitialComix5.unity"},
				{ "InitialComix6",      "Assets/Scenes/System/Loader/InitialComix6.unity"},
				{ "InitialComix7",      "Assets/Scenes/System/Loader/InitialComix7.unity"},
				{ "InitialComix8",      "Assets/Scenes/System/Loader/InitialComix8.unity"}
			}}
		};

		// Created here so it exists before SetBrokenUrl can run, since the static constructor
		// finishes before any member of the class is used.
		brokenUrls = new HashSet<string> ();

		// With UseCache false this is BundlesDisabled, so the BundlesEnabled instant set is built
		// but never copied.
		BundlesKind cache = UseCache ? BundlesKind.BundlesEnabled : BundlesKind.BundlesDisabled;

		OtherPacks = new List<ScenesPack> ();

		// Hard-coded false, so the DemoCampaign pack is never part of OtherPacks; only a direct
		// GetCachedLevels call with demo true yields it.
		bool demo = false;

		// Copies the chosen set's pairs into a list in the dictionary's enumeration order, giving
		// callers positional access; the pack's name and useFast values are not carried over.
		InstantScenes = new List<KeyValuePair<string, string>>();
		foreach(KeyValuePair<string, string> kvp in InstantScenesSet[cache])
		{
			InstantScenes.Add(kvp);
		}

		// GetCachedLevels is lazy, so this loop is what actually builds the packs; with
		// BundlesDisabled and no demo it adds 13 packs.
		foreach(ScenesPack pack in GetCachedLevels(cache, demo))
		{
			OtherPacks.Add(pack);
		}
	}

	public static bool UseCache;
	public static Dictionary<BundlesKind, int> FirstStreamedLevel;
	public static List<ScenesPack> OtherPacks;
	public static List<KeyValuePair<string, string>> InstantScenes;
	public static Dictionary<string, long> InstantScenesSize;
	public static Dictionary<BundlesKind, ScenesPack> InstantScenesSet;

	/// <summary>
	/// Iterator that yields packs in a fixed order, testing cache and demo only when enumeration
	/// reaches those steps; every enumeration creates fresh ScenesPack objects, so packs from a
	/// second call are not the ones held in OtherPacks.
	/// </summary>
	public static IEnumerable<ScenesPack> GetCachedLevels(BundlesKind cache, bool demo)
	{
		yield return new ScenesPack(Pack.MainMenu, true) 
		{
			{ "MainMenu",       "Assets/Scenes/System/MainMenu/MainMenu.unity"},
			{ "Loading",        "Assets/Scenes/System/MainMenu/Loading.unity"}
		};
		// Adds the stub as its own pack only when bundles are disabled, since the BundlesEnabled
		// instant set already holds it; with BundlesEnabled the sequence has one pack fewer.
		if (cache == BundlesKind.BundlesDisabled)
		{
			yield return new ScenesPack(Pack.ResourceLoadStub, true)
			{
				{ "ResourceLoadStub", "Assets/Scenes/System/MainMenu/ResourceLoadStub.unity" }
			};
		}
		yield return new ScenesPack (Pack.MainMenuAdditive, true) {
			{ "MainMenuAdditive",       "Assets/Scenes/System/MainMenu/MainMenuAdditive.unity"}
		};
		yield return new ScenesPack (Pack.level01comix, true) {
			{ "level01comix",       "Assets/Scenes/Human Campaign/level01/Comix/level01comix.unity"}
		};
		yield return new ScenesPack (Pack.level01, true) {
			{ "level01",       "Assets/Scenes/Human Campaign/level01/level01.unity"}
		};
		// useFast is true for MainMenu, ResourceLoadStub, MainMenuAdditive and the level01 and
		// level04 packs, and false for every other pack, including UpgradeScreen and all
		// multi-scene packs.
		yield return new ScenesPack (Pack.level02, false) {
			{ "level02",       "Assets/Scenes/Human Campaign/level02/level02.unity"}
		};
		yield return new ScenesPack (Pack.UpgradeScreen, false) { 
			{ "UpgradeScreen",       "Assets/Scenes/System/UpgradeScreen/UpgradeScreen.unity"}
		};
		yield return new ScenesPack (Pack.level03, false) {
			{ "level03",       "Assets/Scenes/Human Campaign/level03/level03.unity"}
		};
		yield return new ScenesPack (Pack.level04comix, true) {
			{ "level04comix",       "Assets/Scenes/Human Campaign/level04/Comix/level04comix.unity"}
		};
		yield return new ScenesPack (Pack.level04, true) {
			{ "level04",       "Assets/Scenes/Human Campaign/level04/level04.unity"}
		};
		// Groups 23 scenes, from the level05 comix through level24 and the finishing comix to
		// FinalScreen, under one HumanCampaign pack.
		yield return new ScenesPack (Pack.HumanCampaign, false) {
			{ "level05comix",       "Assets/Scenes/Human Campaign/level05/Comix/level05comix.unity"},
			{ "level05_temp",       "Assets/Scenes/Human Campaign/level05/level05_temp.unity"},
			{ "level06",       "Assets/Scenes/Human Campaign/level06/level06.unity"},
			{ "level07",       "Assets/Scenes/Human Campaign/level07/level07.unity"},
			{ "level08",       "Assets/Scenes/Human Campaign/level08/level08.unity"},
			{ "level09",       "Assets/Scenes/Human Campaign/level09/level09.unity"},
			{ "level10",       "Assets/Scenes/Human Campaign/level10/level10.unity"},
			{ "level11",       "Assets/Scenes/Human Campaign/level11/level11.unity"},
			{ "level12",       "Assets/Scenes/Human Campaign/level12/level12.unity"},
			{ "level13",       "Assets/Scenes/Human Campaign/level13/level13.unity"},
			{ "level14",       "Assets/Scenes/Human Campaign/level14/level14.unity"},
			{ "level15",       "Assets/Scenes/Human Campaign/level15/level15.unity"},
			{ "level16",       "Assets/Scenes/Human Campaign/level16/level16.unity"},
			{ "level17",       "Assets/Scenes/Human Campaign/level17/level17.unity"},
			{ "level18",       "Assets/Scenes/Human Campaign/level18/level18.unity"},
			{ "level19",       "Assets/Scenes/Human Campaign/level19/level19.unity"},
			{ "level20",       "Assets/Scenes/Human Campaign/level20/level20.unity"},
			{ "level21",       "Assets/Scenes/Human Campaign/level21/level21.unity"},
			{ "level22",       "Assets/Scenes/Human Campaign/level22/level22.unity"},
			{ "level23",       "Assets/Scenes/Human Campaign/level23/level23.unity"},
			{ "level24",       "Assets/Scenes/Human Campaign/level24/level24.unity"},
			{ "HumanFinishComix",       "Assets/Scenes/Human Campaign/level24/Comix/HumanFinishComix.unity"},
			{ "FinalScreen",       "Assets/Scenes/System/FinalScreen/FinalScreen.unity"}
		};
		// Mixes the network maps with scenes from the Test folder; all ten share the Network pack.
		yield return new ScenesPack (Pack.Network, false) {
			{ "AllYouNeed",       "Assets/Scenes/Network/AllYouNeed.unity"},
			{ "AllYouNeedGreen",   "Assets/Scenes/Network/AllYouNeedGreen.unity" },
			{ "AlternativeWays",   "Assets/Scenes/Network/AlternativeWays.unity" },
			{ "AppleOfDiscord",   "Assets/Scenes/Network/AppleOfDiscord.unity" },
			{ "Small",       "Assets/Scenes/Network/Small.unity"},
			{ "Large",       "Assets/Scenes/Network/Large.unity"},
			{ "Benchmark2",       "Assets/Scenes/Test/Benchmark/Benchmark2.unity"},
			{ "AllUnits",       "Assets/Scenes/Test/AllUnits/AllUnits.unity"},
			{ "BotWars2",       "Assets/Scenes/Test/BotWars2/BotWars2.unity"},
			{ "StabilityTest",  "Assets/Scenes/Test/StabilityTest/StabilityTest.unity"}
		};

		if (demo)
		{
			yield return new ScenesPack (Pack.DemoCampaign, false) {
				{ "demo01",       "Assets/Scenes/DemoCampaign/demo01/demo01.unity"},
				{ "demo02",       "Assets/Scenes/DemoCampaign/demo02/demo02.unity"},
				{ "demo03",       "Assets/Scenes/DemoCampaign/demo03/demo03.unity"}
			};
		}

		// Always the last pack yielded, after the optional DemoCampaign, and holds the 24 nature
		// scenes.
		yield return new ScenesPack (Pack.NatureCampaign, false) {
			{ "nature01",    "Assets/Scenes/NatureCampaign/nature01/nature01.unity" },
			{ "nature02",    "Assets/Scenes/NatureCampaign/nature02/nature02.unity" },
			{ "nature03",    "Assets/Scenes/NatureCampaign/nature03/nature03.unity" },
			{ "nature04",    "Assets/Scenes/NatureCampaign/nature04/nature04.unity" },
			{ "nature05",    "Assets/Scenes/NatureCampaign/nature05/nature05.unity" },
			{ "nature06",    "Assets/Scenes/NatureCampaign/nature06/nature06.unity" },
			{ "nature07",    "Assets/Scenes/NatureCampaign/nature07/nature07.unity" },
			{ "nature08",    "Assets/Scenes/NatureCampaign/nature08/nature08.unity" },
			{ "nature09",    "Assets/Scenes/NatureCampaign/nature09/nature09.unity" },
			{ "nature10",    "Assets/Scenes/NatureCampaign/nature10/nature10.unity" },
			{ "nature11",    "Assets/Scenes/NatureCampaign/nature11/nature11.unity" },
			{ "nature12",    "Assets/Scenes/NatureCampaign/nature12/nature12.unity" },
			{ "nature13",    "Assets/Scenes/NatureCampaign/nature13/nature13.unity" },
			{ "nature14",    "Assets/Scenes/NatureCampaign/nature14/nature14.unity" },
			{ "nature15",    "Assets/Scenes/NatureCampaign/nature15/nature15.unity" },
			{ "nature16",    "Assets/Scenes/NatureCampaign/nature16/nature16.unity" },
			{ "nature17",    "Assets/Scenes/NatureCampaign/nature17/nature17.unity" },
			{ "nature18",    "Assets/Scenes/NatureCampaign/nature18/nature18.unity" },
			{ "nature19",    "Assets/Scenes/NatureCampaign/nature19/nature19.unity" },
			{ "nature20",    "Assets/Scenes/NatureCampaign/nature20/nature20.unity" },
			{ "nature21",    "Assets/Scenes/NatureCampaign/nature21/nature21.unity" },
			{ "nature22",    "Assets/Scenes/NatureCampaign/nature22/nature22.unity" },
			{ "nature23",    "Assets/Scenes/NatureCampaign/nature23/nature23.unity" },
			{ "nature24",    "Assets/Scenes/NatureCampaign/nature24/nature24.unity" }
		};
	}

	/// <summary>
	/// Public and mutable, so code outside SetBrokenUrl can add or clear entries directly.
	/// </summary>
	public static HashSet<string> brokenUrls;

	/// <summary>
	/// Logs every report, repeats included, but HashSet.Add ignores a URL already present, so the
	/// set holds each distinct URL once; a null url is accepted as an entry.
	/// </summary>
	public static void SetBrokenUrl(string url)
	{
		Debug.Log("Broken " + url);
		brokenUrls.Add(url);
	}
}
