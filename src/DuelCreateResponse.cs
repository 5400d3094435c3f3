/// <summary>
/// Response whose only field reports whether a duel was created.
/// </summary>
public class DuelCreateResponse
{
	public bool success;
}
