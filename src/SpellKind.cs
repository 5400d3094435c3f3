/// <summary>
/// Spell kinds; None is the only value declared.
/// </summary>
public enum SpellKind
{
	None,
}
