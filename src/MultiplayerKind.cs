/// <summary>
/// Multiplayer modes; Deathmatch is the only value.
/// </summary>
public enum MultiplayerKind
{
	Deathmatch,
}
