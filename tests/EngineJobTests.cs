/*
 * Tests small MonoBehaviours by adding them to fresh GameObjects and stepping the harness clock,
 * where each frame is 0.1 s. It covers particle rotation, hover colour and sounds, a loading fade,
 * a full-screen click catcher that closes its window, random sound playback, and timed
 * invisibility regions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EngineJobTests
{
	public EngineJobTests()
	{
		Harness.Reset();
	}

	[Fact]
	public void ParticleRotateTurns100DegreesASecondAboutZ()
	{
		var rotate = new GameObject("Particles").AddComponent<ParticleRotate>();
		Harness.Frames(5);
		// Five frames of 0.1 s at 100 degrees per second give 50 degrees, compared to three
		// decimals.
		Assert.Equal(50, rotate.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void MainMenuItemTurnsRedWithASoundOnHoverAndRestoresItsColour()
	{
		var go = new GameObject("Play");
		go.AddComponent<Renderer>().material.color = new Color(0, 0, 1, 1);
		var audio = go.AddComponent<AudioSource>();
		var item = go.AddComponent<MainMenuItem>();
		item.hoverSound = new AudioClip();
		item.clickSound = new AudioClip();

		go.SendMessage("OnMouseEnter");
		// The original blue is kept while the item is red, so leaving restores it. The recorded
		// sounds show hover first, then click.
		Assert.Equal(Color.red, go.GetComponent<Renderer>().material.color);
		go.SendMessage("OnMouseExit");
		Assert.Equal(new Color(0, 0, 1, 1), go.GetComponent<Renderer>().material.color);
		go.SendMessage("OnMouseDown");
		Assert.Equal(new[] { item.hoverSound, item.clickSound }, audio.played.Select(p => p.Key));
	}

	[Fact]
	public void HideLoadingFadesTheLoadingObjectOutOverHalfASecondThenDeactivatesIt()
	{
		var panel = new GameObject("Menu").AddComponent<MainMenuButtonPanel>();
		panel.loading = new GameObject("Loading");
		var label = panel.loading.AddComponent<UILabel>();

		panel.HideLoading();
		Harness.Frames(3);
		// After three frames (0.3 s) of the half-second fade, alpha has fallen from 1 to 0.4. The
		// object stays active until alpha reaches 0.
		Assert.Equal(0.4f, label.color.a, 3);
		Assert.True(panel.loading.activeInHierarchy);
		Harness.Frames(2);
		Assert.Equal(0, label.color.a);
		Assert.False(panel.loading.activeInHierarchy);
	}

	[Fact]
	public void WindowBackgroundCloserCoversThreeScreensAndClosesItsWindowOnClick()
	{
		// The size is read at start while the height is 384. Changing the height afterwards leaves
		// that first scale in place until the object is re-enabled.
		Screen.height = 384;
		var window = new GameObject("Window");
		var background = new GameObject("Background");
		background.transform.parent = window.transform;
		var closer = background.AddComponent<WindowBackgroundCloser>();
		closer.closeOnClick = true;
		Harness.Frames(1);
		Screen.height = 768;

		// The first scale is x = 1024 × 3 / 0.5 = 6144 and y = 384 × 3 / 0.5 = 2304, with the
		// collider kept at unit size.
		Assert.Equal(1024 * 3 / 0.5f, background.transform.localScale.x);
		Assert.Equal(384 * 3 / 0.5f, background.transform.localScale.y);
		Assert.Equal(Vector3.one, background.GetComponent<BoxCollider>().size);
		Assert.Equal(1, background.transform.localPosition.z);
		background.SetActive(true);
		background.SetActive(false);
		background.SetActive(true);
		// Re-enabling recomputes the scale under the new 768 height, so x becomes 3072, while z
		// stays at 1 however often the object is toggled.
		Assert.Equal(1, background.transform.localPosition.z);
		Assert.Equal(1024 * 3, background.transform.localScale.x);

		background.SendMessage("OnClick");
		// Unity's overloaded == reports a destroyed object as null, so this shows the parent
		// window was destroyed.
		Assert.True(window == null);
	}

	[Fact]
	public void SoundEffectPlaysARandomClipWithinThePitchVariation()
	{
		var go = new GameObject("Unit");
		var audio = go.AddComponent<AudioSource>();
		var effect = go.AddComponent<MobAnimatorSoundEffect>();
		effect.clips = new List<AudioClip> { new AudioClip(), new AudioClip() };
		effect.pitchVariation = 0.1f;

		// Sixty plays make it near certain that both clips get picked, and every recorded pitch
		// must lie within 1 ± 0.1.
		for (var i = 0; i < 60; i++)
		{
			effect.Play(null, null);
		}
		Assert.Equal(effect.clips.ToHashSet(), audio.played.Select(p => p.Key).ToHashSet());
		Assert.All(audio.played, p => Assert.InRange(p.Value, 0.9f, 1.1f));
	}

	[Fact]
	public void AnInvisibleRegionHidesAfterItsDelayAndStopsAfterItsDuration()
	{
		var regions = new InvisibilityRegions();
		regions.AddInvisibleRegion(new Vector3(5, 0, 0), 2, 2, 1);
		var center = new Vector3(5, 0, 0);
		Assert.True(GameObject.Find("InvisibleRegion(Clone)").transform.position.z == -3);

		// At 0.9 s the center is still visible. At 1.1 s it is hidden, half visible at x 7.5 and
		// fully visible at x 9. By 3.1 s it shows again, and the clone object is gone within the
		// next 1.2 s.
		Harness.Frames(9);
		Assert.True(regions.IsVisible(center));
		Assert.Equal(1, regions.GetVisibleK(center));
		Harness.Frames(2);
		Assert.False(regions.IsVisible(center));
		Assert.Equal(0.5f, regions.GetVisibleK(new Vector3(7.5f, 0, 0)), 3);
		Assert.True(regions.IsVisible(new Vector3(9, 0, 0)));
		Harness.Frames(20);
		Assert.True(regions.IsVisible(center));
		Assert.NotNull(GameObject.Find("InvisibleRegion(Clone)"));
		Harness.Frames(12);
		Assert.Null(GameObject.Find("InvisibleRegion(Clone)"));
	}
}
