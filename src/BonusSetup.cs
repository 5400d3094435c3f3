/*
 * Builds a fixed catalogue of three VIP reward entries (gold, stars, rubies) once, in the static
 * constructor, and hands them out as a single premium list. Nothing here changes the entries after
 * setup.
 */
using System.Collections.Generic;

public static class BonusSetup
{
    private static Dictionary<BonusKind, BonusResponse> bonuses;

    static BonusSetup()
    {
        bonuses = new Dictionary<BonusKind, BonusResponse>()
        {
            {BonusKind.VipBonusGold, new BonusResponse()
            {
                amount = 10000,
                bonusType = BonusType.VIP,
                completed = true,
                name = "vipBonusGold",
                rewardType = RewardType.GOLD
            }},
            {BonusKind.VipBonusStars, new BonusResponse()
            {
                amount = 5,
                bonusType = BonusType.VIP,
                completed = true,
                name = "vipBonusStars",
                rewardType = RewardType.STARS
            }},
            {BonusKind.VipBonusRubies, new BonusResponse()
            {
                amount = 10,
                bonusType = BonusType.VIP,
                completed = true,
                name = "vipBonusRubies",
                rewardType = RewardType.RUBIES
            }}
        };
        // Filled by key lookup, so each entry must already be in the dictionary; a missing key
        // would throw KeyNotFoundException during type initialization.
        premiumBonuses = new List<BonusResponse>()
        {
            bonuses[BonusKind.VipBonusGold],
            bonuses[BonusKind.VipBonusStars],
            bonuses[BonusKind.VipBonusRubies],
        };
    }

    private static List<BonusResponse> premiumBonuses;

    /// <summary>
    /// Returns the same list instance on every call, so a caller that adds or removes items changes
    /// it for all later callers.
    /// </summary>
    public static List<BonusResponse> GetPremiumBonuses()
    {
        return premiumBonuses;
    }
}
