/*
 * Asks "chat/get" for a room's messages, passing the caller's last position and the room name.
 */
using Assets.Scripts.run.Requests.Canceling;

class GetChatRequest : Request
{
	public int pos;
	public string rmNm;

	public GetChatRequest(int lastPos, string room)
	{
		pos = lastPos;
		rmNm = room;
	}

	public override string url
	{
		get
		{
			return "chat/get";
		}
	}
}
