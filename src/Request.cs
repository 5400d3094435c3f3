/// <summary>
/// A message to the lobby server. It is sent as its own JSON to GlobalSetup.LobbyServerAddress + url;
/// WrapRequest puts the signed-in player's token into it.
/// </summary>
public abstract class Request
{
	public string playerToken;

	public abstract string url
	{
		get;
	}
}
