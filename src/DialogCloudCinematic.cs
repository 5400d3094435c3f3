/// <summary>
/// The cinematic's dialog panel: a dialog view that is hidden, not destroyed, when its dialog closes.
/// </summary>
public class DialogCloudCinematic : DialogCloud
{
	protected override void Hide()
	{
		gameObject.SetActive(false);
	}
}
