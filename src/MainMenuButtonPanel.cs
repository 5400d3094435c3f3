/*
 * Fades the loading object to transparent over half a second, then deactivates it once the fade
 * finishes.
 */
using UnityEngine;

public class MainMenuButtonPanel : MonoBehaviour {
	public UIButton buttonPrefab;
	public UIButton bigButtonPrefab;
	public GameObject loading;
	
	internal void HideLoading() {
		var animation = TweenAlpha.Begin(loading, 0.5f, 0);
		animation.onFinished = delegate {
			NGUITools.SetActive(loading, false);
		};
	}
}
