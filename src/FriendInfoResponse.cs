/// <summary>
/// Extra friend details; rating keeps 1200 unless the reply sets it.
/// </summary>
public class FriendInfoResponse
{
	public string name;
	public string lastName;
	public int rating = 1200;
	public int livesAmount;
}
