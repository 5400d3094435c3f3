/*
 * Checks static build setup: how ZOffsetIndex hands out offsets, the order of instant scenes and
 * extra packs, and that a broken asset URL is recorded without duplicates.
 */
using System.Linq;
using Xunit;

public class BuildSetupTests
{
	[Fact]
	public void ZOffsetIndexTakesAFreeSlotThenTheLeastUsedEarliestOnTies()
	{
		var index = new ZOffsetIndex();
		// Both offsets start unused, so the first call takes 0.5 and the second takes 0.6, the one
		// still free. After that each has one use, and the tie goes to the earlier argument, so
		// the results alternate 0.5, 0.6.
		Assert.Equal(0.5f, index.GetBestOffset(0.5f, 0.6f));
		Assert.Equal(0.6f, index.GetBestOffset(0.5f, 0.6f));
		Assert.Equal(0.5f, index.GetBestOffset(0.5f, 0.6f));
		Assert.Equal(0.6f, index.GetBestOffset(0.5f, 0.6f));
	}

	[Fact]
	public void WithoutBundlesTheInstantScenesStartWithTheLogoAndResourceLoadStubIsItsOwnPack()
	{
		Assert.Equal("LogoScene", BuildSetup.InstantScenes[0].Key);
		Assert.DoesNotContain(BuildSetup.InstantScenes, scene => scene.Key == "ResourceLoadStub");
		Assert.Equal(new[] { Pack.MainMenu, Pack.ResourceLoadStub, Pack.MainMenuAdditive }, BuildSetup.OtherPacks.Take(3).Select(pack => pack.name));
		Assert.DoesNotContain(BuildSetup.OtherPacks, pack => pack.name == Pack.DemoCampaign);
	}

	[Fact]
	public void ABrokenUrlIsRecordedOnce()
	{
		BuildSetup.SetBrokenUrl("http://cdn.example/level02.unity3d");
		BuildSetup.SetBrokenUrl("http://cdn.example/level02.unity3d");
		// Assert.Single with a value counts only the matching entries, so other URLs already in
		// the shared static list do not fail this check.
		Assert.Single(BuildSetup.brokenUrls, "http://cdn.example/level02.unity3d");
	}
}
