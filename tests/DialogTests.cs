/*
 * Drives the dialog system through GameObjects created for each test. Harness.Reset clears the
 * scene, then GameLogic and Dialogs components are added so that Dialogs.singleton and the
 * cinematic GUI exist. A dialog made with MakeSimple appears either as a cloud object, found by
 * its clone name, or in the cinematic panel. Show keeps the dialog on screen, and Harness.Frames
 * advances time so that clicks, timeouts and cancels can settle the dialog's Result.
 */
using UnityEngine;
using Xunit;

public class DialogTests
{
	readonly Dialogs dialogs;
	readonly GameLogic logic;

	public DialogTests()
	{
		// Reset runs before the components are added, so GameObject.Find below sees only this
		// test's objects.
		Harness.Reset();
		logic = new GameObject("GameLogic").AddComponent<GameLogic>();
		dialogs = new GameObject("Dialogs").AddComponent<Dialogs>();
	}

	[Fact]
	public void ADialogShowsItsTextAndIconInACloud()
	{
		var icon = new Texture2D(32, 32);
		var dialog = Dialogs.MakeSimple(new DialogConfig("Hello", icon: icon));
		var cloud = GameObject.Find("DialogCloud(Clone)");
		Assert.Equal("Hello", cloud.GetComponent<UILabel>().text);
		Assert.Same(icon, cloud.GetComponent<UITexture>().mainTexture);
		Assert.Contains(dialog, Dialogs.singleton.dialogs);
	}

	[Fact]
	public void ASpeakerShowsItsFace()
	{
		var speaker = new GameObject("Elf").AddComponent<Monster>();
		speaker.InternalPrefabConfig.Face = new Texture2D(16, 16);
		Dialogs.MakeSimple(new DialogConfig(speaker, "Follow me"));
		Assert.Same(speaker.InternalPrefabConfig.Face, GameObject.Find("DialogCloud(Clone)").GetComponent<UITexture>().mainTexture);
	}

	[Fact]
	public void InACinematicTheDialogShowsInItsPanel()
	{
		logic.gui.cinematic.cinematicEnabled = true;
		var dialog = Dialogs.MakeSimple(new DialogConfig("Look!"));
		// With cinematic mode on, no cloud is spawned and the text goes to the cinematic dialog
		// panel instead.
		Assert.Null(GameObject.Find("DialogCloud(Clone)"));
		var panel = logic.gui.cinematic.GetDialogPanel();
		Assert.Equal("Look!", panel.GetComponent<UILabel>().text);

		dialogs.Show(dialog);
		dialog.Cancel();
		// The cancel takes effect on the next frame. The panel is then hidden, but the same panel
		// object is kept and returned again rather than recreated.
		Harness.Frames(1);
		Assert.False(panel.gameObject.activeInHierarchy);
		Assert.Same(panel, logic.gui.cinematic.GetDialogPanel());
	}

	[Fact]
	public void AShownDialogStaysUntilItIsAnswered()
	{
		var dialog = Dialogs.MakeSimple(new DialogConfig("Ready?"));
		dialogs.Show(dialog);
		Harness.Frames(5);
		Assert.True(dialogs.IsAny());

		GameObject.Find("DialogCloud(Clone)").SendMessage("OnClick");
		Harness.Frames(1);
		Assert.False(dialogs.IsAny());
		Assert.Equal(DialogButton.Close, dialog.Result);
		Assert.Empty(Dialogs.singleton.dialogs);
		Assert.Null(GameObject.Find("DialogCloud(Clone)"));
	}

	[Fact]
	public void TheTimeoutGivesTheDefaultAnswer()
	{
		var dialog = Dialogs.MakeSimple(new DialogConfig("Wait", DialogButton.Close, timeout: 1));
		dialogs.Show(dialog);
		// Each harness frame is 0.1 s. With a 1 s timeout the dialog is still open after 0.9 s and
		// gone after 1.2 s, and a timed-out dialog answers None, not its Close button.
		Harness.Frames(9);
		Assert.True(dialogs.IsAny());
		Harness.Frames(3);
		Assert.False(dialogs.IsAny());
		Assert.Equal(DialogButton.None, dialog.Result);
	}

	[Fact]
	public void SkippingTheSessionCancelsEveryOpenDialog()
	{
		var first = Dialogs.MakeSimple(new DialogConfig("One"));
		var second = Dialogs.MakeSimple(new DialogConfig("Two", defaultCancel: DialogButton.None));
		Dialogs.SkipCurrentSession();
		// The first dialog's default cancel answer is Close, while the second was built with
		// defaultCancel None. Skipping the session also flags the first dialog's config as
		// WasSkipped.
		Assert.Equal(new DialogButton?[] { DialogButton.Close, DialogButton.None }, new[] { first.Result, second.Result });
		Assert.True(first.Config.WasSkipped);
	}
}
