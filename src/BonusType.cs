/// <summary>
/// Bonus categories, of which VIP is the only value.
/// </summary>
public enum BonusType
{
	VIP,
}
