/// <summary>
/// Kind family added to share template keys, after the action and an underscore.
/// </summary>
public enum KindKind
{
	None,
	Artifact,
	Building,
	Monster,
	Spell,
}
