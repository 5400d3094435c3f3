/// <summary>
/// A friend to sync: partner uid, first and last name, and photo.
/// </summary>
public class SyncFriend
{
	public string uid;
	public string name;
	public string photo;
	public string lastName;

	public SyncFriend(string uid, string name, string photo, string lastName)
	{
		this.uid = uid;
		this.name = name;
		this.photo = photo;
		this.lastName = lastName;
	}
}
