/// <summary>
/// Reward currencies: gold, stars and rubies.
/// </summary>
public enum RewardType
{
	GOLD,
	STARS,
	RUBIES,
}
