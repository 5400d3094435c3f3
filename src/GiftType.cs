/// <summary>
/// Gift types, declared with no members.
/// </summary>
public enum GiftType
{
}
