/// <summary>
/// Sides of a game: the human player or the computer.
/// </summary>
public enum Player
{
	Human,
	Computer,
}
