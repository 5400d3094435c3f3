/// <summary>
/// Dialog buttons: none, or a close button.
/// </summary>
public enum DialogButton
{
	None,
	Close,
}
