/// <summary>
/// VIP bonus kinds, one each for gold, stars and rubies.
/// </summary>
public enum BonusKind
{
	VipBonusGold,
	VipBonusStars,
	VipBonusRubies,
}
