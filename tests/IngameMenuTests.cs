/*
 * Tests the in-game menu on a loaded campaign level with a signed-in platform. The constructor
 * loads level03 for the human campaign and adds GameLogic. Open builds the menu with its child
 * controls, wires each slider back to the menu by function name, and steps one frame so the menu
 * reads PlayerPrefs and the screen state. Clicks are sent as OnClick messages, and the tests then
 * step frames to see level loads, results recorded on the lobby account, volume and quality
 * changes, and the ruby waiting popup.
 */
using UnityEngine;
using Xunit;

public class IngameMenuTests
{
	readonly DalderioStandalonePaymentService platform = Harness.SignIn<DalderioStandalonePaymentService>();
	readonly GameLogic logic;

	public IngameMenuTests()
	{
		// The campaign is set before loading, so the level resolves as level 3 of the human
		// campaign, as the recorded result expects.
		Session.sessionPlayer.CurrentCampaign = Campaign.HumanCampaign;
		Application.LoadLevel("level03");
		logic = new GameObject("GameLogic").AddComponent<GameLogic>();
	}

	/// <summary>
	/// Creates a named child under parent and returns the component added to it.
	/// </summary>
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child.AddComponent<T>();
	}

	static UISlider Slider(GameObject menu, string function)
	{
		var slider = Child<UISlider>(menu, function);
		// These two fields make the slider call the named menu method whenever its value changes,
		// which is what TheSlidersSetVolumesAndQuality relies on.
		slider.eventReceiver = menu;
		slider.functionName = function;
		return slider;
	}

	static IngameMenu Open()
	{
		var go = new GameObject("IngameMenu");
		var menu = go.AddComponent<IngameMenu>();
		menu.RestartButton = Child<UIButton>(go, "Restart");
		menu.QuitButton = Child<UIButton>(go, "Quit");
		menu.ShortcutsCheckbox = Child<UICheckbox>(go, "Shortcuts");
		menu.FullscreenCheckbox = Child<UICheckbox>(go, "Fullscreen");
		menu.volume = Slider(go, "OnVolumeChange");
		menu.genericVolume = Slider(go, "OnGenericVolumeChange");
		menu.Quality = Slider(go, "OnQualityChange");
		menu.QualityLabel = Child<UILabel>(go, "QualityLabel");
		// One frame lets the menu load the stored settings before the caller reads its controls.
		Harness.Frames(1);
		return menu;
	}

	static void Click(Component control)
	{
		control.gameObject.SendMessage("OnClick");
	}

	[Fact]
	public void TheMenuOpensWithTheStoredSettings()
	{
		var auto = Open();
		// With no stored settings, quality autodetect is on, and the slider sits at 0 with the
		// label Auto.
		Assert.Equal(0f, auto.Quality.sliderValue);
		Assert.Equal("Quality: Auto", auto.QualityLabel.text);
		Assert.True(QualityDetection.IsAutodetectQuality());

		PlayerPrefs.SetFloat("MusicVolume", 0.3f);
		PlayerPrefs.SetFloat("GenericVolume", 0.8f);
		PlayerPrefs.SetInt("AutodetectQuality", 0);
		PlayerPrefs.SetInt("SelectedQualityLevel", 2);
		Screen.fullScreen = true;
		var menu = Open();
		// A stored quality level maps to a slider value of (level + 1) / 6, so level 2 gives 3/6 =
		// 0.5.
		Assert.Equal(0.5f, menu.Quality.sliderValue);
		Assert.Equal("Quality: Simple", menu.QualityLabel.text);
		Assert.Equal(new[] { 0.3f, 0.8f }, new[] { menu.volume.sliderValue, menu.genericVolume.sliderValue });
		Assert.True(menu.ShortcutsCheckbox.isChecked);
		Assert.True(menu.FullscreenCheckbox.isChecked);
	}

	[Fact]
	public void QuitClosesLeavesAndFinishesTheLevelAsLostThenLoadsTheMainMenu()
	{
		var menu = Open();
		Click(menu.QuitButton);
		Assert.False(menu.gameObject.activeInHierarchy);
		Assert.False(logic.enabled);
		// The level is still loaded after 2.5 s and the main menu after 3.5 s, so quitting waits
		// somewhere in between before it loads the menu.
		Harness.Frames(25);
		Assert.Equal("level03", Application.loadedLevelName);
		Harness.Frames(10);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Harness.RunUntil(() => Harness.Account().levelsDone.Count == 1);
		var done = Harness.Account().levelsDone[0];
		// The lost result reaches the lobby account with level index 3, the campaign name and win
		// set to false.
		Assert.Equal("3 HumanCampaign false", done["level"] + " " + done["campaign"] + " " + done["win"]);
	}

	[Fact]
	public void RestartFinishesTheLevelAndLoadsItAgain()
	{
		var menu = Open();
		Harness.Log(() =>
		{
			Click(menu.RestartButton);
			Harness.Frames(35);
		}, "LoadLevel: level03");
		Assert.False(logic.enabled);
		Harness.RunUntil(() => Harness.Account().levelsDone.Count == 1);
	}

	[Fact]
	public void QuitAndRestartLoadTheirSceneOnANetworkMapOrSignedOut()
	{
		Application.LoadLevel("AppleOfDiscord");
		Harness.Log(() =>
		{
			Click(Open().RestartButton);
			Harness.Frames(35);
		}, "LoadLevel: AppleOfDiscord");

		Application.LoadLevel("level03");
		// Clearing currentAuth signs the player out. Quitting still reaches the main menu, but no
		// result reaches the account.
		platform.currentAuth = null;
		Click(Open().QuitButton);
		Harness.Frames(35);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Harness.Account().levelsDone);
	}

	[Fact]
	public void TheShortcutsCheckboxTogglesShortcutsAndHidesThem()
	{
		var shortcut = new GameObject("Key") { tag = "ShortCut" };
		var menu = Open();
		// Unchecking turns shortcuts off and deactivates the object tagged ShortCut that was
		// created above.
		Click(menu.ShortcutsCheckbox);
		Assert.False(logic.gui.ShowShortcuts);
		Assert.False(shortcut.activeInHierarchy);
		Click(menu.ShortcutsCheckbox);
		Assert.True(logic.gui.ShowShortcuts);
	}

	[Fact]
	public void TheFullscreenCheckboxTogglesTheScreen()
	{
		var menu = Open();
		Click(menu.FullscreenCheckbox);
		Assert.True(Screen.fullScreen);
		Screen.fullScreen = false;
		// SyncFullScreen brings the checkbox back in line when the screen mode changes outside the
		// menu.
		menu.SyncFullScreen();
		Assert.False(menu.FullscreenCheckbox.isChecked);
	}

	[Fact]
	public void TheSlidersSetVolumesAndQuality()
	{
		var music = new GameObject("Music").AddComponent<AudioSource>();
		var menu = Open();
		menu.volume.sliderValue = 0.2f;
		// Setting sliderValue fires the wired callback at once, which applies the music volume to
		// the AudioSource and saves it.
		Assert.Equal(0.2f, music.volume);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicVolume", 0));
		menu.genericVolume.sliderValue = 0.7f;
		// The generic volume drives the audio listener, the NGUI sound volume and its saved value
		// together.
		Assert.Equal(new[] { 0.7f, 0.7f, 0.7f }, new[] { AudioListener.volume, NGUITools.soundVolume, PlayerPrefs.GetFloat("GenericVolume", 0) });

		// Slider 4/6 selects quality level 3 (level = slider × 6 − 1) and turns autodetect off.
		// Slider 0 turns autodetect back on, stores level 0 and applies the detected level.
		menu.Quality.sliderValue = 4 / 6f;
		Assert.Equal("Quality: Good", menu.QualityLabel.text);
		Assert.Equal(new[] { 0, 3, 3 }, new[] { PlayerPrefs.GetInt("AutodetectQuality", -1), PlayerPrefs.GetInt("SelectedQualityLevel", -1), QualitySettings.GetQualityLevel() });
		menu.Quality.sliderValue = 0;
		Assert.Equal("Quality: Auto", menu.QualityLabel.text);
		Assert.Equal(new[] { 1, 0, (int)QualityDetection.DetectQuality() }, new[] { PlayerPrefs.GetInt("AutodetectQuality", -1), PlayerPrefs.GetInt("SelectedQualityLevel", -1), QualitySettings.GetQualityLevel() });
	}

	[Fact]
	public void TheDetectedQualityIsAnAllowedLevel()
	{
		Assert.Contains(QualityDetection.DetectQuality(), QualityDetection.GetAllowedQualityLevels());
	}

	static WaitingRubyPopup OpenWaitingRubyPopup()
	{
		var go = new GameObject("WaitingRubyPopup");
		go.transform.parent = GuiBase.uiRoot2D.transform;
		var popup = go.AddComponent<WaitingRubyPopup>();
		popup.BackToShop = Child<UIButton>(go, "BackToShop");
		Harness.Frames(1);
		return popup;
	}

	[Fact]
	public void WaitingForRubiesClosesOnceTheBalanceRose()
	{
		var popup = OpenWaitingRubyPopup();
		// With zero rubies remembered, the update finds no rise and leaves the popup open.
		popup.SetRubies(0);
		popup.UpdateResources();
		Harness.Frames(1);
		Assert.True(popup != null);

		// Crediting 25 rubies on the server and syncing makes the next update see the rise. The
		// popup then closes and announces the amount.
		LobbyServer.Credit(Harness.Account().uid, "RUBIES", 25);
		platform.SyncWealth();
		Harness.RunUntil(() => platform.Get(WealthType.RUBIES) == 25);
		popup.UpdateResources();
		Harness.Frames(1);
		Assert.True(popup == null);
		Assert.Equal("You got 25 rubies!", GameObject.Find("SmallItemPopup").GetComponent<UILabel>().text);
	}

	[Fact]
	public void BackToShopClosesThePopupAndOpensThePaymentWindow()
	{
		var popup = OpenWaitingRubyPopup();
		Click(popup.BackToShop);
		Harness.Frames(1);
		Assert.True(popup == null);
		// The payment window must be parented to the same 2D UI root as the popup.
		Assert.Same(GuiBase.uiRoot2D.transform, GameObject.Find("PaymentWindow").transform.parent);
	}
}
