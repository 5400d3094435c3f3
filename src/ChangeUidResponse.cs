/// <summary>
/// Result of a uid change; the caller adopts the new uid only when success is true.
/// </summary>
public class ChangeUidResponse
{
	public bool success;
}
