/*
 * Tints the object's material red while the mouse is over it, restores its previous color on exit,
 * and plays hover and click sounds.
 */
using UnityEngine;

public class MainMenuItem : MonoBehaviour {
	private Color original_color;
	public AudioClip hoverSound;
	public AudioClip clickSound;

	void OnMouseEnter() {
		// The color is saved on every enter so that exit can restore it.
		original_color = renderer.material.color;
		renderer.material.color = Color.red;

		audio.PlayOneShot(hoverSound);
	}

	void OnMouseExit() {
		renderer.material.color = original_color;

	}
	
	void OnMouseDown() {
		audio.PlayOneShot(clickSound);

	}
}
