/// <summary>
/// Playable races: Human and Nature.
/// </summary>
public enum Race
{
	Human,
	Nature,
}
