/// <summary>
/// Monster settings; UnitLevelConfig starts as a new instance, not null.
/// </summary>
public class MonsterConfig
{
	public UnitLevelConfig UnitLevelConfig = new UnitLevelConfig();
}
