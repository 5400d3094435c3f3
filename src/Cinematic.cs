using UnityEngine;

/// <summary>
/// The level's cinematic: while it is enabled, dialogs show in its dialog panel.
/// </summary>
public class Cinematic
{
	public bool cinematicEnabled;
	DialogCloudCinematic dialogPanel;

	public DialogCloudCinematic GetDialogPanel()
	{
		if (dialogPanel == null)
		{
			var panel = new GameObject("CinematicDialogPanel");
			panel.transform.parent = GuiBase.uiRoot2D.transform;
			panel.AddComponent<UILabel>();
			panel.AddComponent<UITexture>();
			dialogPanel = panel.AddComponent<DialogCloudCinematic>();
		}
		return dialogPanel;
	}
}
