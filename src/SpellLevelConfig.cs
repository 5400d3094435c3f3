/// <summary>
/// Spell level settings; the class declares no members.
/// </summary>
public class SpellLevelConfig
{
}
