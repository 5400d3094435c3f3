/// <summary>
/// Skills a unit can have: None first, then stats such as MaxHp or Vision.
/// </summary>
public enum SkillKind
{
	None,
	MaxHp,
	AutoHealSpeed,
	EnergyRegenSpeed,
	ReloadSpeed,
	MaxEnergy,
	MaxBullets,
	Armor,
	Speed,
	Wisdom,
	Luck,
	UpgradeChance,
	Vision,
}
