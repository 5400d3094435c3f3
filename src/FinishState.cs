/// <summary>
/// Outcome of a finished game: lose or win.
/// </summary>
public enum FinishState
{
	Lose,
	Win,
}
