/// <summary>
/// Six quality levels, from Fastest up to Fantastic.
/// </summary>
public enum QualityLevel
{
	Fastest,
	Fast,
	Simple,
	Good,
	Beautiful,
	Fantastic,
}
