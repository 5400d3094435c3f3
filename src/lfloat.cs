using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A setting that grows with level: a value, its rise per level and per level squared, and curves.
/// </summary>
public class lfloat : IEnumerable
{
	public readonly float Value;
	public readonly float PerLevel;
	public readonly float PerLevelSquared;
	public readonly List<Curve> Curves = new List<Curve>();

	public lfloat()
	{
	}

	public lfloat(float value, float perLevel) : this(value, perLevel, 0)
	{
	}

	public lfloat(float value, float perLevel, float perLevelSquared)
	{
		Value = value;
		PerLevel = perLevel;
		PerLevelSquared = perLevelSquared;
	}

	public void Add(Curve curve)
	{
		Curves.Add(curve);
	}

	public IEnumerator GetEnumerator()
	{
		return Curves.GetEnumerator();
	}

	public static implicit operator lfloat(float value)
	{
		return new lfloat(value, 0);
	}
}
