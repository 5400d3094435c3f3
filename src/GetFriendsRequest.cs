/// <summary>
/// Parameterless request for the friend list at "integration/getFriends".
/// </summary>
class GetFriendsRequest : Request
{
	public override string url
	{
		get
		{
			return "integration/getFriends";
		}
	}
}
