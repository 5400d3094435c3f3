/// <summary>
/// A skill kind with its value and its value by hero level.
/// </summary>
public class SkillConfig
{
	public SkillKind SkillKind;
	public lfloat Value;
	public lfloat ValueByHeroLevel;
}
