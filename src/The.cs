/// <summary>
/// The level's game logic, its GUI and its players.
/// </summary>
public static class The
{
	public static GameLogic gameLogic { get; internal set; }

	public static GameGui ui
	{
		get { return gameLogic.gui; }
	}

	public static Players Players
	{
		get { return gameLogic.players; }
	}
}
