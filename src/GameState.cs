/// <summary>
/// Game phases: waiting, playing and finished.
/// </summary>
public enum GameState
{
	Waiting,
	Playing,
	Finished,
}
