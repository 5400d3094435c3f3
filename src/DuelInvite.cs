/// <summary>
/// Invite data: sender id, nick and photo, plus protocol number and game id.
/// </summary>
public class DuelInvite
{
	public long id;
	public string nick;
	public string photo;
	public int protocol;
	public string gameId;
}
