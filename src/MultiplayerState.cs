/// <summary>
/// One multiplayer session: game type and callback are fixed at construction, and the other fields
/// are left for callers to set.
/// </summary>
public class MultiplayerState
{
	public MultiplayerGameType GameType;
	public readonly MultiplayerCallback multiplayerCallback;
	public string gameId;
	public GameState gameState;
	public long queueSize;
	public string playerToken;

	public MultiplayerState(MultiplayerGameType type, MultiplayerCallback multiplayerCallback)
	{
		GameType = type;
		this.multiplayerCallback = multiplayerCallback;
	}
}
