using UnityEngine;

/// <summary>
/// A dialog's view: it shows the config's text and icon; a click on it answers Close.
/// </summary>
public class DialogCloud : MonoBehaviour
{
	SimpleDialog dialog;

	public SimpleDialog Configure(DialogConfig config)
	{
		gameObject.SetActive(true);
		GetComponent<UILabel>().text = config.Text;
		GetComponent<UITexture>().mainTexture = config.Icon;
		dialog = new SimpleDialog(config, Hide);
		return dialog;
	}

	protected virtual void Hide()
	{
		Destroy(gameObject);
	}

	void OnClick()
	{
		dialog.Answer(DialogButton.Close);
	}
}
