using UnityEngine;

/// <summary>
/// Static helpers of the game's UI: the 2D UI root (the scene's, or a new one when it has none), its
/// scale, and popups. A popup that a window opens goes under the root of that window's hierarchy, so it
/// outlives the window closing.
/// </summary>
public static class GuiBase
{
	const float UiHeight = 768;
	static UIRoot root;

	public static MonoBehaviour uiRoot2D
	{
		get
		{
			if (root == null)
			{
				var scene = GameObject.Find("UI Root (2D)");
				root = scene != null ? scene.GetComponent<UIRoot>() : null;
			}
			if (root == null)
			{
				root = new GameObject("UI Root (2D)").AddComponent<UIRoot>();
			}
			return root;
		}
	}

	/// <summary>
	/// Screen pixels per UI unit.
	/// </summary>
	public static float resizeKoef
	{
		get { return Screen.height / UiHeight; }
	}

	public static void ShowPaymentErrorPopup()
	{
		ShowPopup(uiRoot2D.transform, "PaymentErrorPopup", Localization.Localize("PaymentError"));
	}

	public static void OpenPaymentWindow(Transform parent, object callback)
	{
		ShowPopup(parent.root, "PaymentWindow", Localization.Localize("PaymentWindow"));
	}

	public static void ShowSmallItemPopup(Transform parent, string icon, string text, object callback)
	{
		var popup = ShowPopup(parent.root, "SmallItemPopup", text);
		new GameObject(icon).transform.parent = popup.transform;
	}

	static GameObject ShowPopup(Transform parent, string name, string text)
	{
		var popup = new GameObject(name);
		popup.transform.parent = parent;
		popup.AddComponent<UILabel>().text = text;
		return popup;
	}
}
