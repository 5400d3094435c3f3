/// <summary>
/// Incoming gift with sender, uid and gift type, delivered inside ping replies.
/// </summary>
public class GiftResponse
{
	public string sender;
	public string uid;
	public GiftType type;
}
