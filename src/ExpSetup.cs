/*
 * Holds static balance tables for experience and unit skills: level cap, level-up weights,
 * per-mission experience limits, kill rewards for monsters and buildings, and one skill
 * configuration list per faction. The static constructor turns each private list into a dictionary
 * keyed by SkillKind. GetSkillsForCampaign picks one of those dictionaries by campaign, and
 * GetSkillConfig and ShowInUI both go through it. Every table is a mutable static with no readonly
 * guard, so a change made at runtime is seen by all later readers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Настройки получаемого опыта и уровней юнитов.
/// </summary>
public static class ExpSetup
{
    /// <summary>
    /// Максимальный уровень героя.
    /// </summary>
    public static int MaxHeroLevel = 90;

    /// <summary>
    /// Начальный уровень скилла всех юнитов.
    /// </summary>
    public static pint InitialSkillLevel = 0;

    /// <summary>
    /// Список обязательных скиллов для повышения уровня, если герой отстаёт по любому.
    /// </summary>
    public static Dictionary<SkillKind, nfloat> MandatorySkillsForLevelup = new Dictionary<SkillKind, nfloat>
    {
        { SkillKind.MaxHp, new nfloat { new Curve(1, 5, 1) }},
    };

    /// <summary>
    /// Описывает силу влияния скилла при вычислении положения ползунков c опытом.
    /// </summary>
    public static Dictionary<SkillKind, lfloat> SkillsWeightForLevelup = new Dictionary<SkillKind, lfloat>
    {
        {SkillKind.MaxHp, 3},
        {SkillKind.AutoHealSpeed, 1},

        {SkillKind.EnergyRegenSpeed, 1},

        {SkillKind.ReloadSpeed, 1},
        {SkillKind.MaxEnergy, 2},
        {SkillKind.MaxBullets, 2},

        {SkillKind.Armor, 1},
        {SkillKind.Speed, 1},

        {SkillKind.Wisdom, 1},
        {SkillKind.Luck, 1},
        {SkillKind.UpgradeChance, 1},
    };

    /// <summary>
    /// Опыт за один уровень.
    /// </summary>
    public static lfloat ExpForLevel = new lfloat(0, 0, 350);

    /// <summary>
    /// Mission experience limits per campaign and difficulty. The four campaigns carry identical
    /// curves. Between difficulties the curves differ only in their last argument, which rises by
    /// 250 from Easy (1000) to Insane (1750). There is no entry for Campaign.None, although
    /// GetSkillsForCampaign accepts None, so an indexer lookup with None throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<Campaign, lfloat> ExpDropLimitPerMission = new Dictionary<Campaign, lfloat>
    {
        {Campaign.HumanCampaign, new lfloat
        {
            new Curve(DifficultyLevel.Easy, 1, 24, 2000, 1000),
            new Curve(DifficultyLevel.Normal, 1, 24, 2000, 1250),
            new Curve(DifficultyLevel.Hard, 1, 24, 2000, 1500),
            new Curve(DifficultyLevel.Insane, 1, 24, 2000, 1750)
        }},

        {Campaign.NatureCampaign, new lfloat
        {
            new Curve(DifficultyLevel.Easy, 1, 24, 2000, 1000),
            new Curve(DifficultyLevel.Normal, 1, 24, 2000, 1250),
            new Curve(DifficultyLevel.Hard, 1, 24, 2000, 1500),
            new Curve(DifficultyLevel.Insane, 1, 24, 2000, 1750)
        }},

        {Campaign.AliensCampaign, new lfloat
        {
            new Curve(DifficultyLevel.Easy, 1, 24, 2000, 1000),
            new Curve(DifficultyLevel.Normal, 1, 24, 2000, 1250),
            new Curve(DifficultyLevel.Hard, 1, 24, 2000, 1500),
            new Curve(DifficultyLevel.Insane, 1, 24, 2000, 1750)
        }},

        {Campaign.DemoCampaign, new lfloat
        {
            new Curve(DifficultyLevel.Easy, 1, 24, 2000, 1000),
            new Curve(DifficultyLevel.Normal, 1, 24, 2000, 1250),
            new Curve(DifficultyLevel.Hard, 1, 24, 2000, 1500),
            new Curve(DifficultyLevel.Insane, 1, 24, 2000, 1750)
        }}
    };

    /// <summary>
    /// Kill reward per monster kind, grouped by faction and then by small and boss variants. An
    /// indexer lookup for a kind missing here throws KeyNotFoundException. Disenergizer, EnergyWall
    /// and SawMachineCrystal are listed with 0, which keeps the lookup working while giving
    /// nothing. MastadontBoss and EntBoss carry the largest value, 5000.
    /// </summary>
    public static Dictionary<MonsterKind, lfloat> RewardForKillMonster = new Dictionary<MonsterKind, lfloat>
    {
        // Human
        {MonsterKind.SteamHero, 250},
        {MonsterKind.RevoGirl, 50},
        {MonsterKind.Hammer, 50},
        {MonsterKind.SawMachine, 150},
        {MonsterKind.SteamoCopter, 150},
        {MonsterKind.Cannon, 300},
        {MonsterKind.SteamTank, 500},
        {MonsterKind.Airship, 1500},

        // Nature
        {MonsterKind.Elf, 250},
        {MonsterKind.ElfArcher, 50},
        {MonsterKind.Scorpion, 50},
        {MonsterKind.Mastadont, 150},
        {MonsterKind.Eagle, 150},
        {MonsterKind.Druid, 300},
        {MonsterKind.Ent, 500},
        {MonsterKind.Dragon, 1500},

        // Aliens
        {MonsterKind.AlienHero, 250},
        {MonsterKind.WalkingMine, 50},
        {MonsterKind.AlienWithGun, 50},
        {MonsterKind.Interceptor, 150},
        {MonsterKind.DeathBall, 150},
        {MonsterKind.Disenergizer, 0},
        {MonsterKind.MindController, 500},
        {MonsterKind.Ufo, 1500},

        {MonsterKind.WallPlant, 100},
        {MonsterKind.MastadontBoss, 5000},
        {MonsterKind.MastadontSmall, 50},
        {MonsterKind.ScorpionBoss, 1000},
        {MonsterKind.ScorpionSmall, 25},
        {MonsterKind.GiantAnt, 50},
        {MonsterKind.GiantAntSmall, 25},
        {MonsterKind.ElfArcherBoss, 300},
        {MonsterKind.EagleSmall, 100},
        {MonsterKind.EagleBoss, 500},
        {MonsterKind.EntSmall, 200},
        {MonsterKind.EntBoss, 5000},
        {MonsterKind.CannonSmall, 250},
        {MonsterKind.CannonBoss, 2000},
        {MonsterKind.EnergyWall, 0},
        {MonsterKind.SawMachineSmall, 50},
        {MonsterKind.SawMachineBoss, 2000},
        {MonsterKind.SawMachineCrystal, 0},
        {MonsterKind.SteamTankSmall, 250},
        {MonsterKind.SteamTankBoss, 2000},
        {MonsterKind.RevoGirlSmall, 10},
        {MonsterKind.SteamoCopterBoss, 1000},
        {MonsterKind.HammerBoss, 200},
        {MonsterKind.SteamHeroEnemy, 500},
        {MonsterKind.Atara, 500},
    };

    /// <summary>
    /// Kill reward per building kind. Each faction's main building (HumanMain, NatureMain,
    /// InvadersMain) is listed at 0, and every other listed building is listed at 500.
    /// </summary>
    public static Dictionary<BuildingKind, lfloat> RewardForKillBuilding = new Dictionary<BuildingKind, lfloat>
    {
        // Human
        {BuildingKind.HumanMain, 0},
        {BuildingKind.Lumbermill, 500},
        {BuildingKind.CrystalMine, 500},
        {BuildingKind.Boiler, 500},
        {BuildingKind.Bastion, 500},

        // Nature
        {BuildingKind.NatureMain, 0},
        {BuildingKind.BloomingWood, 500},
        {BuildingKind.CrystalTemple, 500},
        {BuildingKind.PredatorFlower, 500},
        {BuildingKind.ElfCamp, 500},

        // Aliens
        {BuildingKind.InvadersMain, 0},
        {BuildingKind.WoodPowerStation, 500},
        {BuildingKind.PrismaticEnergiser, 500},
        {BuildingKind.PrismaticTower, 500},
        {BuildingKind.WarpGate, 500},
        {BuildingKind.Cage, 500},
    };

    /// <summary>
    /// Human faction skill set, which GetSkillsForCampaign also returns for Campaign.None and
    /// Campaign.DemoCampaign. Unlike the other two lists, it has MaxBullets and ReloadSpeed and
    /// lacks MaxEnergy and EnergyRegenSpeed. UpgradeChance is the only entry in each list without a
    /// Curve block. Since the list is private and read only by the static constructor, edits here
    /// reach the game only through HumanSkills.
    /// </summary>
    private static List<SkillConfig> HumanSkillConfigs = new List<SkillConfig>
    {
        new SkillConfig
        {
            // MaxHp is the only entry in each of the three lists that sets ValueByHeroLevel.
            SkillKind = SkillKind.MaxHp,
            Value = new lfloat(500, 200)
            {
                new Curve(0, 10, 200)
            },
            ValueByHeroLevel = new lfloat(0, 0, 0)
        },
        new SkillConfig
        {
            SkillKind = SkillKind.AutoHealSpeed,
            Value = new lfloat(30, 12)
            {
                new Curve(0, 10, 12)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.MaxBullets,
            Value = new lfloat(7, 3)
            {
                new Curve(0, 10, 3)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.ReloadSpeed,
            Value = new lfloat(3, -0.1f)
            {
                new Curve(0, 10, -0.1f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Armor,
            Value = new lfloat(25, 10)
            {
                new Curve(0, 10, 10)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Speed,
            Value = new lfloat(4, 0.4f)
            {
                new Curve(0, 10, 0.4f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Vision,
            Value = new lfloat(14, 2)
            {
                new Curve(0, 10, 2)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Luck,
            Value = new lfloat(1, 0.1f)
            {
                new Curve(0, 10, 0.1f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Wisdom,
            Value = new lfloat(1, 0.05f)
            {
                new Curve(0, 10, 0.05f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.UpgradeChance,
            Value = new lfloat(0.01f, 0.01f)
        },
    };

    /// <summary>
    /// Nature faction skill set, returned for Campaign.NatureCampaign. Its UpgradeChance passes 0f
    /// as the first argument, where the human list passes 0.01f.
    /// </summary>
    private static List<SkillConfig> DryanSkillConfigs = new List<SkillConfig>
    {
        new SkillConfig
        {
            SkillKind = SkillKind.MaxHp,
            Value = new lfloat(500, 200)
            {
                new Curve(0, 10, 200)
            },
            ValueByHeroLevel = new lfloat(0, 0, 0)
        },
        new SkillConfig
        {
            SkillKind = SkillKind.AutoHealSpeed,
            Value = new lfloat(30, 12)
            {
                new Curve(0, 10, 12)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.MaxEnergy,
            Value = new lfloat(50, 20)
            {
                new Curve(0, 10, 20)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.EnergyRegenSpeed,
            Value = new lfloat(10, 4)
            {
                new Curve(0, 10, 4)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Armor,
            Value = new lfloat(25, 10)
            {
                new Curve(0, 10, 10)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Speed,
            Value = new lfloat(4, 0.4f)
            {
                new Curve(0, 10, 0.4f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Vision,
            Value = new lfloat(14, 2)
            {
                new Curve(0, 10, 2)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Luck,
            Value = new lfloat(1, 0.1f)
            {
                new Curve(0, 10, 0.1f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Wisdom,
            Value = new lfloat(1, 0.05f)
            {
                new Curve(0, 10, 0.05f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.UpgradeChance,
            Value = new lfloat(0f, 0.01f)
        },
    };

    /// <summary>
    /// Alien faction skill set, returned for Campaign.AliensCampaign. It lists the same ten skill
    /// kinds as the nature set.
    /// </summary>
    private static List<SkillConfig> AlienSkillConfigs = new List<SkillConfig>
    {
        new SkillConfig
        {
            SkillKind = SkillKind.MaxHp,
            Value = new lfloat(500, 200)
            {
                new Curve(0, 10, 200)
            },
            ValueByHeroLevel = new lfloat(0, 0, 0)
        },
        new SkillConfig
        {
            SkillKind = SkillKind.AutoHealSpeed,
            Value = new lfloat(30, 12)
            {
                new Curve(0, 10, 12)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.MaxEnergy,
            Value = new lfloat(7, 3)
            {
                new Curve(0, 10, 3)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.EnergyRegenSpeed,
            Value = new lfloat(10, 4)
            {
                new Curve(0, 10, 0.2f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Armor,
            Value = new lfloat(25, 10)
            {
                new Curve(0, 10, 10)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Speed,
            Value = new lfloat(4, 0.4f)
            {
                new Curve(0, 10, 0.4f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Vision,
            Value = new lfloat(14, 2)
            {
                new Curve(0, 10, 2)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Luck,
            Value = new lfloat(1, 0.1f)
            {
                new Curve(0, 10, 0.1f)
            }
        },
        new SkillConfig
        {
            SkillKind = SkillKind.Wisdom,
            Value = new lfloat(1, 0.05f)
            {
                new Curve(0, 10, 0.05f)
            }
        },
                new SkillConfig
        {
            SkillKind = SkillKind.UpgradeChance,
            Value = new lfloat(0f, 0.01f)
        },
    };
    /// <summary>
    /// Lookup tables filled by the static constructor from the lists above. GetSkillsForCampaign
    /// hands out these very instances, so a caller that adds or removes entries changes them for
    /// every later caller.
    /// </summary>
    private static Dictionary<SkillKind, SkillConfig> DryanSkills;
    private static Dictionary<SkillKind, SkillConfig> HumanSkills;
    private static Dictionary<SkillKind, SkillConfig> AlienSkills;

    /// <summary>
    /// C# runs all static field initializers in textual order before this body, so the three lists
    /// are already populated here. Dictionary.Add throws on a repeated SkillKind. A duplicate in
    /// any list would therefore fail type initialization, and every later access to ExpSetup would
    /// throw TypeInitializationException.
    /// </summary>
    static ExpSetup()
    {
        DryanSkills = new Dictionary<SkillKind, SkillConfig>();
        foreach (SkillConfig skillConfig in DryanSkillConfigs)
        {
            DryanSkills.Add(skillConfig.SkillKind, skillConfig);
        }

        HumanSkills = new Dictionary<SkillKind, SkillConfig>();
        foreach (SkillConfig skillConfig in HumanSkillConfigs)
        {
            HumanSkills.Add(skillConfig.SkillKind, skillConfig);
        }

        AlienSkills = new Dictionary<SkillKind, SkillConfig>();
        foreach (SkillConfig skillConfig in AlienSkillConfigs)
        {
            AlienSkills.Add(skillConfig.SkillKind, skillConfig);

        }
    }

    /// <summary>
    /// Returns the faction's entry for the skill, or null when that faction lacks the skill. For
    /// example, MaxBullets with NatureCampaign gives null, because only the human list has it.
    /// Callers must handle null. A campaign outside the handled cases still throws from
    /// GetSkillsForCampaign before the lookup.
    /// </summary>
    public static SkillConfig GetSkillConfig(Campaign campaign, SkillKind skill)
    {
        Dictionary<SkillKind, SkillConfig> skills = GetSkillsForCampaign(campaign);
        SkillConfig value;
        if (skills.TryGetValue(skill, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Возвращает доступные для кампании скиллы.
    /// </summary>
    public static Dictionary<SkillKind, SkillConfig> GetSkillsForCampaign(Campaign campaign)
    {
        // None and DemoCampaign fall through to the human case, so all three share one dictionary
        // instance. Any value not listed throws ArgumentOutOfRangeException.
        switch (campaign)
        {
            case Campaign.None:
            case Campaign.HumanCampaign:
            case Campaign.DemoCampaign:
                return HumanSkills;

            case Campaign.NatureCampaign:
                return DryanSkills;

            case Campaign.AliensCampaign:
                return AlienSkills;

            default:
                throw new System.ArgumentOutOfRangeException("campaign");
        }
    }

    /// <summary>
    /// A skill is shown only when the player's current campaign has it and it also carries a
    /// level-up weight. Vision is configured for every faction but has no weight, so it is never
    /// shown. MaxBullets is shown for HumanCampaign but not NatureCampaign, and MaxEnergy the other
    /// way round. A null sessionPlayer throws NullReferenceException when CurrentCampaign is read.
    /// </summary>
    public static bool ShowInUI(SessionPlayer sessionPlayer, SkillKind skillKind)
    {
        Dictionary<SkillKind, SkillConfig> dictionary = ExpSetup.GetSkillsForCampaign(sessionPlayer.CurrentCampaign);
        if (!dictionary.ContainsKey(skillKind))
        {
            return false;
        }
        return ExpSetup.SkillsWeightForLevelup.ContainsKey(skillKind);
    }
}
