/// <summary>
/// Multiplayer game types; Unranked is the only value.
/// </summary>
public enum MultiplayerGameType
{
	Unranked,
}
